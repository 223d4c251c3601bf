using UnityEngine;

/// <summary>
/// Keeps the carried plate look in line with the idle plate.
/// </summary>
public class PlateChanger : MonoBehaviour {
    public GameObject carryFull;

    public GameObject carryEmpty;

    public GameObject idleFull;

    public GameObject idleEmpty;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        carryFull.SetActive(idleFull.activeSelf);
        carryEmpty.SetActive(idleEmpty.activeSelf);
    }
}
