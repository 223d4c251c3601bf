using UnityEngine;

/// <summary>
/// Blocks players on contact.
/// </summary>
public class ObjectCollider : MonoBehaviour {
    private int end2;

    void Start() {

    }

    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            // Stops the first tagged player found, not necessarily the one that collided.
            GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
