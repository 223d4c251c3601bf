using UnityEngine;

/// <summary>
/// Each item drains the clean slider until it is picked up.
/// </summary>
public class ClothesScript : MonoBehaviour { //Script que le da a Sliderclean valor, cuando el jugador lo recoge se elimina de la escena
    GameObject cleaner;

    public float slideLose;
    public float slideWin;

    void Start() {
        // Drains slideLose every second, starting immediately.
        InvokeRepeating("negativeEffect", 0.0f, 1f);
    }

    void OnCollisionEnter2D(Collision2D other){
        if (other.gameObject.CompareTag("Player")) {
            GlobalVar.gManager.sliderClean.value += slideWin;
            // Stops the drain before destroying so no further tick runs.
            CancelInvoke("negativeEffect");
            DestroyObject(gameObject);
        }
    }


    void negativeEffect() { //cada segundo se le está restando slider Clean
        GlobalVar.gManager.sliderClean.value -= slideLose;
    }
}
