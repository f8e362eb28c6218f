/*
 * Shows the signed-in Google Play player's name and avatar on the WelcomeScreen/UI/Play panel.
 * Start reconnects on its own only when IsPlayConnected was saved as 1, and OnClick("signin") does
 * the same on demand. Both subscribe OnPlayerConnected and call it at once if already connected.
 * OnPlayerConnected fills the profile and saves the flag, while FixedUpdate keeps retrying the
 * avatar until an icon is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class Play : MonoBehaviour {
	private GameObject playScreen;
	private bool isAvatarSet = false;
	void Start () {

		if (PlayerPrefs.GetFloat ("IsPlayConnected") == 1) {
			try{ 
				playScreen = GameObject.Find ("WelcomeScreen/UI/Play");
				GooglePlayConnection.instance.addEventListener("player_connected", OnPlayerConnected);
				if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
					OnPlayerConnected();
				} else  {
					GooglePlayConnection.instance.connect();
				}
			}catch{}
		}
	}
	public void OnClick(string btn){
		
		if (btn == "signin") {
			try{ 
				playScreen = GameObject.Find ("WelcomeScreen/UI/Play");
				GooglePlayConnection.instance.addEventListener("player_connected", OnPlayerConnected);
				if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
					OnPlayerConnected();
				} else  {
					GooglePlayConnection.instance.connect();
				}
			}catch{}
		}
	}
	
	

	private void OnPlayerConnected() {

		// Relies on playScreen having been found first, which is why both callers assign it before
		// subscribing.
		playScreen.transform.FindChild ("Profile/Name").GetComponent<Text> ().text = GooglePlayManager.instance.player.name;
		
		
		if (playScreen.transform.FindChild("SignIn") != null) {
			Destroy(playScreen.transform.FindChild("SignIn").gameObject);
		}
		
		// Show's the player image
		if (GooglePlayManager.instance.player.icon != null) {

			playScreen.transform.FindChild("Profile/Mask/Avatar").GetComponent<RawImage>().texture = GooglePlayManager.instance.player.icon;
		}

		PlayerPrefs.SetFloat ("IsPlayConnected", 1);
		
	}

	void FixedUpdate(){

		// Polls because the icon may arrive after the connection event; once it is set, the flag
		// stops further lookups.
		if (!isAvatarSet) {
			try {
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED && GooglePlayManager.instance.player.icon != null) {
					playScreen.transform.FindChild ("Profile/Mask/Avatar").GetComponent<RawImage> ().texture = GooglePlayManager.instance.player.icon;
					isAvatarSet = true;
				}
			}catch{}
		}


	}
}
