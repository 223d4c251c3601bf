/*
 * Stops a player that touches the plate by zeroing its Rigidbody2D velocity, and logs the hit.
 */
using UnityEngine;

public class PlateCollider : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Debug.Log("CollisionPlate");
        }
    }
}
