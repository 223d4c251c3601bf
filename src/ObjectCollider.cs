/*
 * Halts any player that collides with this object by setting its Rigidbody2D velocity to zero.
 */
using UnityEngine;

public class ObjectCollider : MonoBehaviour {
    private int end2;

    void Start() {

    }

    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
