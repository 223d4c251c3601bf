using UnityEngine;

/// <summary>
/// Makes the carried plate follow the player who picked it up.
/// </summary>
public class PlateCarrier : MonoBehaviour {
    private GameObject platePicker;

    void Update() {
        if (platePicker != null) {
            transform.position = platePicker.transform.position;
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        // Only the player who picked the plate up has Carrying set.
        if (other.CompareTag("Player") && other.GetComponent<Carrying>().carry) {
            platePicker = other.gameObject;
        }
    }
}
