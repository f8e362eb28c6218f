using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clicking saves clr as "r:g:b" for the showroom's selected truck and paints that truck with it.
/// </summary>
public class ChangeColor : MonoBehaviour {
    public Color clr;

	void OnClick () {
		string truck = GameObject.Find("Trucks").GetComponent<InitSelect>().SelectedTruck;
		PlayerPrefs.SetString(truck + "Color", clr.r + ":" + clr.g + ":" + clr.b);
		Utils.ChangeTruckColor(truck);
	}
}
