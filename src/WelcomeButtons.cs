using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WelcomeButtons : MonoBehaviour {

	/// <summary>
	/// Compared by OnClick against "leaderboard" and "signin"; other values do nothing there.
	/// </summary>
	public string button;
	private Slider loadingSlider;
	bool isAvatarSet;
	void OnClick()
	{
		if (button.ToString () == "leaderboard" || button.ToString () == "signin") {
			if (!Social.localUser.authenticated)
			{
				auth(button);
			}
			else
			{
				action(button);
			}
		}


	}

	public void ButtonClick(string button){

		// Comparisons are case-sensitive: "leaderBoard" here differs from "leaderboard" in
		// OnClick.
		if (button.ToString () == "play") {
			GameObject.Find("WelcomeScreen/UI").transform.FindChild("Loading").gameObject.SetActive(true);
			// Cached for loadAsync, which writes progress into it on each resumed frame, so it
			// must be set before the coroutine starts.
			loadingSlider = GameObject.Find ("WelcomeScreen/UI/Loading/Bar").GetComponent<UnityEngine.UI.Slider>();
			GameObject.Find("WelcomeScreen/UI").transform.FindChild("Settings").gameObject.SetActive(false);

			// Hides every direct child of the welcome background so only the loading bar shows.
			foreach (Transform a in GameObject.Find("WelcomeScreen/UI/Welcome/bg").transform) {
				a.gameObject.SetActive(false);
			}
			StartCoroutine (loadAsync ("TruckSelect"));

		}
		else if (button.ToString () == "settings") {
			GameObject.Find("WelcomeScreen/UI").transform.FindChild("Settings").gameObject.SetActive(true);
				

			// The saved string must match a child's name under Quality/Selects; Fastest is used
			// when nothing is saved.
			string qualityLevel = PlayerPrefs.GetString("Quality", "Fastest");
			


			GameObject.Find ("WelcomeScreen/UI/Settings/Graphics/Quality/Selects/" + qualityLevel).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			

			if (PlayerPrefs.GetInt("ManualGear",0) == 0)
			{
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/Gearbox/Selects/Automatic").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}else{
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/Gearbox/Selects/Manual").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}
			

			// 0 selects Wheel, 1 Tilt and 2 Buttons; any other saved value leaves all steering
			// toggles unchanged.
			if (PlayerPrefs.GetInt("Steering",0) == 0)
			{
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/Steering/Selects/Wheel").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}else if (PlayerPrefs.GetInt("Steering",0) == 1){
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/Steering/Selects/Tilt").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}else if (PlayerPrefs.GetInt("Steering",0) == 2){
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/Steering/Selects/Buttons").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}
			

			if (PlayerPrefs.GetInt("RevLimiter",0) == 1)
			{
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/RevLimiter/Selects/Yes").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}else{
				GameObject.Find("WelcomeScreen/UI/Settings/Controls/RevLimiter/Selects/No").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}
			

			// Stored as text, so it is parsed; the ShadowSure child is hidden only when shadows
			// are already on.
			if (!bool.Parse(PlayerPrefs.GetString("Shadows", "false")))
			{
				GameObject.Find("WelcomeScreen/UI/Settings/Graphics/Shadows/Selects/No").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			}else{
				GameObject.Find("WelcomeScreen/UI/Settings/Graphics/Shadows/Selects/Yes").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
				GameObject.Find("WelcomeScreen/UI/Settings").transform.FindChild("ShadowSure").gameObject.SetActive(false);

			}

			
			// Volume defaults to 1 when nothing is saved.
			GameObject.Find("WelcomeScreen/UI/Settings/Sound/Slider").GetComponent<UnityEngine.UI.Slider>().value = PlayerPrefs.GetFloat("Volume", 1);

		}
		else if (button.ToString () == "quit") {
			Application.Quit();
		}
		else if (button.ToString () == "back") {
			GameObject.Find("WelcomeScreen/UI").transform.FindChild("Welcome").gameObject.SetActive(true);
			GameObject.Find("WelcomeScreen/UI").transform.FindChild("Settings").gameObject.SetActive(false);
		}
		else if (button.ToString () == "leaderBoard") {
			if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {

				
				isDone = false;
				GooglePlayConnection.instance.addEventListener("player_connected", OnConnected);
				todo = "leader";
				
				GooglePlayConnection.instance.connect();
				
				
			} else {
				GooglePlayManager.instance.ShowLeaderBoardById ("YOUR_LEADERBOARD_ID");
			}
		}
		else if (button.ToString () == "achievements") {
			if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {

				
				isDone = false;
				GooglePlayConnection.instance.addEventListener("player_connected", OnConnected);
				todo = "ach";
				
				GooglePlayConnection.instance.connect();
				
				
			} else {
				GooglePlayManager.instance.ShowAchievementsUI();
			}
		}
		

	}


	bool isDone = false;
	string todo;
	void OnConnected() {
				
		  // Each unconnected click registers another listener, so this can be called several
		  // times; each call removes one. Only the first call per request does the work.
		  GooglePlayConnection.instance.removeEventListener("player_connected", OnConnected);
		  if (!isDone) {

			var playScreen = GameObject.Find("WelcomeScreen/UI/Play");


			if (playScreen.transform.FindChild("SignIn") != null) {
				Destroy(playScreen.transform.FindChild("SignIn").gameObject);
			}
			
			playScreen.transform.FindChild ("Profile/Name").GetComponent<Text> ().text = GooglePlayManager.instance.player.name;
			// Show's the player image
			if (GooglePlayManager.instance.player.icon != null) {
											
				playScreen.transform.FindChild("Profile/Mask/Avatar").GetComponent<RawImage>().texture = GooglePlayManager.instance.player.icon;
			}
			
			PlayerPrefs.SetFloat ("IsPlayConnected", 1);

			if (todo == "leader") {
				GooglePlayManager.instance.ShowLeaderBoardById ("YOUR_LEADERBOARD_ID");
			} else if (todo == "ach") {
				GooglePlayManager.instance.ShowAchievementsUI();
			}

			isDone = true;
		}
		
	}


	void FixedUpdate(){

		// Retried each physics step because the icon may arrive after connecting; the empty catch
		// also absorbs failures such as the Play panel not being found.
		if (!isAvatarSet) {
			
			try {
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && GooglePlayManager.instance.player.icon != null) {

					var playScreen = GameObject.Find("WelcomeScreen/UI/Play");

					playScreen.transform.FindChild("Profile/Mask/Avatar").GetComponent<RawImage>().texture = GooglePlayManager.instance.player.icon;					


					
					isAvatarSet = true;
				}
			} catch {
			}
			
			
		}

	}

	
	IEnumerator loadAsync(string levelName) {
		AsyncOperation operation = Application.LoadLevelAsync(levelName);
		// Yielding resumes the loop on the next frame, after which the slider takes the progress;
		// the loop ends when the operation reports done.
		while (!operation.isDone) {
			yield return operation.isDone;
			loadingSlider.value = operation.progress;
		}
	}

	void action(string name)
	{
		if (name == "leaderboard")
		{
		}
		else if (name == "signin")
		{
			// Achievements are shown through Social only when Signed was saved as 1, which auth
			// does on success.
			if (PlayerPrefs.GetInt("Signed") == 1){
				try{
					Social.ShowAchievementsUI();
				}catch{}
			}
		}
	}



	void auth(string act)
	{
		// Signed is saved before action runs, so the first sign-in already opens achievements.
		Social.localUser.Authenticate((bool success) => {
			// On failure nothing is saved and no action runs.
			if (success) {
				PlayerPrefs.SetInt("Signed", 1);
				if (act != null){
					action(act);
				}
			}
		});
	}
}
