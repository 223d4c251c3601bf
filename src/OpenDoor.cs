using UnityEngine;

/// <summary>
/// Switches back to the closed door every closeDelay seconds.
/// </summary>
public class OpenDoor : MonoBehaviour {

    public GameObject closedDoor;

    public float closeDelay;
    // Start is called before the first frame update
    void Start() {
        // The first call comes right away, so the door closes on its first frame and reopens only
        // on the next push.
        InvokeRepeating("closeDoor", 0.0f, closeDelay);
    }

    // Update is called once per frame
    void Update() {

    }

    void closeDoor() {
        gameObject.SetActive(false);
        closedDoor.SetActive(true);
    }
}
