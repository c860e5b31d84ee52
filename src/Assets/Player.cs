/*
 * Drives the player character. Update reads horizontal input and a Space press into fields, and
 * FixedUpdate turns them into force, facing, jump velocity, animations and footstep sound.
 * Grounding comes from collisions: touching Terrain allows jumping and parents the player to that
 * collider, and leaving it clears the parent and withdraws the jump after a short delay unless fly
 * is set. Touching Enemy plays the death sounds and moves the player to the summoning stone.
 * Animation clips are chosen by joining the state string with a suffix such as State, Jump or
 * Walk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{


    public float moveForce;
    public float maxSpeed;
    public float jumpVelocity;
    private bool canJump;
    private bool jumpActivated;
    private float moveHorizontal;
    private Rigidbody2D rb;
    /// <summary>
    /// Prefix for clip names; PartsHandler writes base, fly, mech or shrink, giving names such as
    /// flyJump or mechWalk.
    /// </summary>
    public string state = "base";
    public Animator anim;
    public Animator wingsAnim;
    public GameObject summoningStone;
    /// <summary>
    /// While true, none of the paths that clear canJump run, so once grounded the player can keep
    /// jumping in mid-air.
    /// </summary>
    public bool fly;

    public AudioSource death, death2 ,passi , volo;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collisionInfo)
    {
        // canJump being false means the player was airborne, so any landing contact replays the
        // idle clip for the current state.
        if (!canJump)
        {
            anim.Play(state + "State");

            if (state == "fly" || state == "shrink")
            {
                wingsAnim.Play("flyState");
            }
        }


        if (collisionInfo.collider.tag == "Enemy")
        {

            Debug.Log("coll");
            death.Play();
            death2.Play();
          
            this.transform.position = summoningStone.transform.position;
        }


        if (collisionInfo.collider.tag == "Terrain")
        {
            // As a child of the terrain, the player moves along with it whenever that object
            // moves.
            this.transform.parent = collisionInfo.collider.transform;
            canJump = true;
        }


    }
    private void OnCollisionStay2D(Collision2D collisionInfo)
    {
        if (!canJump)
        {
            anim.Play(state + "State");

            if (state == "fly" || state == "shrink")
            {
                wingsAnim.Play("flyStateWings");
            }

            if (collisionInfo.collider.tag == "Enemy")
            {
                Debug.Log("coll");
                this.transform.position = summoningStone.transform.position;
            }

        }



        // The jumpActivated check stops a contact in the frames between a Space press and
        // FixedUpdate from re-enabling the jump too early.
        if (collisionInfo.collider.tag == "Terrain" && !jumpActivated)
        {
            canJump = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collisionInfo)
    {
        if (collisionInfo.collider.tag == "Terrain")
        {

            this.transform.parent = null;

            // The 0.1 s delay still allows a jump shortly after walking off an edge.
            StartCoroutine(StillCanJump());



        }
    }

    private IEnumerator StillCanJump()
    {
        yield return new WaitForSeconds(0.1f);
        if (!fly) canJump = false;

    }

    /// <summary>
    /// Clears canJump 0.05 s after a jump press, in case a Terrain contact in the frames right
    /// after the jump set it back to true.
    /// </summary>
    private IEnumerator DisableJump()
    {
        yield return new WaitForSeconds(0.05f);
        if (!fly) canJump = false;

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        moveHorizontal = Input.GetAxis("Horizontal");

        // GetKey reads a held key, so holding Space jumps again as soon as canJump becomes true.
        if (!jumpActivated && canJump && Input.GetKey(KeyCode.Space))
        {
            jumpActivated = true;
            if (!fly) canJump = false;

            StartCoroutine(DisableJump());

        }


    }

    void FixedUpdate()
    {
        rb.AddForce(new Vector2(moveForce * moveHorizontal, 0));

        if (moveHorizontal > 0)
        {
            // Right input gives a negative X scale and left input a positive one; zero input keeps
            // the last facing.
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
        }

        if (moveHorizontal < 0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
        }


        if (jumpActivated)
        {
            jumpActivated = false;

            if (state == "fly") volo.Play();         




            if (!fly) canJump = false;
            
            // Vertical velocity is set directly rather than added as force, so every jump starts
            // at the same upward speed whatever the current fall speed.
            rb.velocity = new Vector2(rb.velocity.x, jumpVelocity);

            if (state == "fly" || state == "shrink")
            {
                wingsAnim.Play("flyJump");

            }


            anim.Play(state + "Jump");
        }

        // Walk clip and footsteps only while grounded and pressing a direction; in any other case
        // the footsteps stop.
        if (moveHorizontal != 0 && canJump)
        {
            anim.Play(state + "Walk");
            if (!passi.isPlaying) passi.Play();
        }
        else passi.Stop();

        // Cap: over maxSpeed, horizontal speed becomes maxSpeed times the input, e.g. maxSpeed 80
        // with input 0.5 gives 40, and with no input it drops to 0.
        if (Mathf.Abs(rb.velocity.x) > maxSpeed)
        {
            rb.velocity = new Vector2(maxSpeed * moveHorizontal, rb.velocity.y);
        }
    }
}
