using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Viewer counter display; the game ends when the viewers shown drop to zero or below.
/// </summary>
public class ViewersScript : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene reloads.
    /// </summary>
    public static int viewersValue = 10;

    public GameObject gameoverthing;

    public GameObject canvasthing;

    private float cont;

    public int veltime = 3;

    private Text score;

    // Start is called before the first frame update
    void Start()
    {
        score = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checks the shown total, base value plus cont.
        if (viewersValue + Mathf.FloorToInt(cont) <= 0) {
            gameoverthing.SetActive(true);
            canvasthing.SetActive(false);
        }
        // cont builds at veltime viewers per second; LoseExc sets it to 1 or -1.
        cont = cont + (veltime * Time.deltaTime);
        score.text = "Viewers: " + (viewersValue+Mathf.FloorToInt(cont));
    }
}
