/*
 * Runs a summoning ritual. When the Player enters the trigger, the player script is disabled, the
 * player is moved to pos and stopped, and the ritual music replaces the theme. Update then records
 * four arrow presses as codes 1 to 4 and compares them with three stored combos. A match calls the
 * corresponding PartsHandler form, and in every case the player is released and the camera is
 * attached to it. A matched combo marks rows as used by writing -1 into their first element, so
 * each form can be summoned once and some forms lock out others.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Summoning : MonoBehaviour
{

    private int i, result;
    public GameObject pos;

    public Player playerScript;
    private bool takeInput;

    public PartsHandler partsHandler;

    public GameObject cam,player;

    /// <summary>
    /// Entered codes: Left 1, Right 2, Up 3, Down 4; the -1 values exist only before the first
    /// entry.
    /// </summary>
    private int[] combo = new int[] { -1, -1, -1, -1 }; 
    /// <summary>
    /// One target sequence per row: row 0 leads to Fly, 1 to Mech and 2 to Shrink. Writing -1 into
    /// a row's first value makes it unmatchable, since entered codes are always 1 to 4.
    /// </summary>
    private int[,] comboAll = new int[3,4];


    public AudioSource tema, rituale,proff;


    // Start is called before the first frame update
    void Start()
    {
        // Row 0 is Right, Up, Up, Left; row 1 is Left, Right, Up, Down; row 2 is Left, Left, Down,
        // Right.
        comboAll[0, 0] = 2;
        comboAll[0, 1] = 3;
        comboAll[0, 2] = 3;
        comboAll[0, 3] = 1;

        comboAll[1, 0] = 1;
        comboAll[1, 1] = 2;
        comboAll[1, 2] = 3;
        comboAll[1, 3] = 4;

        comboAll[2, 0] = 1;
        comboAll[2, 1] = 1;
        comboAll[2, 2] = 4;
        comboAll[2, 3] = 2;
    }

    // Update is called once per frame
    void Update()
    {


        if (takeInput)
        {


            // i counts presses; after the fourth, i is 4 and the entry is evaluated on the next
            // Update frame.
            if (i <= 3)
            {
                
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    combo[i] = 1;
                    i++;
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    combo[i] = 2;
                    i++;
                }
                else if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    combo[i] = 3;
                    i++;
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    combo[i] =  4;
                    i++;
                }
            }
            else
            {
                takeInput = false;

                tema.Play();
                rituale.Stop();

                playerScript.enabled = true;
                cam.transform.SetParent(player.transform);
       
                 
                i = 0;

                // Gives the first matching row or -1; e.g. Left, Right, Up, Down matches row 1 and
                // calls Mech.
                result = controllo_Combo();
               

                switch (result)
                {

                    // Fly marks all three rows, so no combo works after it; Shrink marks rows 1
                    // and 2, leaving only Fly.
                    case 0:
                        comboAll[2, 0] = -1;
                        comboAll[1, 0] = -1;
                        comboAll[0, 0] = -1;
                        Debug.Log("combo 0");
                        partsHandler.Fly();
                        proff.Play();
                        break;

                    case 1:
                        comboAll[1, 0] = -1;
                        Debug.Log("combo 1");
                        partsHandler.Mech();
                        proff.Play();
                        break;
                    case 2:
                        comboAll[2, 0] = -1;
                        comboAll[1, 0] = -1;
                        Debug.Log("combo 2");
                        partsHandler.Shrink();
                        proff.Play();
                        break;

                    // A wrong combo only logs; the player has already been released, so trying
                    // again means entering the trigger again.
                    default:
                        Debug.Log("combo sbagliata");
                        break;

                }




            }
        }


    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        

       

        if (other.tag == "Player")
        {
            playerScript.enabled = false;
            takeInput = true;

            player.transform.position = pos.transform.position;

            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            tema.Pause();
            rituale.Play();
        }

    }

    public int controllo_Combo()
    {

        for (int j = 0; j < 3; j++)
        {


            // Logs the j-th entered code, not the row being compared.
            Debug.Log(combo[j]);

            if (combo[0] == comboAll[j, 0] && combo[1] == comboAll[j, 1] && combo[2] == comboAll[j, 2] && combo[3] == comboAll[j, 3])
            {

                return j;

            }


        }




        return -1;
    }

}
