using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows a text on the scene's UI/Message panel and hides the panel again after the given seconds of
/// game time; a newer message keeps the panel up for its own time.
/// </summary>
public class Message : MonoBehaviour {
	int shown;

	public void ShowMessage(string text, int seconds)
	{
		GameObject panel = GameObject.Find("UI").transform.FindChild("Message").gameObject;
		panel.transform.FindChild("Text").GetComponent<Text>().text = text;
		panel.SetActive(true);
		shown++;
		StartCoroutine(hide(panel, shown, seconds));
	}

	IEnumerator hide(GameObject panel, int number, int seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (number == shown)
			panel.SetActive(false);
	}
}
