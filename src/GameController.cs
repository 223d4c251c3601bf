using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Drains the four stat sliders every frame and rolls the sibling event once per second.
/// </summary>
public class GameController : MonoBehaviour
{
    public Text textFollower;
    private float followers;

    public GameObject uiScore;

    public int[] decayRate;
    public Text[] statText;

    public Text displayText;

    private bool hermanaOcurrs;

    private int Evento;

    public GameObject EventoHermanaObject;

    private string str;

    private int[] statArray;
    // Start is called before the first frame update
    void Start(){
        // Only sliders are drained; statArray is allocated here but never read.
        statArray = new int[10];
        // Replaces any decay rates set in the inspector; each slider loses 2 units per second.
        decayRate = new int[4];
        // First roll happens right away, then once every second.
        InvokeRepeating("eventOccurs", 0.0f, 1f);
        decayRate[0] = 2;
        decayRate[1] = 2;
        decayRate[2] = 2;
        decayRate[3] = 2;
    }

    // Update is called once per frame
    void Update(){
        decreaseStat1();
        decreaseStat2();
        decreaseStat3();
        decreaseStat4();
    }

    public void decreaseStat1(){ //Internet
        GlobalVar.gManager.sliderInternet.value -= Time.deltaTime * decayRate[0];
    }

    public void decreaseStat2(){ //RedesSociales
        GlobalVar.gManager.sliderSocialMedia.value -= Time.deltaTime * decayRate[1];
    }

    public void decreaseStat3(){ //Hambre
        GlobalVar.gManager.sliderHunger.value -= Time.deltaTime * decayRate[2];
    }

    public void decreaseStat4(){ //Limpieza
        GlobalVar.gManager.sliderClean.value -= Time.deltaTime * decayRate[3];
    }

    public void increaseFollowers(){
        followers += Time.deltaTime;
        textFollower.text = "Viewers: " + Mathf.FloorToInt(followers);
    }

    public void eventOccurs(){ //Para que cuando ocurra el minigame de hermana el chart decay decrezca mas
        // Integer Range excludes 12, so values 1 to 11; the event fires with about a 1 in 11
        // chance per second.
        Evento = Random.Range(1, 12);

        // Once the event has fired, the first roll after the sibling has gone restores normal
        // internet decay, so the doubled rate lasts while she is there.
        if (hermanaOcurrs && !EventoHermanaObject.activeSelf) {
            decayRate[0] = 2;
        }

        // hermanaOcurrs is never cleared, so the event can fire only once per scene.
        if (Evento == 2 && !hermanaOcurrs) {
            EventoHermanaObject.SetActive(true);
            decayRate[0] = 4;
            hermanaOcurrs = true;
        }
    }

    public void displayTextEvent(string text) {
        StartCoroutine(AnimateText(text));

    }

    /// <summary>
    /// Types the text one character every 0.2 seconds; overlapping calls share str and interleave.
    /// </summary>
    IEnumerator AnimateText(string strComplete) {
        int i = 0;
        str = "";

        while (i < strComplete.Length) {
            str += strComplete[i++];
            displayText.text = str;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
