//Minigame en el que cuando uses el objeto interactuable se le quita control a los otros players y se comportan como controles que tienes que spamear (si los dejas de spamear el minigame sale mal y la barra de social media se baja)
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Social media minigame; the player who starts it is frozen and must keep postCount between 30 and
/// 70 by spamming A.
/// </summary>
public class ComputerScript : MonoBehaviour {

    public GameObject socialMediaExpert;
    public GameObject socialMediaChecker;
    public GameObject localizer;
    public GameObject buttonPress;

    private string button;

    private int spamTime;

    private int contador;

    public int spamDif;

    public int computerCd = 10;

    private float timeBtSpam;

    public float loseRew;

    public float winRew;

    /// <summary>
    /// 50 sits in the middle of the 30 to 70 window.
    /// </summary>
    private float postCount = 50;

    /// <summary>
    /// Duration in seconds; the coroutine adds one per second.
    /// </summary>
    private float time = 15;

    private bool running;

    private bool cd;

    private bool runEnded;

    void Start() {

    }

    void Update() {
        print(postCount);

        if (running) {
            // Decays by spamDif per second, so presses are needed to stay above 30.
            postCount -= spamDif * Time.deltaTime;

            //Para que el player a la cual se le miro el post se quede en el lugar
            socialMediaChecker.transform.position = localizer.transform.position;
        }

        // Cooldown of computerCd seconds after a run before it can start again.
        if (cd) {
            timeBtSpam += Time.deltaTime;
            if (timeBtSpam > computerCd) {
                cd = false;
            }
        }

        if (socialMediaExpert != null && cd == false) {
            onPressButton(socialMediaExpert);
            if (runEnded == false){
                spamming(socialMediaExpert);
            }
        }

        // Reward applies only on a frame where both counters hit 15 exactly, so an early fail,
        // which sets spamTime straight to 15 while contador is lower, gives no reward.
        if (spamTime == time && contador == time) {
            GlobalVar.gManager.sliderSocialMedia.value += winRew;
        }

        // Ends the run and its count, gives control back and resets state for the next use.
        if (spamTime >= time) {
            StopAllCoroutines();
            socialMediaChecker.GetComponent<P1Movement>().enabled = true;
            socialMediaChecker.GetComponent<Rigidbody2D>().isKinematic = false;
            spamTime = 0;
            contador = 0;
            runEnded = true;
            cd = true;
            postCount = 50;
            running = false;
            print("Working YAAS");
            buttonPress.SetActive(false);
        }
    }

    void onPressButton(GameObject player){
        button = "A1" + player.name;
        // spamTime below 1 only before the coroutine's first tick, so the run can't restart
        // mid-way.
        if (Input.GetButtonDown(button) && spamTime < 1) {
            buttonPress.SetActive(true);
            postCount = 50;
            running = true;
            timeBtSpam = 0;
            player.GetComponent<P1Movement>().enabled = false;
            player.GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(DeactivatePlayer());
            // Remembers who is frozen, so later collisions with the trigger don't change it.
            socialMediaChecker = player;
            // Freezes the player at the spot where the run started.
            localizer.transform.position = socialMediaChecker.transform.position;
            runEnded = false;
        }
    }

    /// <summary>
    /// Counts one second per loop until contador reaches time.
    /// </summary>
    IEnumerator DeactivatePlayer() {
        while (contador < time) {
            contador++;
            spamTime++;
            yield return new WaitForSeconds(1f);
        }
    }

    void spamming(GameObject player) {
        button = "A1" + player.name;
        // spamTime above 0 ignores the starting press.
        if (Input.GetButtonDown(button) && spamTime < time && spamTime > 0 && postCount >= 30f && postCount <= 70f) {
            postCount++;
        } else if (postCount > 70 || postCount < 30f){
            GlobalVar.gManager.sliderSocialMedia.value -= loseRew;
            spamTime = Mathf.RoundToInt(time);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Player")) {
            socialMediaExpert = other.gameObject;
        }
    }
    void OnTriggerExit2D(Collider2D other){
        if(other.CompareTag("Player")){
            socialMediaExpert = null;
        }
    }
}
