/*
 * Builds the truck showroom. Awake loads one model per Trucks entry from Resources, strips its
 * driving and physics parts so it is only a display model, and parents it under this object. Only
 * the model named in the "Truck" preference stays active. ChangeTruck moves currentIndex one step
 * through Trucks, swaps the visible model, and updates the arrow buttons and the buy panel;
 * SetShadow then fits the ground shadow to the shown chassis. Ownership lives in PlayerPrefs as
 * "Buy"+Name holding "true" or "false". Lookups go through the object named "Trucks", so the scene
 * relies on this component sitting on that object.
 */
using UnityEngine;

using UnityEngine.UI;

public class InitSelect : MonoBehaviour {
    
	/// <summary>
	/// Catalog entry. Name is both the Resources path under "Truck/" and the suffix of the "Buy"
	/// ownership key.
	/// </summary>
	[System.Serializable]
	public class Truck
	{
		public string Name;
		public float Price;
		public int Gears;
		public int Hp;
	}
	/// <summary>
	/// Overwritten in Awake from the "Truck" preference, which defaults to "Renault".
	/// </summary>
	public string SelectedTruck = string.Empty;
	public Truck[] Trucks = new Truck[0];
	/// <summary>
	/// Index into Trucks of the model currently shown. It stays 0 if the stored name matches no
	/// entry.
	/// </summary>
	[HideInInspector]
	public int currentIndex;
	Button prevButton;
	Button nextButton;
	
	RawImage prevImage;
	RawImage nextImage;
	
	Button selectBuy;
	
	GameObject shadow;
	
	void Awake()
	{

		shadow = GameObject.Find("Ground/shadow");
		prevButton = GameObject.Find("UI/Left").GetComponent<Button>();
		nextButton = GameObject.Find("UI/Right").GetComponent<Button>();
		
		prevImage = GameObject.Find("UI/Left/Image").GetComponent<RawImage>();
		nextImage = GameObject.Find("UI/Right/Image").GetComponent<RawImage>();
		
		selectBuy = GameObject.Find("UI/Footer/Select").GetComponent<Button>();
		
		// When "ads" reads 0 (its default is 1), the header and the buy panel are moved to other
		// anchored positions.
		if (PlayerPrefs.GetInt("ads", 1) == 0) {
			GameObject.Find("UI/Header").GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -20, 0);
			GameObject.Find("UI").transform.FindChild("Buy").GetComponent<RectTransform>().anchoredPosition = new Vector3(-123, -100, 0);
		}
		SelectedTruck = PlayerPrefs.GetString("Truck", "Renault");
		
		int i = 0;
		foreach(Truck truck in Trucks)
		{
			// Every model spawns at the same spot, 1.09 units up. Only one is left active at a
			// time, so they never show together.
			GameObject trckPrefab = Instantiate(Resources.Load("Truck/"+truck.Name), new Vector3(0,1.09f,0), Quaternion.Euler(0,0,0)) as GameObject;
			// Destroy takes effect at the end of the frame, so the components are still present
			// during the rest of this loop.
			Destroy(trckPrefab.GetComponent<Arcader>());
			Destroy(trckPrefab.GetComponent<TruckDamage>());
			Destroy(trckPrefab.GetComponent<CharacterJoint>());
			Destroy(trckPrefab.GetComponent<Drivetrain>());
			Destroy(trckPrefab.GetComponent<CarDynamics>());
			Destroy(trckPrefab.GetComponent<MobileCarController>());
			Destroy(trckPrefab.GetComponent<SoundController>());
			Destroy(trckPrefab.GetComponent<AerodynamicResistance>());
			Destroy(trckPrefab.GetComponent<Axles>());
			foreach(Transform wheel in trckPrefab.transform.FindChild("wheels"))
				Destroy(wheel.GetComponent<Wheel>());
			Destroy(trckPrefab.GetComponent<Rigidbody>());
			Destroy(trckPrefab.transform.FindChild("DashBoard").gameObject);
			Destroy(trckPrefab.transform.FindChild("FuelTank").gameObject);
			Transform wheels = trckPrefab.transform.FindChild("wheels").transform;
			// Lowers the wheel group by 0.1 units relative to the body.
			wheels.position = new Vector3(wheels.position.x,wheels.position.y - 0.1f,wheels.position.z);
			// The stored string must parse as a bool; a missing key gives "false".
			bool isBought = bool.Parse(PlayerPrefs.GetString("Buy"+truck.Name, "false"));
			// If the stored name matches no entry, every model is hidden and no shadow is set.
			if(truck.Name != SelectedTruck)
				trckPrefab.SetActive(false);
			else
			{
				if(!isBought)
				{
					GameObject buyPanel = GameObject.Find("UI").transform.FindChild("Buy").gameObject;
					buyPanel.SetActive(true);
					selectBuy.interactable = false;
					buyPanel.transform.FindChild("Info").GetComponent<Text>().text = "HP : " + truck.Hp.ToString() + " , Gears : " + truck.Gears.ToString();
					buyPanel.transform.FindChild("Price/Text").GetComponent<Text>().text = "$ " + truck.Price.ToString("N0");
				}
				
				currentIndex = i;
				SetShadow(trckPrefab);
			}
			i++;
			// Renaming drops the "(Clone)" suffix Instantiate adds, so ChangeTruck can find each
			// model by its plain Name.
			trckPrefab.name = truck.Name;
			trckPrefab.transform.parent = transform;
		}
		
		// Greys out (alpha 0.5) and disables an arrow when there is nothing further that way. A
		// single-truck list disables both.
		if(currentIndex == 0)
		{
			prevButton.interactable = false;
			prevImage.color = new Color(1,1,1,0.5f);
		}
		if(currentIndex == (Trucks.Length - 1))
		{
			nextButton.interactable = false;
			nextImage.color = new Color(1,1,1,0.5f);
		}
		
		// Uses the same 50000 default balance as the purchase code.
		float money = PlayerPrefs.GetFloat("Money", 50000);
		GameObject.Find("UI/Header/Balance").GetComponent<Text>().text = "Balance: $" + money.ToString("N0");
	}

	/// <summary>
	/// Steps one place forward or back. At either end it does nothing, so the shadow and buy panel
	/// stay as they are.
	/// </summary>
	public void ChangeTruck(bool isNext)
	{
		bool trckChange = false;
		GameObject crnt = null;
		if(isNext)
		{
			if(currentIndex < Trucks.Length - 1)
			{
				GameObject.Find("Trucks/" + Trucks[currentIndex].Name).gameObject.SetActive(false);
				currentIndex++;
				// GameObject.Find only returns active objects, so the target model, which is still
				// inactive, is fetched with FindChild under "Trucks". The current model, being
				// active, can be found by path.
				crnt = GameObject.Find("Trucks").transform.FindChild(Trucks[currentIndex].Name).gameObject;
				trckChange = true;
				
				prevButton.interactable = true;
				prevImage.color = Color.white;
				if(currentIndex == Trucks.Length - 1)
				{
					nextButton.interactable = false;
					nextImage.color = new Color(1,1,1,0.5f);
				}
				crnt.SetActive(true);
				SelectedTruck = crnt.name;
			}
		}
		else
		{
			if(currentIndex != 0)
			{
				GameObject.Find("Trucks/" + Trucks[currentIndex].Name).gameObject.SetActive(false);
				currentIndex--;
				crnt = GameObject.Find("Trucks").transform.FindChild(Trucks[currentIndex].Name).gameObject;
				trckChange = true;
				
				nextButton.interactable = true;
				nextImage.color = Color.white;
				if(currentIndex == 0)
				{
					prevImage.color = new Color(1,1,1,0.5f);
					prevButton.interactable = false;
				}
				crnt.SetActive(true);
				SelectedTruck = crnt.name;
			}
		}
		
		if(trckChange)
		{
			SetShadow(crnt);
			
			// An owned truck hides the buy panel and enables Select. Otherwise the panel is filled
			// from the first catalog entry with the same name, and Select stays disabled.
			bool isBought = bool.Parse(PlayerPrefs.GetString("Buy"+SelectedTruck, "false"));
			if(isBought)
			{
				GameObject.Find("UI").transform.FindChild("Buy").gameObject.SetActive(false);
				selectBuy.interactable = true;
			}
			else
			{
				GameObject buyPanel = GameObject.Find("UI").transform.FindChild("Buy").gameObject;
				foreach(Truck truck in GameObject.Find("Trucks").GetComponent<InitSelect>().Trucks)
				{
					if(truck.Name == SelectedTruck)
					{
						buyPanel.transform.FindChild("Info").GetComponent<Text>().text = "HP : " + truck.Hp.ToString() + " , Gears : " + truck.Gears.ToString();
						buyPanel.transform.FindChild("Price/Text").GetComponent<Text>().text = "$ " + truck.Price.ToString("N0");
						buyPanel.SetActive(true);
						break;
					}
				}
				selectBuy.interactable = false;
			}
		}		
	}
	
	/// <summary>
	/// Stretches the shadow's z scale to the chassis world-bounds length divided by 220; for
	/// example, 8.8 units gives 0.04. The height offset is picked by SelectedTruck, with 0.2 for
	/// any name not listed. Callers set SelectedTruck to this model's name first.
	/// </summary>
	private void SetShadow(GameObject crnt)
	{
		Bounds chsBound = crnt.transform.FindChild("Chassis").GetComponent<MeshRenderer>().bounds;
		float newShd = (chsBound.max.z - chsBound.min.z)/220;
		shadow.transform.localScale = new Vector3(shadow.transform.localScale.x,shadow.transform.localScale.y,newShd);
		float shdPo = 0.2f;
		if(SelectedTruck == "Kenworth_W900")
			shdPo = 0.035f;
		else if(SelectedTruck == "Renault")
			shdPo = 0.015f;
		else if(SelectedTruck == "Daf" || SelectedTruck == "Iveco")
			shdPo = 0;
		else if(SelectedTruck == "Ford")
			shdPo = 0.02f;
		else if(SelectedTruck == "LoneStar" || SelectedTruck == "Kenworth_T680" || SelectedTruck == "Peterbilt" || SelectedTruck == "Volvo")
			shdPo = 0.025f;
		else if(SelectedTruck == "Freightliner")
			shdPo = 0.04f;
		shadow.transform.localPosition = new Vector3(0,shdPo,0.001f);
	}
	
	/// <summary>
	/// On Android the Escape key, which is the back button, returns to the "Welcome" scene.
	/// </summary>
	void Update () {
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel("Welcome");
				return;
			}
		}
	}
	void OnApplicationFocus () {
		
	}

}
