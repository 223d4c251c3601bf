/*
 * Lets a player drop the carried plate onto this table with A1, unless the plate came from this
 * table. On entry it tells the resting plate's PlateScript which table the player is at. On a drop
 * it moves that plate here, shows it, hides the carried copy and clears the player's Carrying
 * flag.
 */
using UnityEngine;

public class TableScript : MonoBehaviour {
    /// <summary>
    /// Table1 reads only table1, and Table2 reads only table2. PlateScript sets the source table's
    /// flag true, which blocks dropping back there.
    /// </summary>
    public bool table1;

    public bool table2;

    public GameObject platePicker;

    public GameObject plateCarried;

    public GameObject plate;

    public string checker;

    private string button;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (platePicker != null) {
            onPressButton(platePicker);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Player")) {
            // Set whether or not the player holds the plate, so a pickup is tagged with whichever
            // table trigger a player entered last.
            plate.GetComponent<PlateScript>().tableChecker = checker;
            platePicker = other.gameObject;
        }
    }

    void onPressButton(GameObject player){
        button = "A1" + player.name;

        // The branch is chosen by the object's name, so a table with any other name never accepts
        // a drop.
        if (gameObject.name == "Table1") {
            if (table1 == false) {
                // The exact position match checks that the carried plate sits on this player,
                // where PlateCarrier keeps it.
                if (Input.GetButtonDown(button) && platePicker != null  && plateCarried.transform.position == platePicker.transform.position) {
                    plate.transform.position = gameObject.transform.position;

                    plate.SetActive(true);
                    plateCarried.SetActive(false);
                    // Clearing carry lets this player open ClosedDoor again.
                    player.GetComponent<Carrying>().carry = false;
                }
            }
        }
        else if (gameObject.name == "Table2") {
            if (table2 == false) {
                // Same drop as the Table1 branch, gated by table2.
                if (Input.GetButtonDown(button) && platePicker != null && plateCarried.transform.position == platePicker.transform.position) {
                    plate.transform.position = gameObject.transform.position;

                    plate.SetActive(true);
                    plateCarried.SetActive(false);
                    player.GetComponent<Carrying>().carry = false;
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other){
        if(other.CompareTag("Player")){
            // Leaving the trigger stops Update from polling for a drop.
            platePicker = null;
        }
    }
}
