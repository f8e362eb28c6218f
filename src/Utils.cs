/*
 * Static helpers that load a map and place the truck, attach and detach trailers, tint the truck,
 * show ads and show the rescue popup. LoadMap drives the main path: it instantiates the map, picks
 * a start point through FindStartPoint, spawns or moves the truck, and calls LoadTrailer for the
 * active job, which in turn calls ConnectTrailer. It then places the park spot, route arrows and
 * job trailers. State passes between these methods through PlayerPrefs: CurrentJob is a
 * '|'-separated record read by index (0 trailer, 1 id, 2 destination, 3 value, 4 origin, 5 park
 * spot). ConnectTrailer clears LastTrailerPosition and DisConnectTrailer fills it along with
 * TrailerMap, and LoadTrailer uses them to choose between spawning the trailer hitched or parked.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Utils : MonoBehaviour {

	/// <summary>
	/// Reads "&lt;Truck&gt;Color" as "r:g:b" floats and applies them to the _Color of the material
	/// at Resources TirMaterial/&lt;Truck&gt;. If the material can't be loaded or the string
	/// doesn't split into three numbers, the empty catch swallows the error and the material keeps
	/// its colour.
	/// </summary>
	public static void ChangeTruckColor(string Truck){
		try{
			string[] colors = PlayerPrefs.GetString(Truck + "Color","0.9117647:0:0").Split(':');
			float r = System.Single.Parse(colors[0]);
			float g = System.Single.Parse(colors[1]);
			float b = System.Single.Parse(colors[2]);
			Material tMat = Resources.Load("TirMaterial/" + Truck, typeof(Material)) as Material;
			tMat.SetColor("_Color", new Color(r, g, b));
		}catch{}
	}
	public static void ShowAd(){
		// GameObject.Find returns null when no active object named IndAds exists, and the chained
		// GetComponent call then throws.
		GameObject.Find("IndAds").GetComponent<AdsInt>().ShowInterstitial();
	}
	/// <summary>
	/// Any reason other than "gas" is treated as full damage. The gas and damage texts and buttons
	/// are swapped so only one rescue button shows. The method then mutes audio, hides the
	/// dashboard and controls, and pauses the game. It only pauses and undoes none of these changes
	/// itself.
	/// </summary>
	public static void ResqueFor(string reason){
		// The popup is reached through its parent with Transform.FindChild because GameObject.Find
		// can't return an inactive object, and the popup is switched on just below.
		Transform BrokenAndGasFinished = GameObject.Find("UI").transform.FindChild("DamagedAndGasFinished");
		BrokenAndGasFinished.gameObject.SetActive(true);
		if(reason=="gas"){
			BrokenAndGasFinished.FindChild("Window/Title/Text").GetComponent<Text>().text = "Out of Gas";
			BrokenAndGasFinished.FindChild("Window/Content/Text").GetComponent<Text>().text = "You run out of gas, call rescue to continue \n It will cost $2500 for rescue and gas fee\nBuy gas before it runs out to avoid rescue fee";
			BrokenAndGasFinished.FindChild("Window/RescueGas").gameObject.SetActive(true);
			BrokenAndGasFinished.FindChild("Window/RescueDamage").gameObject.SetActive(false);	
		}else{
			BrokenAndGasFinished.FindChild("Window/Title/Text").GetComponent<Text>().text = "Damaged";
			BrokenAndGasFinished.FindChild("Window/Content/Text").GetComponent<Text>().text = "You truck is fully damaged, call rescue to continue \n It will cost $3000 for rescue and repair fee\nRepair truck before it's fully damaged to avoid rescue fee";
			BrokenAndGasFinished.FindChild("Window/RescueGas").gameObject.SetActive(false);
			BrokenAndGasFinished.FindChild("Window/RescueDamage").gameObject.SetActive(true);	
		}
		// FindObjectsOfType returns components on active objects, so every AudioSource that is
		// playing in the scene gets muted.
		AudioSource[] allAudio = FindObjectsOfType<AudioSource>();
		foreach(AudioSource audio in allAudio){
			audio.mute = true;
		}
		GameObject.FindWithTag("Truck").transform.FindChild("DashBoard").gameObject.SetActive(false);
		GameObject.Find("UI/Controls").gameObject.SetActive(false);

		// A timeScale of 0 stops physics and scaled time until something sets it back above zero.
		Time.timeScale = 0;

	}

	/// <summary>
	/// Hitches the trailer to the truck's CharacterJoint and switches the trailer's visuals,
	/// damage, camera and header UI into towing mode. It ends by clearing LastTrailerPosition, so
	/// on the next map load LoadTrailer spawns the trailer already hitched instead of at a saved
	/// spot.
	/// </summary>
	public static void ConnectTrailer(GameObject truck, GameObject trailer){
		truck.GetComponent<CharacterJoint>().connectedBody = trailer.GetComponent<Rigidbody>();
		truck.GetComponent<CharacterJoint>().anchor = truck.transform.Find("tow_ConnectionPoint").transform.localPosition;
		// With auto-configure left on, Unity would recompute connectedAnchor from the joint's
		// anchor. Turning it off first keeps the trailer's own Anchor offset that is assigned
		// next.
		truck.GetComponent<CharacterJoint>().autoConfigureConnectedAnchor = false;
		truck.GetComponent<CharacterJoint>().connectedAnchor = trailer.transform.FindChild("Anchor").transform.localPosition;
		// Job trailers are spawned kinematic by LoadMap so they stay parked. They must become
		// dynamic here, or the joint could not drag them.
		trailer.GetComponent<Rigidbody>().isKinematic = false;
		// Each child of Body and Wheels must carry a MeshRenderer or a Wheel respectively, or
		// GetComponent returns null and the call throws.
		foreach(Transform child in trailer.transform.FindChild("Body").transform){
			child.gameObject.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			child.gameObject.GetComponent<MeshRenderer>().receiveShadows = true;
		}
		foreach(Transform child in trailer.transform.FindChild("Wheels").transform){
			child.gameObject.GetComponent<Wheel>().enabled = true;
		}

		// Camera and header UI are updated only in the scene named "Level"; in other scenes the
		// trailer is hitched without them.
		if(Application.loadedLevelName == "Level"){
			CarCamerasController m_CameraController = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCamerasController>();
			if(m_CameraController.i==0){
				CarCameras cameras = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCameras>();
				cameras.distance = trailer.GetComponent<TrailerInfo>().CamDistance;
				cameras.orjDistance = trailer.GetComponent<TrailerInfo>().CamDistance;
				cameras.height = trailer.GetComponent<TrailerInfo>().CamHeight;
				cameras.pitchAngle = trailer.GetComponent<TrailerInfo>().CamPitchAngle;
				cameras.isTrailerAttached = true;
			}
		}

		trailer.transform.FindChild("Light").gameObject.SetActive(true);
		// A TruckDamage marked as a trailer is added on each connect, and DisConnectTrailer
		// destroys it again.
		trailer.AddComponent<TruckDamage>().isTrailer = true;
		trailer.transform.FindChild("Canvas").gameObject.SetActive(false);
		// Hides the destination and price label on every object tagged Trailer, not just on the
		// one being hitched.
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Trailer")){
			obj.transform.FindChild("Canvas").gameObject.SetActive(false);
		}
		trailer.transform.FindChild("support").gameObject.SetActive(false);
		trailer.transform.FindChild("TrailerConnect").gameObject.SetActive(false);

		if(Application.loadedLevelName == "Level"){
			// The button becomes interactable with the trailerRed sprite; DisConnectTrailer sets
			// it back to non-interactable with trailerGrey.
			GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Button>().interactable = true;
			GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Image>().overrideSprite = GameObject.Find("Functions/Buttons").GetComponent<Buttons>().trailerRed;

			RectTransform Health = GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<RectTransform>();
			// Halves the truck health bar from 80.93 to 40.45 wide and moves it from x 13.6 to
			// -6.8, making room for TrailerHealth beside it. DisConnectTrailer restores both
			// values.
			Health.sizeDelta = new Vector2(40.45f, 25);
			Health.anchoredPosition = new Vector3(-6.8f, -11.3f, 0);	
			GameObject.Find("UI/Header/GasAndDamage").transform.FindChild("TrailerHealth").gameObject.SetActive(true);	
		}

		PlayerPrefs.SetString("LastTrailerPosition",string.Empty);
	}

	/// <summary>
	/// Reverses ConnectTrailer and saves where the trailer was left. Unlike ConnectTrailer, it has
	/// no scene check, so the header button, camera and health bar objects must exist in the
	/// current scene.
	/// </summary>
	public static void DisConnectTrailer(GameObject truck, GameObject trailer){
		GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Button>().interactable = false;
		foreach(Transform child in trailer.transform.FindChild("Body").transform){
			child.gameObject.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			child.gameObject.GetComponent<MeshRenderer>().receiveShadows = false;
		}
		foreach(Transform child in trailer.transform.FindChild("Wheels").transform){
		}
		truck.transform.FindChild("tow_ConnectionPoint").gameObject.SetActive(true);
		// The joint is pointed back at the truck's own tow_ConnectionPoint body, so it always has
		// a connected body. LoadMap checks whether that body's name is "tow_ConnectionPoint" to
		// tell that no trailer is hitched.
		truck.GetComponent<CharacterJoint>().connectedBody = truck.transform.FindChild("tow_ConnectionPoint").GetComponent<Rigidbody>();
		truck.GetComponent<CharacterJoint>().anchor = new Vector3(0,0,0);
		// A zero anchor with auto-configure on lets Unity work out the connected anchor against
		// the tow point itself.
		truck.GetComponent<CharacterJoint>().autoConfigureConnectedAnchor = true;
		truck.transform.FindChild("tow_ConnectionPoint").gameObject.SetActive(false);
		trailer.transform.FindChild("support").gameObject.SetActive(true);
		trailer.transform.FindChild("TrailerConnect").gameObject.SetActive(true);
		trailer.transform.FindChild("Light").gameObject.SetActive(false);

		CarCamerasController m_CameraController = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCamerasController>();
		if(m_CameraController.i==0){
			CarCameras cameras = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CarCameras>();
			// Camera values are reset to fixed numbers (11 distance, 6 height, -3.5 pitch), not
			// read from any TrailerInfo.
			cameras.distance = 11;
			cameras.orjDistance = 11;
			cameras.height = 6;
			cameras.pitchAngle = -3.5f;
			cameras.isTrailerAttached = false;
		}

		// Removes the TruckDamage that ConnectTrailer added.
		Destroy(trailer.GetComponent<TruckDamage>());

		GameObject.Find("UI/Header/ConnectTrailer").GetComponent<Image>().overrideSprite = GameObject.Find("Functions/Buttons").GetComponent<Buttons>().trailerGrey;

		RectTransform Health = GameObject.Find("UI/Header/GasAndDamage/Health").GetComponent<RectTransform>();
		Health.sizeDelta = new Vector2(80.93f, 25);
		Health.anchoredPosition = new Vector3(13.6f, -11.3f, 0);
		GameObject.Find("UI/Header/GasAndDamage").transform.FindChild("TrailerHealth").gameObject.SetActive(false);
	
		// TrailerMap is compared with CurrentMap by LoadTrailer to decide whether the parked
		// trailer is on the map being loaded.
		PlayerPrefs.SetString("TrailerMap",PlayerPrefs.GetString("CurrentMap"));
		// Saved as "x:y:z:rx:ry:rz", for example "12.5:0.3:-40:0:90:0". LoadTrailer reads fields 0
		// to 2 as the position and fields 3 to 5 as Euler angles.
		PlayerPrefs.SetString("LastTrailerPosition",trailer.transform.position.x + ":" + trailer.transform.position.y + ":" + trailer.transform.position.z + ":" + trailer.transform.rotation.eulerAngles.x + ":" + trailer.transform.rotation.eulerAngles.y + ":" + trailer.transform.rotation.eulerAngles.z);

	}


	/// <summary>
	/// A non-null from means travelling from the map named "Map"+from: that map is destroyed, the
	/// loading panel shows, and an ad may play. A non-null setNewPos leaves an existing truck where
	/// it is. Game time is paused for the whole load and set back to 1 near the end.
	/// </summary>
	public static void LoadMap(string mapName, string from = null, bool? setNewPos = null){
		string message = null;
		Time.timeScale = 0;
		GameObject Truck = GameObject.FindWithTag("Truck");
		if(from != null){
			GameObject.Find("UI").transform.FindChild("LoadingMap").gameObject.SetActive(true);
			Destroy(GameObject.Find("Map" + from));
			// Ads are on unless the "ads" pref has been set to something other than 1.
			if(PlayerPrefs.GetInt("ads",1) == 1){
				Utils.ShowAd();
			}
		}

		// CurrentMap is written before LoadTrailer runs, because LoadTrailer compares TrailerMap
		// against it.
		PlayerPrefs.SetString("CurrentMap", mapName);
		GameObject Map;
		try{
			Map = (GameObject)Instantiate(Resources.Load("Maps/" + mapName));
			Map.name = "Map" + mapName;
		}catch{
			mapName = "Paris";
			Map = (GameObject)Instantiate(Resources.Load("Maps/" + mapName));
			Map.name = "Map" + mapName;
			PlayerPrefs.SetString("CurrentMap", mapName);
		}

		if(Map.transform.Find("MapInfo").GetComponent<MapInfo>().IsCity){
			GameObject staticMap = (GameObject)Instantiate(Resources.Load("Maps/StaticMap"));
			staticMap.name = "StaticMap";
			// Parented to the map, so StaticMap is destroyed together with it on the next map
			// change.
			staticMap.transform.parent = Map.transform;
			staticMap.transform.position = Map.transform.position;
		}

		GameObject StartPoints = Map.transform.FindChild("Points/StartPoints").gameObject;
		Vector3 StartPosition = new Vector3();
		Quaternion StartRotation = new Quaternion();
		StartPoint point = null;
		bool isMatch = false;
		if(PlayerPrefs.GetString("CurrentJob",string.Empty) != string.Empty){
			List<string> notin = new List<string>();
			// For example "Tanker|7|Berlin|12000|Paris|3" gives To = "Berlin".
			string[] currentJob = PlayerPrefs.GetString("CurrentJob",string.Empty).Split('|');
			string To = currentJob[2];
			// Start points are tried nearest first, excluding rejected names, until one serves the
			// destination. If none does, FindStartPoint returns null and start point "1" is used.
			while(point == null){
				GameObject startPoint = Utils.FindStartPoint(StartPoints, notin);
				if(startPoint != null){
					StartPoint startPointScript = startPoint.gameObject.GetComponent<StartPoint>();
					// Only these five destinations have flags. Any other To value never matches,
					// so every start point is rejected and the loop ends with point still null.
					if(To == "Paris" && startPointScript.ToParis || To == "Berlin" && startPointScript.ToBerlin || To == "Vienna" && startPointScript.ToVienna || To == "Rome" && startPointScript.ToRome || To == "Madrid" && startPointScript.ToMadrid){
						StartPosition = startPoint.transform.position;
						StartRotation = startPoint.transform.rotation;
						isMatch = true;
						point = startPointScript;
						break;
					}else{
						notin.Add(startPoint.name);
					}
				}else{
					break;
				}
			}
		}else{
			// Without a job, the nearest start point is taken with no destination filter.
			GameObject startPoint = Utils.FindStartPoint(StartPoints, new List<string>());
			if(startPoint != null){
				StartPosition = startPoint.transform.position;
				StartRotation = startPoint.transform.rotation;
				isMatch = true;
				point = startPoint.gameObject.GetComponent<StartPoint>();
			}
		}

		if(!isMatch){
			Transform s = StartPoints.transform.FindChild("1");
			StartPosition = s.position;
			StartRotation = s.rotation;
		}

		// This is the first load with no truck in the scene: the truck prefab is spawned from the
		// "Truck" pref (default "Iveco") with its tow point disabled, and the job trailer is added
		// if a job is active.
		if(Truck == null){
			string currentTruck = PlayerPrefs.GetString("Truck","Iveco");
			Truck = (GameObject)Instantiate(Resources.Load("Truck/" + currentTruck), StartPosition, StartRotation);
			Truck.name = currentTruck;
			Truck.transform.FindChild("tow_ConnectionPoint").gameObject.SetActive(false);
			if(PlayerPrefs.GetString("CurrentJob", string.Empty) != string.Empty){
				message = LoadTrailer(Truck, StartPosition);
			}
		}else{
			if(setNewPos == null){
				// A trailer is hitched when the joint's body is not the truck's own tow point. The
				// trailer is moved to the start spot first, then the truck is placed at the
				// trailer's Anchor, so the pair arrives still hitched.
				if(Truck.GetComponent<CharacterJoint>().connectedBody.name != "tow_ConnectionPoint"){
					GameObject trailer = Truck.transform.FindChild("TrailerConnect").GetComponent<TrailerConnect>().trailer;
					trailer.transform.position = StartPosition;
					Transform Anchor = trailer.transform.FindChild("Anchor");
					Truck.transform.position = new Vector3(Anchor.transform.position.x, Anchor.transform.position.y, Anchor.transform.position.z);
				}else{
					Truck.transform.position = StartPosition;
					if(PlayerPrefs.GetString("CurrentJob",string.Empty) != string.Empty){
						message = LoadTrailer(Truck, StartPosition);
					}
				}
			}
		}
			
		// Message precedence: any message from LoadTrailer is kept, then the park-spot hint on the
		// destination map, then "Deliver trailer to <To>".
		if(PlayerPrefs.GetString("CurrentJob",string.Empty) != string.Empty){
			string[] currentJob = PlayerPrefs.GetString("CurrentJob",string.Empty).Split('|');
			string To = currentJob[2];
			if(mapName == To){
				// currentJob[5] names a child under Points/ParkSpots. The spawned ParkSpot is
				// parented to the map, so it is destroyed with the map.
				Transform parkSpot = Map.transform.FindChild("Points/ParkSpots/" + currentJob[5]).transform;
				GameObject ps = (GameObject)Instantiate(Resources.Load("Other/ParkSpot"), parkSpot.position,parkSpot.rotation);
				ps.name = "ParkSpot";
				ps.transform.SetParent(Map.transform);
				if(message == null){
					message = "Deliver trailer to Parking Spot";
				}
			}
			if(message == null){
				message = "Deliver trailer to " + currentJob[2];
			}

			if(Map.transform.FindChild("Nav")){
				// The route origin is the map just left when travelling, otherwise the From of the
				// chosen start point.
				string From = from == null ? point.From : from;
				// Enumerating a Transform also yields inactive children, which is how hidden route
				// objects are found and switched on.
				foreach(Transform child in Map.transform.FindChild("Nav").transform){
					RoadNavigation Nav = child.gameObject.GetComponent<RoadNavigation>();
					foreach(RoadNavigation.Nav _Nav in Nav.Navigation){
						if(_Nav.From == From){
							foreach(RoadNavigation.NavTo _To in _Nav.To){
								if(_To.To == To){
									child.gameObject.SetActive(true);
									// Arrows are turned 180 degrees about y when ReverseDirection
									// is false; for example, an arrow at y 90 ends at 270.
									if(!_To.ReverseDirection){
										if(child.FindChild("Arrows")){
											foreach(Transform arrow in child.FindChild("Arrows").transform){
												arrow.rotation = Quaternion.Euler(arrow.rotation.eulerAngles.x, arrow.rotation.eulerAngles.y + 180, arrow.rotation.eulerAngles.z);
											}
										}
									}
									// This break leaves only the NavTo loop, so later Nav entries
									// in the same route object are still checked.
									break;
								}
							}
						}
					}
				}
			}
		}

		if(Map.transform.FindChild("Points/Jobs")){
			GameObject Jobs = Map.transform.FindChild("Points/Jobs").gameObject;
			// Each job marker spawns the trailer prefab named after its Trailer enum value, for
			// example Trailer/Tanker. The trailer is kinematic so it stays parked until
			// ConnectTrailer, and it gets a copy of the job with IsCurrent left false.
			foreach(Transform child in Jobs.transform){
				Job currJob = child.GetComponent<Job>();
				GameObject JobTrailer = (GameObject)Instantiate(Resources.Load("Trailer/" + currJob.Trailer), child.position, child.rotation);
				JobTrailer.name = currJob.Trailer.ToString();
				JobTrailer.transform.SetParent(Map.transform);
				JobTrailer.GetComponent<Rigidbody>().isKinematic = true;
				Job newJob = JobTrailer.AddComponent<Job>();
				newJob.JobID = currJob.JobID;
				newJob.JobValue = currJob.JobValue;
				newJob.ParkSpot = currJob.ParkSpot;
				newJob.From = currJob.From;
				newJob.To = currJob.To;
				// N0 adds group separators with no decimals; under an English culture, 12500 shows
				// as "$ 12,500".
				JobTrailer.transform.FindChild("Canvas/Panel/Text").GetComponent<Text>().text = "Destination : " + currJob.To + "\nJob Value : $ " + currJob.JobValue.ToString("N0");
				JobTrailer.transform.FindChild("Canvas").gameObject.SetActive(true);
			}
		}


		// Frees assets that are no longer referenced, such as those of the map destroyed above.
		Resources.UnloadUnusedAssets();
		Time.timeScale = 1;
			
		if(message != null){
			GameObject.Find("InGame/MessageManager").GetComponent<Message>().ShowMessage(message, 4);
		}
		GameObject.Find("UI").transform.FindChild("LoadingMap").gameObject.SetActive(false);
		Truck.transform.FindChild("DashBoard").gameObject.SetActive(true);
		// A first visit to a map counts once, through the per-map "Traveler<map>" flag. Because
		// the check is <= 5, counts 0 to 5 still pass, so at most six visits increment the
		// achievement.
		if(PlayerPrefs.GetFloat("IsPlayConnected",0) == 1){
			if(PlayerPrefs.GetInt("Traveler",0) <= 5){
				if(PlayerPrefs.GetInt("Traveler" + mapName,0) == 0){
					PlayerPrefs.SetInt("Traveler" + mapName,1);
					PlayerPrefs.SetInt("Traveler" ,PlayerPrefs.GetInt("Traveler",0) + 1);
					GooglePlayManager.instance.IncrementAchievementById("YOUR_TRAVELER_ACHIEVEMENT_ID", 1);
				}
			}
		}


	}

	/// <summary>
	/// With a saved "x:y:z" LastPosition, returns the nearest child not named in notin (y raised by
	/// 1; ties go to the later child). Without one, child "1" is returned, or when it is in notin the
	/// first child that is not. Null when every child is in notin.
	/// </summary>
	public static GameObject FindStartPoint(GameObject startPoints, List<string> notin){
		string lastPos = PlayerPrefs.GetString("LastPosition","");
		if(lastPos != string.Empty){
			string[] Pos = lastPos.Split(':');
			// The saved y is raised by 1 before distances are measured.
			Vector3 LastPosition = new Vector3(float.Parse(Pos[0]), float.Parse(Pos[1]) + 1, float.Parse(Pos[2]));
			float? closest = null;
			Vector3? newTransform = null;
			GameObject newObj = null;
			foreach(Transform trans in startPoints.transform){
				bool Cont = true;
				foreach(string obj in notin){
					if(obj == trans.name){
						Cont = false;
						break;
					}
				}
				if(Cont){
					float dist = Vector3.Distance(trans.position, LastPosition);
					if(closest == null){
						closest = dist;
					}
					// On the first unexcluded child, closest has just been set to dist, so this
					// test accepts it and newObj is set whenever any child qualifies.
					if((closest != null) && (dist <= closest)){
						closest = dist;
						newTransform = trans.position;
						newObj = trans.gameObject;	
					}
				}
			}
			// newTransform stays null only when every child was named in notin.
			if(newTransform != null)
			{
				return newObj;
			}else{
				return null;
			}
		}else if(!notin.Contains("1")){
			return startPoints.transform.FindChild("1").gameObject;
		}else{
			foreach(Transform trans in startPoints.transform){
				if(!notin.Contains(trans.name)){
					return trans.gameObject;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Spawns the active job's trailer and returns a status message, or null. With no saved trailer
	/// position, the trailer is spawned and hitched at pos. With a position saved on the current
	/// map, it is parked there unhitched. If the position was saved on another map, no trailer is
	/// spawned. LoadMap calls this before it spawns job trailers, so the canvas-hiding loop at the
	/// end reaches only trailers that already exist.
	/// </summary>
	private static string LoadTrailer(GameObject truck, Vector3 pos){
		string message = null;
		string TrailerPos = PlayerPrefs.GetString("LastTrailerPosition",string.Empty);
		if(TrailerPos == string.Empty){
			string[] currentJob = PlayerPrefs.GetString("CurrentJob",string.Empty).Split('|');
			string trailer = currentJob[0];
			GameObject Trailer = (GameObject)Instantiate(Resources.Load("Trailer/" + trailer),pos, truck.transform.rotation);
			Trailer.name = trailer + "(Current)";
			Transform TCanvas = Trailer.transform.FindChild("Canvas");
			// The truck is moved to the x and z of the new trailer's Canvas child, keeping pos.y,
			// before the joint is set up.
			truck.transform.position = new Vector3(TCanvas.transform.position.x, pos.y, TCanvas.transform.position.z);
			ConnectTrailer(truck,Trailer);
			// LoadMap later reads this field to move the hitched trailer to a new start spot.
			truck.transform.FindChild("TrailerConnect").GetComponent<TrailerConnect>().trailer = Trailer;
			Job jobScript = Trailer.AddComponent<Job>();
			jobScript.JobID = int.Parse(currentJob[1]);
			jobScript.To = currentJob[2];
			jobScript.JobValue = int.Parse(currentJob[3]);
			jobScript.From = currentJob[4];
			jobScript.ParkSpot = currentJob[5];
			jobScript.IsCurrent = true;
			foreach(Transform child in Trailer.transform.Find("Wheels").transform){
				child.GetComponent<Wheel>().setFalse = false;
			}
			// The trailer health slider takes the saved "TrailerDamage" value, or 1 if none is
			// saved.
			GameObject.Find("UI/Header/GasAndDamage/TrailerHealth").GetComponent<Slider>().value = PlayerPrefs.GetFloat("TrailerDamage",1);
		}else{
			if(PlayerPrefs.GetString("TrailerMap") == PlayerPrefs.GetString("CurrentMap")){
				string[] currentJob = PlayerPrefs.GetString("CurrentJob",string.Empty).Split('|');
				string trailer = currentJob[0];
				string[] Pos = TrailerPos.Split(':');
				Vector3 pPos = new Vector3(float.Parse(Pos[0]), float.Parse(Pos[1]), float.Parse(Pos[2]));
				// Steps the spawn point 3 units along z until a 10-unit sphere is clear of all but the
				// Road layer under it, at most 14 steps, e.g. index 3 gives z+9; after that it spawns
				// at the last spot even if blocked.
				int hitColliders = Physics.OverlapSphere(pPos, 10, ~(1 << LayerMask.NameToLayer("Road"))).Length;
				int index = 1;
				while(hitColliders != 0){
					pPos = new Vector3(float.Parse(Pos[0]), float.Parse(Pos[1]), float.Parse(Pos[2]) + (index*3));
					hitColliders = Physics.OverlapSphere(pPos, 10, ~(1 << LayerMask.NameToLayer("Road"))).Length;
					index++;
					// The cap stops the search at index 14, so the furthest spot tried is z + 42.
					if(index >= 15){
						hitColliders = 0;
					}
				}
				// Rotation comes from saved fields 3 to 5, while the nudge above moves only along
				// world z whatever the rotation.
				GameObject Trailer = (GameObject)Instantiate(Resources.Load("Trailer/" + trailer), pPos ,Quaternion.Euler(new Vector3(float.Parse(Pos[3]),float.Parse(Pos[4]),float.Parse(Pos[5]))));			   
				Trailer.name = trailer + "(Current)";
				Job jobScript = Trailer.AddComponent<Job>();
				jobScript.JobID = int.Parse(currentJob[1]);
				jobScript.To = currentJob[2];
				jobScript.JobValue = int.Parse(currentJob[3]);
				jobScript.From = currentJob[4];
				jobScript.ParkSpot = currentJob[5];
				jobScript.IsCurrent = true;
				foreach(Transform child in Trailer.transform.Find("Wheels").transform){
					child.GetComponent<Wheel>().setFalse = false;
				}
				// The parked trailer's label is hidden because it already belongs to the active
				// job, not to an offer.
				Trailer.transform.FindChild("Canvas").gameObject.SetActive(false);
				message = "Connect trailer and deliver to Park Spot";
			}else{
				message = "You have left the trailer at " + PlayerPrefs.GetString("TrailerMap",string.Empty); 
				string[] currentJob = PlayerPrefs.GetString("CurrentJob",string.Empty).Split('|');
				// Any existing "(Current)" trailer object is destroyed, so the truck arrives on
				// this map without one.
				if(GameObject.Find(currentJob[0] + "(Current)")){
					Destroy(GameObject.Find(currentJob[0] + "(Current)"));
				}
			}
		}

		foreach(GameObject trailer in GameObject.FindGameObjectsWithTag("Trailer")){
			trailer.transform.FindChild("Canvas").gameObject.SetActive(false);
		}
		return message;
	}	
}
