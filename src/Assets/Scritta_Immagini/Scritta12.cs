/*
 * Every frame, finds the object named PremioGambeRobot and reads the mostra flag on its
 * SbloccoCodice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scritta12 : MonoBehaviour
{

    private GameObject target;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (GameObject.Find("PremioGambeRobot").GetComponent<SbloccoCodice>().mostra == true)
        {
        }
    }
}
