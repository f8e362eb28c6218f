/*
 * Closes the application when its OnClick message is received.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
	void OnClick(){
		Application.Quit ();
	}
}
