/*
 * After a 0.3 second delay, calls CallMethod1 on the Bonjour component of UICamera, except when
 * winAd is at least 10, removeinterstitialads is not 1 and removeads is not 1.
 */
using UnityEngine;

public class rateprompt : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
        Invoke("methoddelay", 0.3f);
    }


    void methoddelay()
    {
        if (PlayerPrefs.GetInt("winAd") >= 10 && PlayerPrefs.GetInt("removeinterstitialads") != 1)
        {
            if (PlayerPrefs.GetInt("removeads") != 1)
            {
                return;
            }
            else
            {
                GameObject.Find("UICamera").GetComponent<Bonjour>().CallMethod1();

            }
        }
        else
        {
            GameObject.Find("UICamera").GetComponent<Bonjour>().CallMethod1();
        }

    }

    // Update is called once per frame
    void Update ()
	{

		
	}
}
