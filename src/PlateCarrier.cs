using UnityEngine;

/// <summary>
/// Makes the plate follow the first player who touches it.
/// </summary>
public class PlateCarrier : MonoBehaviour {
    private GameObject platePicker;

    private bool assigned;

    void Update() {
        if (platePicker != null) {
            transform.position = platePicker.transform.position;
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        // assigned is never cleared, so the plate stays bound to that first player.
        if (other.CompareTag("Player") && assigned == false) {
            platePicker = other.gameObject;
            assigned = true;
        }
    }
}
