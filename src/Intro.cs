using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    private bool waitStarted;

    // Start is called before the first frame update
    void Start()
    {


}

    // Update is called once per frame
    void Update()
    {
        if (waitStarted == false)
        {
            StartCoroutine(Wait());
        }

        else
        {
            waitStarted = true;
        }
    }
   
    /// <summary>
    /// Delay uses scaled time, so Time.timeScale of zero stalls it.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(25);
        // The scene must be included in the build settings for loading by name.
        SceneManager.LoadScene("scene2");
    }
}
