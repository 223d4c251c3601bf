using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeds the hunger stat once a plate sits exactly on the chosen table.
/// </summary>
public class PlateFoodScore : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    public float reward;

    public float secondsToWait;

    public GameObject plateEmpty;
    public GameObject plateFull;
    public GameObject plateControl2;
    public GameObject chosenTable;

    /// <summary>
    /// Whether the plate sat on the chosen table last frame, so that it feeds once each time it is
    /// set down there.
    /// </summary>
    private bool onChosenTable;

    // Update is called once per frame
    void Update() {
        // Exact position match works because TableScript snaps the plate onto the table.
        bool onTable = gameObject.transform.position == chosenTable.transform.position;
        if (onTable && !onChosenTable) {
            StartCoroutine(FoodTime());
        }
        onChosenTable = onTable;
    }

    IEnumerator FoodTime() {
        print("ayayya");
        // Disabling pickup keeps the plate in place for the wait.
        plateControl2.GetComponent<PlateScript>().enabled = false;
        GlobalVar.gManager.sliderHunger.value += reward;
        yield return new WaitForSeconds(secondsToWait);
        // Toggling swaps full and empty plate sprites.
        plateEmpty.SetActive(!plateEmpty.activeSelf);
        plateFull.SetActive(!plateFull.activeSelf);
        plateControl2.GetComponent<PlateScript>().enabled = true;
    }
}
