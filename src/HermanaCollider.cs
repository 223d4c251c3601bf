/*
 * Stops a player that touches this object by zeroing its Rigidbody2D velocity.
 */
using UnityEngine;

public class HermanaCollider : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
