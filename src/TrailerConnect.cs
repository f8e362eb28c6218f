/*
 * Reacts when the truck's trigger meets a trailer's connect collider. On entry it keeps that
 * trailer, enables the ConnectTrailer button with its green sprite and, when no job is active,
 * shows a job offer with the trailer's destination and value. On exit it greys and disables the
 * button and hides the offer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailerConnect : MonoBehaviour {
    [HideInInspector]
	public GameObject trailer;

	void Start ()
	{
	}

	void OnTriggerEnter (Collider c) {
		if (c.tag == "TrailerConnectCollider") {
            // ParkDetect and PauseMenuButtons read this field to detach, move or destroy the
            // trailer.
            trailer = c.transform.parent.gameObject;
            GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Button>().interactable = true;
            GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Image>().overrideSprite= GameObject.Find("Buttons").GetComponent<Buttons>().trailerGreen;
            if (PlayerPrefs.GetString("CurrentJob", string.Empty) == string.Empty)
            {
                GameObject job = GameObject.Find("UI/Header").transform.FindChild("JobAccept").gameObject;
                job.transform.FindChild("Destination").GetComponent<Text>().text = "Destination : " + trailer.GetComponent<Job>().To;
                job.transform.FindChild("JobValue").GetComponent<Text>().text = "Job Value : $" + trailer.GetComponent<Job>().JobValue.ToString("N0");
                job.SetActive(true);
            }
		}
	}

    /// <summary>
    /// trailer is not cleared on exit, so it still names the last trailer touched.
    /// </summary>
    void OnTriggerExit(Collider c)
    {
        if (c.tag == "TrailerConnectCollider")
        {
            GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Button>().interactable = false;
            GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Image>().overrideSprite = GameObject.Find("Buttons").GetComponent<Buttons>().trailerGrey;
            GameObject.Find("UI/Header").transform.FindChild("JobAccept").gameObject.SetActive(false);
        }
    }
}
