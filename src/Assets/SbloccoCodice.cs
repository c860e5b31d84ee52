/*
 * Sets mostra while any collider is inside this trigger and clears it on exit; other scripts poll
 * it by object name.
 */
using UnityEngine;

public class SbloccoCodice : MonoBehaviour
{

    public bool mostra;

    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        mostra = true;

    }

    private void OnTriggerExit2D(Collider2D other)
    {

        mostra = false;


    }


    // Update is called once per frame
    void Update()
    {

    }
}
