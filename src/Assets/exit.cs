/*
 * When the Player enters the trigger, shows the exit image and, unless bob is already true,
 * disables the Player script and quits the application after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class exit : MonoBehaviour
{

    public bool bob;
    public SpriteRenderer exitImage;
    public Player player;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag =="Player")
        {

            exitImage.enabled = true;

            if (!bob)
            {
                StartCoroutine(Wait());

                Debug.Log("coroutine");
                player.enabled = false;
            }
            else
            {
                bob = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Wait()
    {
        // WaitForSeconds counts scaled time, so the delay lasts longer if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(5f);
        Debug.Log("fine");
        Application.Quit();
    }
}
