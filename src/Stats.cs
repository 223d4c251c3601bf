using UnityEngine;

/// <summary>
/// Hides any PickUp-tagged object it touches.
/// </summary>
public class Stats : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.CompareTag("PickUp")){
            // Deactivated, not destroyed, so it can be turned back on later.
            other.gameObject.SetActive(false);
        }
    }
}
