/*
 * Each physics step, moves one player from the input axes selected by id. It also sets the Moving
 * animator flag, mirrors the sprite toward the direction of travel and derives z depth from
 * height.
 */
using UnityEngine;

public class P1Movement : MonoBehaviour{
    private float speed;

    private bool collision;

    private Rigidbody2D rb2d;

    public int id;

    private Animator anim;

    private bool moving;

    private bool flipped;

    // Start is called before the first frame update
    void Start(){
        rb2d = GetComponent<Rigidbody2D>();
        // Speed comes from the PlayerVar on the PlayerController object, which must exist when
        // Start runs.
        speed = GameObject.Find("PlayerController").GetComponent<PlayerVar>().speed;
        anim = GetComponent<Animator>();
    }

    void FixedUpdate(){
        LayerPos();

        // With id 1 these read Horizontal_P1 and Vertical_P1. The raw values skip input smoothing.
        float moveX = Input.GetAxisRaw("Horizontal_P" + id);
        float moveY = Input.GetAxisRaw("Vertical_P" + id);

        Vector2 direction = new Vector2(moveX, moveY);

        // Diagonal input is not normalized, so (1, 1) at speed 10 gives a speed of about 14.1.
        rb2d.velocity = direction*speed;

        if (rb2d.velocity != Vector2.zero) {
            moving = true;
        }
        else {
            moving = false;
        }

        anim.SetBool("Moving", moving);

        // flipped starts false, so the first rightward move mirrors the scale, and a leftward move
        // while flipped mirrors it back. Zero x keeps the current facing.
        if(rb2d.velocity.x < 0 && flipped == true){
            Flip();
        }
        else if(rb2d.velocity.x > 0 && flipped == false){
            Flip();
        }
    }



    void Flip(){
        flipped = !flipped;

        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }

    void OnCollisionEnter2D(Collision2D collision){
        // This velocity lasts only until the next FixedUpdate, which sets velocity from input
        // again.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player")) {
            rb2d.velocity = Vector2.zero;
        }
    }

    void LayerPos(){
        // Depth follows height: y = -2 gives z = 98, and y = 3 gives z = 103.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y+100);
    }
}
