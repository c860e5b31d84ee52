/*
 * Sends this object back to the summoning stone's position when it touches a collider tagged
 * Enemy, both on first contact and on every frame the contact lasts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Death : MonoBehaviour
{
    public GameObject summoningStone;
    void Start()
    {
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "Enemy")
        {

            Debug.Log("coll");

            this.transform.position = summoningStone.transform.position;
        }
    }
    private void OnCollisionStay2D(Collision2D other)
    {

        if (other.collider.tag == "Enemy")
        {

            Debug.Log("coll");

            this.transform.position = summoningStone.transform.position;
        }
    }
    

    // Update is called once per frame
    void Update()
    {

    }
}
