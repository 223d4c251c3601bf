/*
 * Keeps the first instance in the static gManager, which exposes the four stat sliders to other
 * scripts. Any later instance destroys its own GameObject on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalVar : MonoBehaviour
{
    public int Score;

    public Slider sliderInternet, sliderSocialMedia, sliderHunger, sliderClean;

    public static GlobalVar gManager;

    void Awake(){
        if (gManager != null) {
            Destroy(gameObject);
            return;
        }
        gManager = this;
    }
}
