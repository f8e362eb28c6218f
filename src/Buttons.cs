/*
 * Routes every in-game UI button through one Click method that branches on the button's name
 * string. It covers buying fuel, repairs, paid rescue, camera views, hitching a trailer and
 * accepting its job, headlights, the navigation panel and resuming after an ad. Scene objects are
 * looked up by tag, name or child path on each call. Money, fuel, damage, camera, job and
 * navigation settings persist in PlayerPrefs, with Money defaulting to 50000. The camera index,
 * headlight step and panel flag are kept in fields between clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buttons : MonoBehaviour {
	public Sprite trailerGreen;
	public Sprite trailerRed;
	public Sprite trailerGrey;
	public Sprite headlight;
	public Sprite headlightGreen;
	public Sprite headlightBlue;
	/// <summary>
	/// Presses since the lights were last switched off: at 0 the next press turns them on at height
	/// 7, at 1 raises them to 12, at 2 switches them off and resets to 0. Not saved, so each load
	/// starts at 0.
	/// </summary>
	int light;
	/// <summary>
	/// Camera index 0–2, seeded from the saved "Camera" preference in Start and written back on
	/// every camera press.
	/// </summary>
	int cn;
	/// <summary>
	/// True while the navigation panel is slid out of view; starts false on each load, since Start
	/// does not read the saved "navClosed" value.
	/// </summary>
	bool navClosed=false;
	public Sprite navArrowLeft;
	public Sprite navArrowRight;

	/// <summary>
	/// Restores the saved camera index, default 0, so the first camera press advances from last
	/// session's view.
	/// </summary>
	void Start(){
		cn=PlayerPrefs.GetInt("Camera",0);
	}
	/// <summary>
	/// Button is compared against fixed names, and an unrecognised name does nothing. Branches that
	/// close a dialog also re-enable the truck dashboard and the on-screen controls.
	/// </summary>
	public void Click (string Button){
		if(Button=="buyGas"){
			FuelTank fuelTank=GameObject.FindWithTag("Truck").transform.FindChild("FuelTank").GetComponent<FuelTank>();
			// Price is the empty fraction of the tank times 1000, truncated to int: capacity 400
			// with 100 left gives 300/400*1000 = 750. It must be computed before currentFuel is
			// refilled below, or the price would be 0.
			int payment=(int)((fuelTank.tankCapacity-fuelTank.currentFuel)/fuelTank.tankCapacity*1000);
			PlayerPrefs.SetFloat("Money",PlayerPrefs.GetFloat("Money",50000)-payment);
			PlayerPrefs.SetFloat("Fuel",fuelTank.tankCapacity);
			fuelTank.currentFuel=fuelTank.tankCapacity;
			GameObject.Find("UI").transform.FindChild("BuyGas").gameObject.SetActive(false);
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
		}

		else if(Button=="closeGas"){
			GameObject.Find("UI").transform.FindChild("BuyGas").gameObject.SetActive(false);
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
		}

		else if(Button=="repairTruck"){
			Slider damageSlider=GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<Slider>();
			// Price scales with missing health, where 1 is undamaged: a slider value of 0.25 costs
			// (1-0.25)*1000 = 750.
			int payment=(int)((1-damageSlider.value)*1000);
			PlayerPrefs.SetFloat("Money",PlayerPrefs.GetFloat("Money",50000)-payment);
			PlayerPrefs.SetFloat("TruckDamage",1);
			damageSlider.value=1;
			GameObject.Find("UI").transform.FindChild("RepairTruck").gameObject.SetActive(false);
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
		}

		else if(Button=="closeRepair"){
			GameObject.Find("UI").transform.FindChild("RepairTruck").gameObject.SetActive(false);
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
		}

		else if(Button == "resqueGas" || Button=="resqueDamage"){ 
			GameObject.Find("UI").transform.FindChild("DamagedAndGasFinished").gameObject.SetActive(false);
			if(Button=="resqueGas"){ 
				FuelTank fuelTank=GameObject.FindWithTag("Truck").transform.FindChild("FuelTank").GetComponent<FuelTank>();
				fuelTank.currentFuel=fuelTank.tankCapacity;
				PlayerPrefs.SetFloat("Fuel",fuelTank.tankCapacity);
				PlayerPrefs.SetFloat("Money",PlayerPrefs.GetFloat("Money",50000) - 2500);
			} else { 
				PlayerPrefs.SetFloat("Money",PlayerPrefs.GetFloat("Money",50000) - 3000);
				PlayerPrefs.SetFloat("TruckDamage",1);
				GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<Slider>().value=1;
			}
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
			// Undoes the pause that goes with this popup: time scale returns to 1 and every
			// AudioSource in the scene is unmuted.
			Time.timeScale=1;
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			AudioSource[] audioSources=FindObjectsOfType<AudioSource>();
			foreach(AudioSource audioSource in audioSources){ 
				audioSource.mute=false;
			}
		}

		else if(Button=="camera"){ 
			Camera cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera> ();
			CarCamerasController carCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCamerasController> ();	
			// Cycles 0 → 1 → 2 → 0; the index goes to SetCamera and is saved so the choice
			// survives reloads.
			cn++;
			if(cn > 2){
				cn=0;
			}

			carCam.SetCamera(cn, GameObject.FindWithTag("Truck").transform, false);
			// On returning to view 0 with a trailer hitched (joint attached to something other
			// than the tow connection point), the chase camera takes its distance, height and
			// pitch from that trailer's TrailerInfo.
			if(cn==0 && GameObject.FindGameObjectWithTag("Truck").GetComponent<CharacterJoint>()!=null && GameObject.FindGameObjectWithTag("Truck").GetComponent<CharacterJoint>().connectedBody.name!="tow_ConnectionPoint"){ 
				GameObject trailer=GameObject.FindGameObjectWithTag("Truck").transform.FindChild("TrailerConnect").GetComponent<TrailerConnect>().trailer;
				TrailerInfo trailerInfo = trailer.GetComponent<TrailerInfo> ();
				cam.GetComponent<CarCameras>().distance=trailerInfo.CamDistance;
				cam.GetComponent<CarCameras>().orjDistance=trailerInfo.CamDistance;
				cam.GetComponent<CarCameras>().height=trailerInfo.CamHeight;
				cam.GetComponent<CarCameras>().pitchAngle=trailerInfo.CamPitchAngle;
			}

			PlayerPrefs.SetInt("Camera",cn);

			// View 1 is the cab view: near clip 0.3, interior, steering wheel and interior mirrors
			// shown, headlight at (0,7,6). Other views use near clip 2, the chassis mirror and the
			// headlight at (0,7.35,1).
			if(cn == 1){
				cam.nearClipPlane=0.3f;
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/LeftCamera").gameObject.SetActive(true);
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/ChassisMirror").gameObject.SetActive(false);
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/InteriorMirrors").gameObject.SetActive(true);
				if(GameObject.FindWithTag("Truck").transform.FindChild("Interior")){ 
					GameObject.FindWithTag("Truck").transform.FindChild("Interior").gameObject.SetActive(true);
				}
				if(GameObject.FindWithTag("Truck").transform.FindChild("Steer")){ 
					GameObject.FindWithTag("Truck").transform.FindChild("Steer").gameObject.SetActive(true);
				}

				Transform headLight=GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Light").transform;
				headLight.localPosition=new Vector3(0,7,6);
				// On trucks without a lens FindChild returns null and .gameObject throws, so the
				// empty catch lets them skip this step.
				try{
					GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Lens").gameObject.SetActive(false);
				}catch {}
			} else { 
				cam.nearClipPlane=2;
				Transform headLight=GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Light").transform;
				headLight.localPosition=new Vector3(0,7.35f,1);
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/LeftCamera").gameObject.SetActive(false);
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/ChassisMirror").gameObject.SetActive(true);
				GameObject.FindWithTag("Truck").transform.FindChild("Mirrors/InteriorMirrors").gameObject.SetActive(false);
				if(GameObject.FindWithTag("Truck").transform.FindChild("Interior")){ 
					GameObject.FindWithTag("Truck").transform.FindChild("Interior").gameObject.SetActive(false);
				}
				if(GameObject.FindWithTag("Truck").transform.FindChild("Steer")){ 
					GameObject.FindWithTag("Truck").transform.FindChild("Steer").gameObject.SetActive(false);
				}
				try{
					GameObject.FindWithTag("Truck").transform.FindChild("HeadLight/Lens").gameObject.SetActive(true);
				}catch {}
			}
		}
		
		else if(Button=="trailer"){
			GameObject truck=GameObject.FindWithTag("Truck");
			GameObject trailer=truck.transform.Find("TrailerConnect").GetComponent<TrailerConnect>().trailer;
			// A joint attached to the tow connection point means no trailer is hitched, so the
			// press hitches; otherwise it unhitches.
			if(truck.GetComponent<CharacterJoint>().connectedBody.name == "tow_ConnectionPoint"){
				// Only one job is held at a time: with none saved this trailer's job is accepted,
				// the current job's trailer is simply re-hitched, and any other trailer is refused
				// with a message.
				if(PlayerPrefs.GetString("CurrentJob",string.Empty)==string.Empty){	
					// Saved as name|JobID|To|JobValue|From|ParkSpot, using the name from before
					// the "(Current)" suffix is appended below.
					PlayerPrefs.SetString("CurrentJob",(trailer.name+"|"+trailer.GetComponent<Job>().JobID+"|"+trailer.GetComponent<Job>().To+"|"+trailer.GetComponent<Job>().JobValue+"|"+trailer.GetComponent<Job>().From+"|"+trailer.GetComponent<Job>().ParkSpot));
					PlayerPrefs.SetFloat("TrailerDamage",1);
					string message="Deliver trailer to "+trailer.GetComponent<Job>().To;
					GameObject.Find("UI/Header").transform.FindChild("JobAccept").gameObject.SetActive(false);
					Utils.ConnectTrailer(truck,trailer);
					trailer.name=trailer.name+"(Current)"; 
					trailer.GetComponent<Job>().IsCurrent=true;
					string currentMap=PlayerPrefs.GetString("CurrentMap",string.Empty);
					trailer.transform.SetParent(truck.transform.parent);
					// When the destination is the map already loaded, a ParkSpot prefab from
					// Resources is spawned at the job's named park point and the message points
					// there instead.
					if(currentMap==trailer.GetComponent<Job>().To){
						Transform parkSpot=GameObject.Find("Map"+currentMap+"/Points/ParkSpots/"+trailer.GetComponent<Job>().ParkSpot).transform;
						GameObject parkingSpot=(GameObject) Instantiate(Resources.Load("Other/ParkSpot"),parkSpot.position,parkSpot.rotation);
						parkingSpot.name = "ParkSpot";
						parkingSpot.transform.SetParent(GameObject.Find("Map"+currentMap).transform);
						message="Deliver trailer to Park Spot";
					} 
					GameObject.Find("InGame/MessageManager").GetComponent<Message>().ShowMessage(message,5);
					string mapName = PlayerPrefs.GetString("CurrentMap");
					GameObject Map = GameObject.Find("Map"+mapName);
					// Activates each route under Nav that has an entry from the current map
					// leading to the job's destination, turning its arrows 180 degrees about Y
					// unless that entry is ReverseDirection. The break exits only the innermost
					// loop.
					if(Map.transform.FindChild("Nav")){
						string from=mapName;
						foreach(Transform item in Map.transform.FindChild("Nav").transform){
							RoadNavigation rn=item.gameObject.GetComponent<RoadNavigation>();
							foreach(RoadNavigation.Nav navs in rn.Navigation){ 
								if(navs.From==from){ 
									foreach(RoadNavigation.NavTo navTo in navs.To){ 
										if(navTo.To==trailer.GetComponent<Job>().To){ 
											item.gameObject.SetActive(true);
											if(!navTo.ReverseDirection && item.FindChild("Arrows")){ 
												foreach(Transform arrow in item.FindChild("Arrows").transform){ 
													arrow.rotation=Quaternion.Euler(arrow.rotation.eulerAngles.x,arrow.rotation.eulerAngles.y+180,arrow.rotation.eulerAngles.z);
												}
											}
											break;
										}
									}
								}
							}
						}
					}
				} else if (trailer.GetComponent<Job>().IsCurrent){ 
					Utils.ConnectTrailer(truck,trailer);
				} else{
					GameObject.Find("InGame/MessageManager").GetComponent<Message>().ShowMessage("You already have a job, if you want cancel current job use pause menu",5);
				}
			} else {
				Utils.DisConnectTrailer(truck,trailer);
			}
		}

		else if(Button=="headlight"){
			Image headLights = GameObject.Find("UI/Header/HeadLight").GetComponent<Image>();
			GameObject truck=GameObject.FindWithTag("Truck");
			if(light==0){ 
				headLights.overrideSprite=headlightGreen;
				truck.transform.FindChild("HeadLight").gameObject.SetActive(true);
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().range=40;
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().spotAngle=80;
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().intensity=5;
				Transform lightTransform=truck.transform.FindChild("HeadLight/Light").transform;
				// Only the height changes; the forward offset set by the camera branch is kept.
				lightTransform.localPosition=new Vector3(0,7,lightTransform.localPosition.z);
				light++;
			} else if (light==1){ 
				headLights.overrideSprite=headlightBlue;
				truck.transform.FindChild("HeadLight").gameObject.SetActive(true);
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().range=40;
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().spotAngle=80;
				truck.transform.FindChild("HeadLight/Light").GetComponent<Light>().intensity=5;
				Transform lightTransform=truck.transform.FindChild("HeadLight/Light").transform;
				lightTransform.localPosition=new Vector3(0,12,lightTransform.localPosition.z);
				light++;
			} else{ 
				truck.transform.FindChild("HeadLight").gameObject.SetActive(false);
				headLights.overrideSprite=headlight;
				light=0;
			}
		}

		else if(Button == "continueComplete") {
			GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(true);
			GameObject.Find("UI").transform.FindChild("Controls").gameObject.SetActive(true);
			GameObject.Find("UI/Park/Completed").gameObject.SetActive(false);
		}

		else if(Button=="closeNav"){ 
			GameObject navigation=GameObject.Find("UI").transform.FindChild("Controls/Navigation").gameObject;
			GameObject NavCAM=GameObject.Find("InGame").transform.FindChild("NavCam").gameObject;
			// Slides the panel between anchored x -63.8 (hidden) and 74.8 (shown), swaps the arrow
			// sprite, and turns the map camera off while hidden.
			if(!navClosed){ 
				navigation.GetComponent<RectTransform>().anchoredPosition=new Vector3(-63.8f, -118.9f, 0); 
				navigation.transform.FindChild("border/closeNav/Button").GetComponent<Image>().overrideSprite=navArrowRight;
				NavCAM.SetActive(false);
				navClosed=true;
			} else {
				navigation.GetComponent<RectTransform>().anchoredPosition=new Vector3(74.8f, -118.9f, 0);
				navigation.transform.FindChild("border/closeNav/Button").GetComponent<Image>().overrideSprite=navArrowLeft;
				NavCAM.SetActive(true);
				navClosed=false;
			}
			// The new state is pushed to InitGame on the object named MainCamera and saved as
			// "True" or "False" via bool.ToString.
			GameObject.Find("MainCamera").GetComponent<InitGame>().isNavClosed=navClosed;
			PlayerPrefs.SetString("navClosed",navClosed.ToString());
		}

		else if(Button=="changeNavZoom"){ 
			// Cycles 400 → 200 → 300 → 400, starting from 400 when unset, so the first press gives
			// 200; any other stored value is applied unchanged.
			int nvZoom=PlayerPrefs.GetInt("NavZoom",400);
			if(nvZoom==400){ 
				nvZoom=200;
			} else if(nvZoom==200) { 
				nvZoom=300;
			} else if(nvZoom==300) { 
				nvZoom=400;
			}
			GameObject.Find("InGame").transform.FindChild("NavCam").GetComponent<Camera>().orthographicSize=nvZoom;
			PlayerPrefs.SetInt("NavZoom",nvZoom);
		}
	
		else if(Button=="AdContinue"){
			// Closes the ad-continue panel and sets time scale back to 1 to resume play.
			GameObject.Find("UI").transform.FindChild("AdContinue").gameObject.SetActive(false);
			Time.timeScale=1;
		}
	}
}
