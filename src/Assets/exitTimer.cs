/*
 * Quits the application five seconds after the first Update; waitStarted stops later frames from
 * starting more timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class exitTimer : MonoBehaviour
{
    private bool waitStarted;
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        
        if (!waitStarted)
        {
            waitStarted = true;
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(5f);
        Application.Quit();
    }
}
