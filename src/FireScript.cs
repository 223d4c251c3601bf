using UnityEngine;

/// <summary>
/// A fire that disappears when a player touches it.
/// </summary>
public class FireScript : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.CompareTag("Player")) {
            gameObject.SetActive(false);
            Debug.Log("COLISIONFIRE");
        }
    }
}
