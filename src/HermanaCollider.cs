using UnityEngine;

/// <summary>
/// Stops a player that bumps into the sibling.
/// </summary>
public class HermanaCollider : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            // Zeroes the first tagged player found, not necessarily the one that hit.
            GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
