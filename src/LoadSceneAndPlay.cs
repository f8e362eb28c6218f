/*
 * Restores normal time scale, then loads the Scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneAndPlay : MonoBehaviour {
	public string Scene;
	void OnClick () {
		Time.timeScale=1;
		Application.LoadLevel(Scene);
	}
}
