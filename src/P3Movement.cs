/*
 * Each physics step, sets this body's velocity from the Horizontal_P3 and Vertical_P3 axes, scaled
 * by the speed held in the PlayerController's PlayerVar.
 */
using UnityEngine;

public class P3Movement : MonoBehaviour{

    private float speed;

    private Rigidbody2D rb2d;

    // Start is called before the first frame update
    void Start(){
        rb2d = GetComponent<Rigidbody2D>();
        speed = GameObject.Find("PlayerController").GetComponent<PlayerVar>().speed;
    }

    void FixedUpdate(){
        float moveX = Input.GetAxisRaw("Horizontal_P3");
        float moveY = Input.GetAxisRaw("Vertical_P3");

        Vector2 direction = new Vector2(moveX, moveY);

        // Input is not normalized, so a diagonal of (1, 1) at speed 10 moves at about 14.1.
        rb2d.velocity = direction*speed;
    }

    void OnCollisionEnter2D(Collision2D collision){
        // Contact with a Player-layer body zeroes velocity only until the next physics step.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player")) {
            rb2d.velocity = Vector2.zero;
        }
    }
}
