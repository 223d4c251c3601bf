using UnityEngine;

/// <summary>
/// Blocks players at tables.
/// </summary>
public class TableCollider : MonoBehaviour {
    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
