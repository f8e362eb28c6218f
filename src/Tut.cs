/*
 * Pauses the game and hides the truck's dashboard while a paged tutorial is shown, then restores
 * both on close, paging through children under "Bg".
 */
using UnityEngine;

public class Tut : MonoBehaviour {

    int page = 1;

    void Start()
    {
        Time.timeScale = 0;
        GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(false);
        // Stores 1 under the "Tut" preference key as soon as the tutorial opens, before any button
        // is pressed.
        PlayerPrefs.SetInt("Tut", 1);
    }

    public void OnClick(string button)
    {
        if(button == "close")
        {
            Time.timeScale = 1;
            GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
        else if(button == "next")
        {
            page++;
            // The first Next press hides Bg/1 and shows Bg/2; the second sets page to 3, which
            // shows Bg/3 over Bg/2 and hides the Next button.
            if (page <= 2)
            {
                gameObject.transform.FindChild("Bg/" + (page-1)).gameObject.SetActive(false);
                gameObject.transform.FindChild("Bg/" + page).gameObject.SetActive(true);
            }
            else
            {
                gameObject.transform.FindChild("Bg/3").gameObject.SetActive(true);
                gameObject.transform.FindChild("Bg/Next").gameObject.SetActive(false);
            }
        }
    }
}
