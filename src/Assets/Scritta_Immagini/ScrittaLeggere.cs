/*
 * Every frame, writes a number into this object's Text according to which of four named
 * SbloccoCodice triggers is active, and clears the text when none is.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScrittaLeggere : MonoBehaviour
{

    public Text testo;

    void Start()
    {
        testo =  GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked in order, so when two triggers are active at once the earlier one in this chain
        // decides the text.
        if(GameObject.Find("PremioGambeRobot").GetComponent<SbloccoCodice>().mostra == true)
        {
            testo.text = "1 ";

        
        } else if(GameObject.Find("testa (1)").GetComponent<SbloccoCodice>().mostra == true)
        {
            testo.text = "2";
        } else if(GameObject.Find("premioAli").GetComponent<SbloccoCodice>().mostra == true)
        {
            testo.text = "3 ";

        }else if(GameObject.Find("Vittoria").GetComponent<SbloccoCodice>().mostra == true)
        {
            testo.text = "4";
        }
        else
        {
            testo.text = string.Empty;
        }
      
    }
}
