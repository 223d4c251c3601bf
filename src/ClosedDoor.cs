/*
 * Swaps this closed door for the open one when a player whose Carrying.carry is false hits it. A
 * player carrying a plate, or any other colliding body, has its Rigidbody2D velocity zeroed
 * instead.
 */
using UnityEngine;

public class ClosedDoor : MonoBehaviour {

    public GameObject openDoor;

    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player") && other.gameObject.GetComponent<Carrying>().carry == false) {
            gameObject.SetActive(false);
            openDoor.SetActive(true);
        }
                                   else {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
