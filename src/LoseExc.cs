using UnityEngine;

/// <summary>
/// Averages the four sliders each frame and sets the viewers trend from it.
/// </summary>
public class LoseExc : MonoBehaviour {
    private float score;

    public GameObject score2;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        print(score);
        Lose();
        // Average of at least 75 gains one viewer per second, below that loses one.
        if (score >= 75f) {
            score2.GetComponent<ViewersScript>().veltime = 1;
        }
        else if (score < 75f) {
            score2.GetComponent<ViewersScript>().veltime = -1;
        }
    }

    void Lose() {
        // Four sliders summed, e.g. 80+70+90+60 = 300, divided by 4 gives 75.
        score = GlobalVar.gManager.sliderClean.value + GlobalVar.gManager.sliderInternet.value + GlobalVar.gManager.sliderSocialMedia.value + GlobalVar.gManager.sliderHunger.value;
        score = score / 4;
    }
}
