/*
 * Switches the player between forms by playing an animator state and writing a state string plus
 * speed and jump values into the shared Player. The small forms also swap body-part sprites, move
 * the parts to fixed heights and resize this object's box collider. Fly and Shrink share the same
 * small layout. Fly skips redoing that layout when the player is already shrunk, then shows the
 * wings. Mech and Base only change values and animation, so they leave sprites, part positions and
 * collider as they were.
 */
using UnityEngine;

public class PartsHandler : MonoBehaviour
{

    public Player player;
    public Animator anim;
  
    public GameObject gambe,busto,testa,braccio, ali;




    public void Base()
    {
        anim.Play("baseState");
        player.state = "base";
        player.maxSpeed = 80;
        player.jumpVelocity = 80;
    }

    public void Fly()
    {
        anim.Play("flyState");

        player.fly = true;

        // When coming from shrink, the small sprites, positions and collider are already in place,
        // so the shrink speed and jump values (120 and 100) are kept instead of 80 and 60.
        if (player.state != "shrink")
        {
            player.maxSpeed = 80;
            player.jumpVelocity = 60;
            gambe.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("gambe mini state");
            busto.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("corpo mini");
            testa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("testa mini");
            braccio.GetComponent<SpriteRenderer>().sprite = null;

            busto.transform.position = new Vector3(busto.transform.position.x, -13.8f, busto.transform.position.z);
            testa.transform.position = new Vector3(testa.transform.position.x, -7f, testa.transform.position.z);
            gambe.transform.position = new Vector3(gambe.transform.position.x, -18.45f, gambe.transform.position.z);
            ali.transform.position = new Vector3(ali.transform.position.x, -11.95f, ali.transform.position.z);

            // GetComponent reads the BoxCollider2D on this handler's own object, not on the player
            // reference.
            BoxCollider2D bc = GetComponent<BoxCollider2D>();
            bc.offset = new Vector2(0, -13.3f);
            bc.size = new Vector2(12.98f, 18.41f);
        }

        // Written only after the check above, which must still see the previous state.
        player.state = "fly";
        // Only Fly enables the wing sprite; Shrink uses the same small layout without wings.
        ali.GetComponent<SpriteRenderer>().enabled = true;
    }

    public void Mech()
    {
        player.state = "mech";
        player.maxSpeed = 120;
        player.jumpVelocity = 100;
        anim.Play("mechState");
    }

    /// <summary>
    /// Uses the same sprites, heights and collider as Fly, but with the faster values 120 and 100
    /// and without showing the wings.
    /// </summary>
    public void Shrink()
    {
        player.state = "shrink";
        player.maxSpeed = 120;
        player.jumpVelocity = 100;
        gambe.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("gambe mini state");
        busto.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("corpo mini");
        testa.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("testa mini");
        braccio.GetComponent<SpriteRenderer>().sprite = null;

        busto.transform.position = new Vector3(busto.transform.position.x, -13.8f, busto.transform.position.z);
        testa.transform.position = new Vector3(testa.transform.position.x, -7f, testa.transform.position.z);
        gambe.transform.position = new Vector3(gambe.transform.position.x, -18.45f, gambe.transform.position.z);
        ali.transform.position = new Vector3(ali.transform.position.x, -11.95f, ali.transform.position.z);

        BoxCollider2D bc = GetComponent<BoxCollider2D>();
        bc.offset = new Vector2(0, -13.3f);
        bc.size = new Vector2(12.98f, 18.41f);

        anim.Play("shrinkState");
    }

    void Update()
    {

    }           
}
