/*
 * Runs a one-time button-sequence minigame for the player standing in this object's trigger. The
 * first A1 press draws four random buttons from A1 to A4 and shows them. Each later key press is
 * scored against the next entry in the sequence. After four answers the object deactivates itself
 * and adds ten internet points per correct answer. On Start it also asks the GameCanvas
 * GameController to animate the event text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventoHermanaScript : MonoBehaviour
{
    public GameObject currentInterObj;

    public Text displayText1;

    /// <summary>
    /// These prefixes are joined with a player's name to form input button names, such as "A1"
    /// followed by the name.
    /// </summary>
    private string[] buttons = {"A1", "A2", "A3", "A4"};
    private string button;

    private string[] listButtons;

    private string[] listButtonsDisplay;

    public GameObject self;

    /// <summary>
    /// Set by the first A1 press and never cleared, so the sequence is drawn only once.
    /// </summary>
    private bool caso;

    private bool[] inputsSolution;

    private int points;

    /// <summary>
    /// Index of the next expected button and count of answers given, from 0 to 4.
    /// </summary>
    private int contador;

    // Start is called before the first frame update
    void Start()
    {
        listButtons = new string[4];
        inputsSolution = new bool[4];
        listButtonsDisplay = new string[4];
        GameObject.Find("GameCanvas").GetComponent<GameController>().displayTextEvent("¡Tengo LAGG!");
    }

    // Update is called once per frame
    void Update()
    {
        if (currentInterObj != null) {
            onPressButton(currentInterObj);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Player")) {
            currentInterObj = other.gameObject;
        }
    }

    void onPressButton(GameObject player){
        button = buttons[0] + player.name;
        bool startedThisFrame = false;
        // listButtons keeps the starting player's name as a suffix, so only presses from that
        // player can ever match.
        if (Input.GetButtonDown(button) && currentInterObj != null && caso == false) {
            caso = true;
            for (int i = 0; i < 4; i++) {
                // The int overload of Random.Range excludes its upper bound, so each pick is 0 to
                // 3 and buttons may repeat.
                int randy = Random.Range(0, 4);
                listButtons[i] = buttons[randy] + player.name;
                listButtonsDisplay[i] = buttons[randy];
            }
            displayTextCombination(listButtonsDisplay);
            startedThisFrame = true;
        }

        // startedThisFrame skips the opening press of A in the same frame so it isn't counted as the
        // first answer.
        if (Input.anyKeyDown  && contador <= 4 && caso  && startedThisFrame == false) {
            // Any key counts as an answer. For example, with the sequence A2 A1 A4 A2 and presses
            // A2 A3 A4 A2, three answers match.
            if (handleInputButtons(player) == listButtons[contador]) {
                points++;
            }
            contador++;

            if (contador == 4) {
                self.SetActive(false);

                // Deactivating the object stops Update, so contador never goes past 4. Three
                // correct answers add 30.
                GlobalVar.gManager.sliderInternet.value += points * 10;
            }
        }

    }

    /// <summary>
    /// Returns the first of A1 to A4 pressed this frame by this player, checked in that order.
    /// </summary>
    string handleInputButtons(GameObject player){
        if (Input.GetButtonDown(buttons[0] + player.name)) {
            return buttons[0] + player.name;
        }

        if (Input.GetButtonDown(buttons[1] + player.name)) {
            return buttons[1] + player.name;
        }

        if (Input.GetButtonDown(buttons[2] + player.name)) {
            return buttons[2] + player.name;
        }

        if (Input.GetButtonDown(buttons[3] + player.name)) {
            return buttons[3] + player.name;
        }

        // This never equals an expected entry, so a key outside A1 to A4 uses up one answer as a
        // miss.
        return "hola";
    }

    void OnTriggerExit2D(Collider2D other){
        if(other.CompareTag("Player")){
            currentInterObj = null;
        }
    }

    /// <summary>
    /// Shows the four prefixes without the player suffix and expects exactly four entries.
    /// </summary>
    void displayTextCombination(string[] text){
        displayText1.text = text[0] + " " + text[1] + " " +text[2] + " " + text[3];
    }
}
