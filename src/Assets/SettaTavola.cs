/*
 * Lets the player enter a four-key arrow sequence at a rune table and shows each chosen rune in
 * one of four sprite slots. Entering the trigger as Player clears the slots and starts taking
 * input. Update then fills Combo1 to Combo4 in order, one slot per arrow press, and stops after
 * the fourth. The sequence is only displayed here and is not compared against anything.
 */
using UnityEngine;

public class SettaTavola : MonoBehaviour
{
    /// <summary>
    /// Index of the next slot to fill, from 0 to 3; reaching 4 ends input and resets it to 0.
    /// </summary>
    private int ii  ;

    public SpriteRenderer Combo1, Combo2, Combo3, Combo4;
    /// <summary>
    /// Set when the player enters the trigger and cleared after the fourth rune.
    /// </summary>
    public bool takeInput;
    public Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        ii = 0;


    }

    // Update is called once per frame
    void Update()
    {
       if(takeInput)
        {
            // Each case maps Left, Right, Up and Down to rune base1 to rune base4 in the current
            // slot. The else-if chain takes at most one key per frame, and ii advances only when
            // an arrow is pressed.
            switch (ii)
            {
                case 0:
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        // Sprites are loaded by name from a Resources folder on every press.
                        Combo1.sprite = Resources.Load<Sprite>("rune base1");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        Combo1.sprite = Resources.Load<Sprite>("rune base2");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Combo1.sprite = Resources.Load<Sprite>("rune base3");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Combo1.sprite = Resources.Load<Sprite>("rune base4");
                        ii++;
                    }
                    break;

                case 1:
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        Combo2.sprite = Resources.Load<Sprite>("rune base1");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        Combo2.sprite = Resources.Load<Sprite>("rune base2");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Combo2.sprite = Resources.Load<Sprite>("rune base3");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Combo2.sprite = Resources.Load<Sprite>("rune base4");
                        ii++;
                    }
                    break;

                case 2:
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        Combo3.sprite = Resources.Load<Sprite>("rune base1");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        Combo3.sprite = Resources.Load<Sprite>("rune base2");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Combo3.sprite = Resources.Load<Sprite>("rune base3");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Combo3.sprite = Resources.Load<Sprite>("rune base4");
                        ii++;
                    }
                    break;

                case 3:
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        Combo4.sprite = Resources.Load<Sprite>("rune base1");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        Combo4.sprite = Resources.Load<Sprite>("rune base2");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        Combo4.sprite = Resources.Load<Sprite>("rune base3");
                        ii++;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        Combo4.sprite = Resources.Load<Sprite>("rune base4");
                        ii++;
                    }
                    break;


                default:
                    break;
            }





            // Runs in the same frame as the fourth press. For example, Down, Up, Left, Right fills
            // the slots with base4, base3, base1 and base2; ii goes from 3 to 4 and is reset here,
            // so another entry needs the player to enter the trigger again.
            if (ii == 4)
            {
                ii = 0;
                takeInput = false;
            }


        }


    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Entering clears the slots but leaves ii as it is, so an unfinished sequence continues
        // from its current slot.
        if (other.tag =="Player")
        {
            takeInput = true;
            Combo1.sprite = null;
            Combo2.sprite = null;
            Combo3.sprite = null;
            Combo4.sprite = null;


        }
    }




}
