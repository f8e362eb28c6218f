/*
 * Handles the showroom footer buttons by name: "select" loads the owned truck into "Level", "buy"
 * spends money and records ownership, and "getMoney" and "back" switch scenes. The selection and
 * catalog are read from the InitSelect on "Trucks".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TruckSelectButtons : MonoBehaviour {

	Slider loadingSlider;
	
	public void Click(string button)
	{
		if(button == "select")
		{
			string truck = GameObject.Find("Trucks").GetComponent<InitSelect>().SelectedTruck;
			// Select on a truck that is not owned does nothing.
			bool isBought = bool.Parse(PlayerPrefs.GetString("Buy"+truck, "false"));
			if(isBought)
			{
				PlayerPrefs.SetString("Truck",truck);
				GameObject.Find("UI").transform.FindChild("Loading").gameObject.SetActive(true);
				loadingSlider = GameObject.Find("UI/Loading/Slider").GetComponent<Slider>();
				StartCoroutine (loadAsync ("Level"));
			}
		}
		else if(button == "buy")
		{
			string tName = GameObject.Find("Trucks").GetComponent<InitSelect>().SelectedTruck;
			float money = PlayerPrefs.GetFloat("Money", 50000);
			// The price comes from the last entry with that name. If no entry matches, it stays 0.
			float prc = 0;
			foreach(InitSelect.Truck truck in GameObject.Find("Trucks").GetComponent<InitSelect>().Trucks)
			{
				if(truck.Name == tName)
					prc = truck.Price;
			}
			// For example, a balance of 50000 and a price of 30000 stores 20000 and shows
			// "Balance: $20,000".
			if(money >= prc)
			{
				// The preference writes come first. If a later step throws, the empty catch leaves
				// the purchase recorded but skips the remaining UI and achievement steps.
				try
				{
					PlayerPrefs.SetFloat("Money",money - prc);
					PlayerPrefs.SetString("Buy"+tName, "true");
					GameObject.Find("UI/Footer/Select").GetComponent<Button>().interactable = true;
					
					
					GameObject.Find("Functions/MessageManager").GetComponent<Message>().ShowMessage("You have bought this truck", 5);
					GameObject.Find("UI/Header/Balance").GetComponent<Text>().text = "Balance: $" + (money - prc).ToString("N0");
					GameObject.Find("UI/Buy").gameObject.SetActive(false);
					
					// if user has bought all trucks, get achievement
					if(
						PlayerPrefs.GetFloat("IsPlayConnected", 0) == 1 
						&& 
						PlayerPrefs.GetInt("KingOfRoad", 0) == 0
					)
					{
						// Checks every catalog entry. The KingOfRoad flag ensures the achievement
						// is unlocked at most once.
						bool allTrucksBought = true;
						foreach(InitSelect.Truck truck in GameObject.Find("Trucks").GetComponent<InitSelect>().Trucks)
						{
							if(PlayerPrefs.GetString("Buy"+truck.Name, "false") == "false")
							{
								allTrucksBought = false;
							}
						}
						if(allTrucksBought)
						{
							SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById( "ACHIEVEMENT_ID_PLACEHOLDER" );
							PlayerPrefs.SetInt("KingOfRoad", 1);
						}
					}
					
				}
				catch
				{}
			}
			else
			{
				GameObject.Find("UI").transform.FindChild("NotEnoughMoney").gameObject.SetActive(true);
			}
		}
		else if(button == "getMoney")
		{
			Application.LoadLevel("GetMoney");
		}
		else if(button == "back")
		{
			Application.LoadLevel("Welcome");
		}
	}
	
	/// <summary>
	/// Each frame until loading is done, this copies the load progress into the loading slider.
	/// </summary>
	IEnumerator loadAsync (string levelName) 
	{
    	 var operation = Application.LoadLevelAsync (levelName);
     	while (!operation.isDone) {    
         yield return operation.isDone;  
         loadingSlider.value = operation.progress;
     }
 }
	
}
