/*
 * Lets the player set a control size from 1 to 10, stored under the controls key with 5 as the
 * default, and scales this object and the buttons object to match. minusone and plusone step the
 * value, clamp it, save it and call updategui. updategui redraws the number, shows defaulttext
 * only at 5 and sets the scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using MoreMountains.CorgiEngine;
 
public class ScreenSizes : MonoBehaviour
{
    public GameObject buttons;
    public GameObject sizetext;
    public GameObject defaulttext;

    void Start ()
    {

        if (PlayerPrefs.HasKey("controls"))
        {

        }
        else
            PlayerPrefs.SetInt("controls", 5);

        updategui();

    }

    public void updategui()
    {
        var i = PlayerPrefs.GetInt("controls");

        if (i == 5)
        {
            defaulttext.SetActive(true);
        }
        else
        {
            defaulttext.SetActive(false);
        }


        var mindimension = Mathf.Min(Screen.height, Screen.width);
        // Scale is (i * 0.5 + 2.5) / 5, so 1 gives 0.6, 5 gives 1.0 and 10 gives 1.5; on an iPad
        // whose shorter side exceeds 1500 pixels it is multiplied by 0.8, so 5 gives 0.8.
        if (mindimension > 1500 && SystemInfo.deviceModel.Contains("iPad"))
        {
                GetComponent<RectTransform>().localScale = new Vector3(((i * 0.5f + 2.5f) / 5f) * 0.8f, ((i * 0.5f + 2.5f) / 5f) * 0.8f, 1f);
            buttons.GetComponent<RectTransform>().localScale = new Vector3(((i * 0.5f + 2.5f) / 5f) * 0.8f, ((i * 0.5f + 2.5f) / 5f) * 0.8f, 1f);
        }
        else
        {
            GetComponent<RectTransform>().localScale = new Vector3((i * 0.5f + 2.5f) / 5f, (i * 0.5f + 2.5f) / 5f, 1f);
            buttons.GetComponent<RectTransform>().localScale = new Vector3((i * 0.5f + 2.5f) / 5f, (i * 0.5f + 2.5f) / 5f, 1f);
        }

        sizetext.GetComponent<Text>().text = i.ToString();
    }

    public void minusone()

    {
        var i = PlayerPrefs.GetInt("controls");
        i--;
        // Stepping down from 1 gives 0, which is pulled back to 1.
        if (i < 2)
        {
            i = 1;
        }

        if (i == 5)
        {
            defaulttext.SetActive(true);
        }
        else
        {
            defaulttext.SetActive(false);
        }

        PlayerPrefs.SetInt("controls", i);
        updategui();
    }

    public void plusone()
    {
        var i = PlayerPrefs.GetInt("controls");
        i++;
        if (i > 9)
        {
            i = 10;
        }

        if (i == 5)
        {
            defaulttext.SetActive(true);
        }
        else
        {
            defaulttext.SetActive(false);
        }

        PlayerPrefs.SetInt("controls", i);
        updategui();
    }



     
    
    void Update ()
    {
		
	}
}
