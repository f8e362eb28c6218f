/*
 * Applies choices from the settings screen. Each setter writes the choice to PlayerPrefs. When the
 * loaded scene is "Level", it also pushes the choice straight into the live truck, controls,
 * camera, light or UI objects, found by name, path or tag. In any other scene only the stored
 * preference changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSettings : MonoBehaviour {

	/// <summary>
	/// Matches the given name against QualitySettings.names and applies the level at the matching
	/// index, including expensive changes. A name that matches nothing changes nothing and is not
	/// stored.
	/// </summary>
	public void SetQuality(string quality)
	{
		string[] qualityLevels = QualitySettings.names;
		for(int i = 0; i < qualityLevels.Length; i++)
		{
			if (quality == qualityLevels[i])
			{
				QualitySettings.SetQualityLevel(i, true);
				PlayerPrefs.SetString("Quality", quality);
			}
		}
	}
	
	/// <summary>
	/// Any value other than "auto" counts as manual. For example, "manual" and "" both store
	/// ManualGear 1.
	/// </summary>
	public void SetGearbox(string box)
	{
		if(box == "auto")
			PlayerPrefs.SetInt("ManualGear", 0);
		else
			PlayerPrefs.SetInt("ManualGear", 1);
		
		// In the game scene, this sets the drivetrain's automatic flag and keeps exactly one of
		// the two gear controls visible.
		if(Application.loadedLevelName == "Level")
		{
			Drivetrain drvt = GameObject.FindWithTag("Truck").GetComponent<Drivetrain>();
			
			if(box == "auto")
			{
				drvt.automatic = true;
				GameObject.Find("UI").transform.FindChild("Controls/GearManuel").gameObject.SetActive(false);
				GameObject.Find("UI").transform.FindChild("Controls/GearAuto").gameObject.SetActive(true);
			}
			else
			{
				drvt.automatic = false;
				GameObject.Find("UI").transform.FindChild("Controls/GearManuel").gameObject.SetActive(true);
				GameObject.Find("UI").transform.FindChild("Controls/GearAuto").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Mode 0 shows the wheel, mode 1 shows neither control and turns on camera roll, and mode 2
	/// shows the steering button. Other values are still stored and assigned to controls.steering,
	/// but leave the UI and camera untouched.
	/// </summary>
	public void SetSteering(int steer)
	{
		PlayerPrefs.SetInt("Steering", steer);
		if(Application.loadedLevelName == "Level")
		{
			GameObject wheel = GameObject.Find("UI").transform.FindChild("Controls/Wheel").gameObject;
			GameObject steerBtn = GameObject.Find("UI").transform.FindChild("Controls/SteeringButton").gameObject;
			Controls controls = GameObject.Find("Functions/Controls").GetComponent<Controls>();
			controls.steering = steer;
			
			if(steer == 0)
			{
				wheel.gameObject.SetActive(true);
				steerBtn.gameObject.SetActive(false);
				controls.SetWheel();
				GameObject.FindWithTag("MainCamera").GetComponent<CarCameras>().rotateZ = false;
			}
			else if(steer == 1)
			{
				wheel.gameObject.SetActive(false);
				steerBtn.gameObject.SetActive(false);
				GameObject.FindWithTag("MainCamera").GetComponent<CarCameras>().rotateZ = true;
			}
			else if(steer == 2)
			{
				wheel.gameObject.SetActive(false);
				steerBtn.gameObject.SetActive(true);
				GameObject.FindWithTag("MainCamera").GetComponent<CarCameras>().rotateZ = false;
			}
		}
	}
	
	/// <summary>
	/// Only 1 turns the limiter on; every other value turns it off.
	/// </summary>
	public void SetRevLimiter(int limit)
	{
		PlayerPrefs.SetInt("RevLimiter", limit);
		if(Application.loadedLevelName == "Level")
		{
			Drivetrain drvt = GameObject.FindWithTag("Truck").GetComponent<Drivetrain>();
			if(limit == 1)
				drvt.revLimiter = true;
			else
				drvt.revLimiter = false;
		}
	}
	
	public void SetShadows(bool shadow)
	{
		// The ShadowSure panel opens only when shadows are being enabled while the Yes toggle
		// already reads on.
		if(shadow && transform.FindChild("Graphics/Shadows/Selects/Yes").GetComponent<Toggle>().isOn)
			transform.FindChild("ShadowSure").gameObject.SetActive(true);
		
		// Stored through bool.ToString, so the value is "True" or "False".
		PlayerPrefs.SetString("Shadows", shadow.ToString());
		if(Application.loadedLevelName == "Level")
		{
			if(!shadow)
				GameObject.Find("InGame").transform.FindChild("SkyDome/Light").GetComponent<Light>().shadows = LightShadows.None;
			else
				GameObject.Find("InGame").transform.FindChild("SkyDome/Light").GetComponent<Light>().shadows = LightShadows.Hard;
		}
	}
	
	/// <summary>
	/// The argument is not used. The level comes from the sound slider at a path chosen by scene,
	/// and is stored and applied to the global AudioListener volume.
	/// </summary>
	public void SetVolume(float volume)
	{
		Slider sldVlm;
		if(Application.loadedLevelName == "Level")
			sldVlm = GameObject.Find("UI/Settings/Sound/Slider").GetComponent<Slider>();
		else
			sldVlm = GameObject.Find("WelcomeScreen/UI/Settings/Sound/Slider").GetComponent<Slider>();
		PlayerPrefs.SetFloat("Volume", sldVlm.value);
		AudioListener.volume = sldVlm.value;
	}
}
