/*
 * Lets a player in this resting plate's trigger pick it up with A1. The resting plate hides, the
 * carried copy appears at the player and the player's Carrying flag is set. It also records which
 * table the plate left, so TableScript accepts it only on the other table.
 */
using UnityEngine;

public class PlateScript : MonoBehaviour {
    public GameObject platePicker;

    public GameObject plateCarried;
    public GameObject table1;
    public GameObject table2;

    /// <summary>
    /// Written by TableScript when a player enters a table's trigger, then compared below against
    /// "table1" and "table2".
    /// </summary>
    public string tableChecker;

    private string button;

    void Start() {

    }

    void Update() {
        if (platePicker != null) {
            onPressButton(platePicker, tableChecker);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Player")) {
            platePicker = other.gameObject;
        }
    }

    void onPressButton(GameObject player, string sourceTable){
        button = "A1" + player.name;
        if (Input.GetButtonDown(button)  && platePicker != null) {
            gameObject.SetActive(false);
            plateCarried.SetActive(true);
            player.GetComponent<Carrying>().carry = true;
            plateCarried.transform.position = player.transform.position;
            // Flagging the source table blocks putting the plate back there, because TableScript
            // drops only where its own flag is false. The other table's flag is cleared.
            if (sourceTable == "table1") {
                 table1.GetComponent<TableScript>().table1 = true;
                 table2.GetComponent<TableScript>().table2 = false;
            }
            else if (sourceTable == "table2") {
                table2.GetComponent<TableScript>().table2 = true;
                table1.GetComponent<TableScript>().table1 = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other){
        if(other.CompareTag("Player")){
            // Clearing this stops Update from polling for a pickup.
            platePicker = null;
        }
    }
}
