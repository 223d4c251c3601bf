//Arregla el router en caso caido en el que hermana lo descompone
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RouterScript : MonoBehaviour {
    public GameObject engineer;

    public GameObject engineerChecker;

    public GameObject localizer;

    private string button;

    private int fixTime;

    /// <summary>
    /// Cooldown length in seconds, counted from the press that started the fix.
    /// </summary>
    public int routerCd = 10;

    private float timeBtFix;

    private int contador;

    /// <summary>
    /// Number of one-second coroutine ticks a fix lasts.
    /// </summary>
    public float repetitions = 4;

    public float rewardRt;

    private bool running;

    private bool cd;

    void Start() {

    }

    void Update() {
        // Pins the fixing player to the spot recorded when the fix began.
        if (running) {
            //Para que el player a la cual se le miro el post se quede en el lugar
            engineerChecker.transform.position = localizer.transform.position;
        }

        if (engineer != null && cd == false) {
            onPressButton(engineer);
        }

        // The coroutine ticks at once and then after each one-second wait, so with repetitions 4,
        // fixTime reaches 4 about 3 seconds after the press.
        if (fixTime == repetitions) {
            // Requires a P1Movement on the player, because the press disabled that component.
            engineerChecker.GetComponent<P1Movement>().enabled = true;
            engineerChecker.GetComponent<Rigidbody2D>().isKinematic = false;
            StopAllCoroutines();
            fixTime = 0;
            contador = 0;
            running = false;
            cd = true;
            print("Working YAAS");
            GlobalVar.gManager.sliderInternet.value += rewardRt;
        }

        // timeBtFix was reset at the press, so with routerCd 10 and a 3-second fix, the cooldown
        // ends about 7 seconds after the reward.
        if (cd) {
            timeBtFix += Time.deltaTime;
            if (timeBtFix > routerCd) {
                cd = false;
            }
        }
    }

    void onPressButton(GameObject player){
        button = "A1" + player.name;
        // StartCoroutine runs to its first yield immediately, so fixTime is already 1 when this
        // returns, and presses are ignored until the run resets it.
        if (Input.GetButtonDown(button) && fixTime == 0) {
            player.GetComponent<P1Movement>().enabled = false;
            timeBtFix = 0;
            // Making the body kinematic stops physics from moving the player during the fix.
            player.GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(DeactivatePlayer());
            engineerChecker = player;
            localizer.transform.position = engineerChecker.transform.position;
            running = true;
        }
    }

    IEnumerator DeactivatePlayer() {
        // contador and fixTime rise together. Update stops this loop and resets both counters when
        // fixTime reaches repetitions.
        while (contador < repetitions) {
            contador++;
            fixTime++;
            yield return new WaitForSeconds(1f);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("Player")) {
            // The latest player to enter becomes the one who can start a fix.
            engineer = other.gameObject;
        }
    }
    void OnTriggerExit2D(Collider2D other){
        if(other.CompareTag("Player")){
            engineer = null;
        }
    }
}
