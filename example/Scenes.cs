// Placeholder scenes and prefabs: the blank objects, tags, layers, components and inspector values
// that the game's scripts look up, in place of the engine's scene and prefab files. Art is blank.
using System;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The five city names. The pause map makes one path and two pins for each.
	/// </summary>
	public static readonly string[] Cities = { "Paris", "Madrid", "Berlin", "Vienna", "Rome" };
	static readonly string[] Trailers = { "Tanker", "Container", "Timber", "Tipper" };

	/// <summary>The showroom's trucks: starting money buys the Iveco, not the Renault.</summary>
	static InitSelect.Truck[] Showroom()
	{
		// Builds new Truck objects on every call. Register reads only their names, and TruckSelect
		// hands another set to InitSelect.
		return new[]
		{
			new InitSelect.Truck { Name = "Iveco", Price = 30000, Gears = 12, Hp = 420 },
			new InitSelect.Truck { Name = "Renault", Price = 60000, Gears = 12, Hp = 460 },
			new InitSelect.Truck { Name = "Volvo", Price = 90000, Gears = 14, Hp = 540 },
		};
	}

	public static void Register()
	{
		Host.Scenes["Welcome"] = Welcome;
		Host.Scenes["TruckSelect"] = TruckSelect;
		Host.Scenes["Level"] = Level;
		// Paris and Berlin look this layer up by name when they put their ground on it.
		Host.Layers["Road"] = 8;
		foreach (InitSelect.Truck truck in Showroom())
		{
			// The name is read once here, so each factory below builds the truck of its own
			// iteration.
			string name = truck.Name;
			Host.Assets["Truck/" + name] = () => Truck(name);
			// Each showroom truck gets two assets: its prefab and a blank material carrying the
			// truck's name.
			Host.Assets["TirMaterial/" + name] = () => new Material { name = name };
		}
		foreach (string name in Trailers)
			Host.Assets["Trailer/" + name] = () => Trailer(name);
		Host.Assets["Maps/Paris"] = Paris;
		Host.Assets["Maps/Berlin"] = Berlin;
		Host.Assets["Maps/StaticMap"] = () => new GameObject("StaticMap");
		Host.Assets["Other/ParkSpot"] = ParkSpot;
		// A null path puts the TSMainManager on the root object itself.
		Host.Assets["iTS"] = () => Add<TSMainManager>(new GameObject("iTS"), null).gameObject;
	}

	// The object at path below root, made where missing; a null path is root itself.
	static GameObject At(GameObject root, string path)
	{
		Transform t = root.transform;
		// Walks the path one name at a time, reusing the first child with that name and creating
		// any that are missing. Repeated calls therefore return the same object: "Profile/Name"
		// and "Profile/Mask/Avatar" share one "Profile".
		foreach (string part in path == null ? new string[0] : path.Split('/'))
		{
			Transform next = t.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.SetParent(t);
				// New objects sit at their parent's origin with no rotation, so the later Place
				// calls give positions relative to the parent.
				next.localPosition = Vector3.zero;
				next.localRotation = Quaternion.identity;
			}
			t = next;
		}
		return t.gameObject;
	}

	static T Add<T>(GameObject root, string path) where T : Component, new()
	{
		// A second Add on the same path adds another component to the same object. The
		// trailer-connect button, for example, gets both a Button and an Image.
		return At(root, path).AddComponent<T>();
	}

	static GameObject Off(GameObject go)
	{
		// Deactivates only this object. Returning it lets calls chain, as in Label(Off(At(ui,
		// "Message")), "Text").
		go.SetActive(false);
		return go;
	}

	static GameObject Place(GameObject go, float x, float y, float z)
	{
		// The position is local. For a root object it is also the world position.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text Label(GameObject root, string path)
	{
		return Add<Text>(root, path);
	}

	static Collider Box(GameObject go, float x, float y, float z, bool trigger)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static Sprite Art(string name)
	{
		// A blank sprite with only a name, so Describe can print "sprite NAME" once a script puts
		// it on an Image.
		return new Sprite { name = name };
	}

	static GameObject Camera(string name)
	{
		// Tagged so that lookups by the MainCamera tag find the scene's camera.
		GameObject cam = new GameObject(name) { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Welcome()
	{
		// The Init component sits on the camera, placed at (-20, 3, 20).
		Place(Camera("MainCamera"), -20, 3, 20).AddComponent<Init>();
		GameObject ui = At(new GameObject("WelcomeScreen"), "UI");
		ui.AddComponent<WelcomeButtons>().button = "play";
		GameObject play = Add<RectTransform>(ui, "Play").gameObject;
		play.AddComponent<Play>();
		At(play, "SignIn");
		Label(play, "Profile/Name");
		Add<RawImage>(play, "Profile/Mask/Avatar");
		At(ui, "Welcome/bg/Title");
		At(ui, "Welcome/bg/Truck");
		Add<WelcomeButtons>(ui, "Welcome/Leaderboard").button = "leaderboard";
		Add<Quit>(ui, "Welcome/Exit");
		Settings(ui);
		// The loading panel starts off with a slider named "Bar". TruckSelect's loading panel
		// names its slider "Slider" instead.
		Add<Slider>(Off(At(ui, "Loading")), "Bar");
		new GameObject("shadow");
		GameObject road = new GameObject("road");
		road.transform.rotation = Quaternion.Euler(270, 0, 0);
		road.transform.position = new Vector3(40, 0, 0);
		MoveRoad move = road.AddComponent<MoveRoad>();
		move.speed = 60;
		// The road mover is set up with speed 60 but starts disabled, so the road stays still
		// until something enables it.
		move.enabled = false;
		new GameObject("AdsBan").AddComponent<AdsBan>();
	}

	static void Settings(GameObject ui)
	{
		// Built for both Welcome and Level. The panel, and its ShadowSure child, start inactive.
		GameObject settings = Off(At(ui, "Settings"));
		settings.AddComponent<ChangeSettings>();
		// One toggle for each quality level QualitySettings reports. The options of each setting
		// are siblings under its "Selects" object.
		foreach (string quality in QualitySettings.names)
			Add<Toggle>(settings, "Graphics/Quality/Selects/" + quality);
		foreach (string toggle in new[] { "Graphics/Shadows/Selects/Yes", "Graphics/Shadows/Selects/No", "Controls/Gearbox/Selects/Automatic", "Controls/Gearbox/Selects/Manual",
			"Controls/Steering/Selects/Wheel", "Controls/Steering/Selects/Tilt", "Controls/Steering/Selects/Buttons", "Controls/RevLimiter/Selects/Yes", "Controls/RevLimiter/Selects/No" })
			Add<Toggle>(settings, toggle);
		Add<Slider>(settings, "Sound/Slider");
		Off(At(settings, "ShadowSure"));
	}

	static void TruckSelect()
	{
		GameObject trucks = new GameObject("Trucks");
		trucks.AddComponent<InitSelect>().Trucks = Showroom();
		// The camera at z -14 orbits the Trucks root at distance 14, matching its own offset from
		// the root.
		MouseOrbit orbit = Place(Camera("MainCamera"), 0, 3, -14).AddComponent<MouseOrbit>();
		orbit.target = trucks.transform;
		orbit.distance = 14;
		At(new GameObject("Ground"), "shadow");
		GameObject ui = new GameObject("UI");
		foreach (string side in new[] { "Left", "Right" })
		{
			Add<Button>(ui, side);
			Add<RawImage>(ui, side + "/Image");
		}
		Add<Button>(ui, "Footer/Select");
		Add<RectTransform>(ui, "Header");
		Label(ui, "Header/Balance");
		Add<UnityAdsC>(ui, "Header/WatchAd");
		GameObject buy = Off(Add<RectTransform>(ui, "Buy").gameObject);
		Label(buy, "Info");
		Label(buy, "Price/Text");
		Add<Slider>(Off(At(ui, "Loading")), "Slider");
		GameObject notEnough = Off(At(ui, "NotEnoughMoney"));
		NotEnoughCoins cancel = Add<NotEnoughCoins>(notEnough, "Cancel");
		cancel.Button = "Cancel";
		// Cancel is given the NotEnoughMoney panel it sits in, as its menu.
		cancel.BuyCoinsMenu = notEnough;
		Add<NotEnoughCoins>(notEnough, "Buy").Button = "Buy";
		Label(Off(At(ui, "Message")), "Text");
		Add<ChangeColor>(ui, "Colors/Red").clr = new Color(0.9117647f, 0, 0);
		Add<ChangeColor>(ui, "Colors/Blue").clr = new Color(0, 0.3f, 0.9f);
		GameObject functions = new GameObject("Functions");
		Add<TruckSelectButtons>(functions, "Buttons");
		Add<Message>(functions, "MessageManager");
	}

	static void Level()
	{
		GameObject cam = Camera("MainCamera");
		cam.AddComponent<CarCameras>();
		cam.AddComponent<CarCamerasController>();
		// The traffic spawner hangs under the camera and starts inactive.
		Off(At(cam, "iTSSpawner")).AddComponent<TSTrafficSpawner>();
		cam.AddComponent<InitGame>();

		GameObject inGame = new GameObject("InGame");
		Add<Light>(Off(Add<TOD_Sky>(inGame, "SkyDome").gameObject), "Light");
		GameObject navCam = At(inGame, "NavCam");
		navCam.AddComponent<Camera>();
		navCam.AddComponent<NavCam>().navShader = new Shader { name = "NavShader" };
		Add<Message>(inGame, "MessageManager");

		GameObject ui = new GameObject("UI");
		// Starts not interactable, so its line shows "disabled" until a script enables the button.
		Add<Button>(ui, "Header/ConnectTrailer").interactable = false;
		Add<Image>(ui, "Header/ConnectTrailer");
		GameObject job = Off(At(ui, "Header/JobAccept"));
		Label(job, "Destination");
		Label(job, "JobValue");
		// The gas, health and trailer-health bars all start full at 1. The trailer bar is also
		// hidden.
		Add<Slider>(ui, "Header/GasAndDamage/Gas").value = 1;
		Add<RectTransform>(ui, "Header/GasAndDamage/Health").gameObject.AddComponent<Slider>().value = 1;
		// Off returns the GameObject, so the slider is fetched back with GetComponent to set its
		// value.
		Off(Add<Slider>(ui, "Header/GasAndDamage/TrailerHealth").gameObject).GetComponent<Slider>().value = 1;
		Image cc = Add<Image>(ui, "Header/Cc");
		Add<Image>(ui, "Header/HeadLight");
		GameObject controls = At(ui, "Controls");
		// The manual gear control starts hidden and the automatic one shown.
		Off(At(controls, "GearManuel"));
		Image gearAuto = Add<Image>(controls, "GearAuto");
		RectTransform wheel = Add<RectTransform>(controls, "Wheel");
		wheel.sizeDelta = new Vector2(200, 200);
		Off(At(controls, "SteeringButton"));
		Add<Image>(controls, "SignalLeft");
		Add<Image>(controls, "SignalRight");
		Add<RectTransform>(controls, "Navigation");
		Add<Image>(controls, "Navigation/border/closeNav/Button");
		GameObject park = Off(Add<Slider>(ui, "Park/Slider").gameObject);
		Label(park, "Handle/Text");
		Label(Off(At(ui, "Park/Completed")), "Window/Content/Text");
		Label(Off(At(ui, "BuyGas")), "Window/Content/Text");
		Label(Off(At(ui, "RepairTruck")), "Window/Content/Text");
		GameObject rescue = Off(At(ui, "DamagedAndGasFinished"));
		Label(rescue, "Window/Title/Text");
		Label(rescue, "Window/Content/Text");
		At(rescue, "Window/RescueGas");
		At(rescue, "Window/RescueDamage");
		Off(At(ui, "LoadingMap"));
		Off(At(ui, "AdContinue"));
		GameObject tut = Off(At(ui, "Tut"));
		tut.AddComponent<Tut>();
		// Only the first tutorial page starts visible. Pages 2 and 3 start off.
		At(tut, "Bg/1");
		Off(At(tut, "Bg/2"));
		Off(At(tut, "Bg/3"));
		At(tut, "Bg/Next");
		Label(Off(At(ui, "Message")), "Text");
		GameObject pause = Off(At(ui, "Pause"));
		Label(pause, "Window/Content/Balance");
		At(pause, "Window/Content/CurrentJob/NoJob");
		GameObject current = Off(At(pause, "Window/Content/CurrentJob/Job"));
		Label(current, "Destination");
		Label(current, "JobValue");
		Add<Slider>(current, "Damage/TrailerHealth");
		Label(current, "Damage/CargoDamage");
		Label(current, "Cancel/Text");
		// The pause menu's garage button is given "TruckSelect" as its scene.
		Add<LoadSceneAndPlay>(pause, "Window/Garage").Scene = "TruckSelect";
		Settings(ui);

		GameObject functions = new GameObject("Functions");
		Buttons buttons = Add<Buttons>(functions, "Buttons");
		buttons.trailerGreen = Art("trailerGreen");
		buttons.trailerRed = Art("trailerRed");
		buttons.trailerGrey = Art("trailerGrey");
		buttons.headlight = Art("headlight");
		buttons.headlightGreen = Art("headlightGreen");
		buttons.headlightBlue = Art("headlightBlue");
		buttons.navArrowLeft = Art("navArrowLeft");
		buttons.navArrowRight = Art("navArrowRight");
		// Controls is given the gear, wheel and cruise-control objects built above, so the UI has
		// to exist before this point.
		Controls control = Add<Controls>(functions, "Controls");
		control.gearForward = Art("gearForward");
		control.gearReverse = Art("gearReverse");
		control.ccOn = Art("ccOn");
		control.ccOff = Art("ccOff");
		control.gearAuto = gearAuto.gameObject;
		control.wheel = wheel.gameObject;
		control.ccontrol = cc.gameObject;
		control.horn = new AudioClip { name = "horn" };
		control.blinker = new AudioClip { name = "blinker" };
		control.ReverseLight = new Material { name = "ReverseLight" };
		control.BrakeLight = new Material { name = "BrakeLight" };
		Add<MapLoading>(functions, "MapLoading");
		Add<PauseMenuButtons>(functions, "PauseMenu").map = PauseMap();
		new GameObject("Skidmarks").AddComponent<Skidmarks>();
		new GameObject("IndAds").AddComponent<AdsInt>();
	}

	// The pause menu's map of the five cities, with the job's paths and the truck marker.
	static GameObject PauseMap()
	{
		// The map starts hidden. Each city's path and second pin start off, and its first pin
		// starts on.
		GameObject map = Off(new GameObject("Map"));
		foreach (string city in Cities)
		{
			Off(At(map, "Paths/" + city));
			At(map, "Canvas/" + city + "/pin");
			Off(At(map, "Canvas/" + city + "/pin1"));
		}
		Off(At(map, "Paths/Connection"));
		Add<RectTransform>(map, "Canvas/Truck").gameObject.AddComponent<AlignToSpline>().enabled = false;
		// The spline's name matches the PathName that Berlin's MapInfo sets.
		Add<CurvySpline>(map, "Spline/ParisBerlin");
		return map;
	}

	static GameObject Truck(string name)
	{
		GameObject truck = new GameObject(name) { tag = "Truck" };
		truck.AddComponent<Rigidbody>();
		CharacterJoint joint = truck.AddComponent<CharacterJoint>();
		Drivetrain drivetrain = truck.AddComponent<Drivetrain>();
		drivetrain.maxPowerRPM = 1900;
		drivetrain.maxTorqueRPM = 1200;
		truck.AddComponent<CarDynamics>();
		truck.AddComponent<MobileCarController>();
		truck.AddComponent<SoundController>();
		truck.AddComponent<Arcader>();
		truck.AddComponent<AerodynamicResistance>();
		truck.AddComponent<Axles>();
		truck.AddComponent<TruckDamage>();
		// The length depends only on the name: "Iveco" and "Volvo" (5 letters) give 8 + 1 = 9, and
		// "Renault" (7) gives 9.4.
		float length = 8 + name.Length * 0.2f;
		// The solid body box, and the ParkCollider trigger below it, use the same 2.5 by 3.5 by
		// length size.
		Box(truck, 2.5f, 3.5f, length, false);
		GameObject wheels = Place(At(truck, "wheels"), 0, 0.45f, 0);
		foreach (string wheel in new[] { "fl", "fr", "rl", "rr" })
		{
			Add<Wheel>(wheels, wheel);
			At(wheels, wheel + "/tire");
		}
		Add<MeshRenderer>(truck, "Chassis").size = new Vector3(2.5f, 3, length);
		At(truck, "DashBoard");
		FuelTank tank = Add<FuelTank>(truck, "FuelTank");
		tank.tankCapacity = 400;
		// The truck starts with a full tank: 400 of 400.
		tank.currentFuel = 400;
		// The joint is connected to a second Rigidbody on the tow point child, 1.2 up and 3 back.
		joint.connectedBody = Place(At(truck, "tow_ConnectionPoint"), 0, 1.2f, -3).AddComponent<Rigidbody>();
		GameObject connect = Place(At(truck, "TrailerConnect"), 0, 1, -3.5f);
		connect.AddComponent<TrailerConnect>();
		// A 2-unit trigger box at 3.5 behind the truck's origin, the truck's side of the trailer
		// hookup.
		Box(connect, 2, 2, 2, true);
		Box(At(truck, "ParkCollider"), 2.5f, 3.5f, length, true);
		At(truck, "Steer");
		Off(At(truck, "Mirrors/LeftCamera"));
		At(truck, "Mirrors/ChassisMirror");
		Off(At(truck, "Mirrors/InteriorMirrors"));
		Off(At(truck, "Interior"));
		GameObject headLight = Off(At(truck, "HeadLight"));
		Add<Light>(headLight, "Light");
		At(headLight, "Lens");
		foreach (string off in new[] { "Lights/Reverse", "Lights/Brake", "SignalLeft", "SignalRight" })
			Off(At(truck, off));
		Add<AudioSource>(truck, "ReverseSound");
		return truck;
	}

	static GameObject Trailer(string name)
	{
		GameObject trailer = new GameObject(name) { tag = "Trailer" };
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<TrailerInfo>();
		foreach (string wheel in new[] { "fl", "fr", "rl", "rr" })
		{
			Add<Wheel>(trailer, "Wheels/" + wheel);
			At(trailer, "Wheels/" + wheel + "/tire");
		}
		Add<MeshRenderer>(trailer, "Body/Box").size = new Vector3(2.5f, 3, 12);
		// Anchor and TrailerConnect sit 7 and 6 ahead of the trailer's origin, its front end.
		Place(At(trailer, "Anchor"), 0, 0, 7);
		GameObject canvas = Place(At(trailer, "Canvas"), 0, 5, 0);
		canvas.AddComponent<LookAtCamera>();
		Label(canvas, "Panel/Text");
		Off(At(trailer, "Light"));
		At(trailer, "support");
		GameObject connect = Place(At(trailer, "TrailerConnect"), 0, 1, 6);
		// The tag and trigger box here let the hookup point be told apart from the trailer's wider
		// Collider trigger below.
		connect.tag = "TrailerConnectCollider";
		Box(connect, 2, 2, 2, true);
		GameObject body = At(trailer, "Collider");
		body.tag = "TruckWithTrailer";
		// At 3 by 4 by 13 it is slightly larger than the 2.5 by 3 by 12 body box.
		Box(body, 3, 4, 13, true);
		Off(At(trailer, "SignalLeft"));
		Off(At(trailer, "SignalRight"));
		return trailer;
	}

	static GameObject ParkSpot()
	{
		GameObject spot = new GameObject("ParkSpot");
		spot.AddComponent<ParkDetect>();
		// A 6 by 16 trigger footprint, enough for a truck's 2.5-wide, 9 to 9.4-long park box to
		// fit inside.
		Box(spot, 6, 4, 16, true);
		return spot;
	}

	static GameObject Paris()
	{
		GameObject map = new GameObject("Paris");
		MapInfo info = Add<MapInfo>(map, "MapInfo");
		info.IsCity = true;
		// Paris is marked as a city, with PosX -120 and PosY 40.
		info.PosX = -120;
		info.PosY = 40;
		Start(map, "1", 0, 0, "Paris", "Paris");
		// Start point 1 at the origin allows only Paris as a destination. Start point 2, 100 along
		// x, allows all five cities.
		Start(map, "2", 100, 0, "Paris", "Berlin", "Vienna", "Madrid", "Rome");
		Place(At(map, "Points/ParkSpots/A"), 50, 0, 50);
		Place(At(map, "Points/ParkSpots/B"), -50, 0, 50);
		// Job 1 pays 12500 to take a container to Berlin and park at spot A. Job 2 pays 8000 for a
		// tanker run within Paris to spot B.
		Jobs(map, "1", 20, Job.Trailers.Container, 12500, "Paris", "Berlin", "A");
		Jobs(map, "2", -20, Job.Trailers.Tanker, 8000, "Paris", "Paris", "B");
		Road(map, "Road1", Nav("Paris", "Berlin", false));
		Road(map, "Road2", Nav("Paris", "Paris", true), Nav("Berlin", "Paris", true));
		// The exit trigger at x 500 names Paris as From and Berlin as To.
		Exit(map, "ToBerlin", 500, "Paris", "Berlin");
		Stations(map, -100);
		// A solid 1000 by 1000 ground on the Road layer.
		Box(At(map, "Ground"), 1000, 1, 1000, false).gameObject.layer = LayerMask.NameToLayer("Road");
		return map;
	}

	// Berlin lies east of Paris: its west edge meets Paris's exit, so a truck crossing keeps its place.
	static GameObject Berlin()
	{
		// Placed 1000 along x, so local positions are offset by 1000. Start point 1 at local -480
		// lies at world x 520, and the ToParis exit at local -510 at world 490, either side of
		// Paris's exit at 500.
		GameObject map = Place(new GameObject("Berlin"), 1000, 0, 0);
		MapInfo info = Add<MapInfo>(map, "MapInfo");
		info.PathName = "ParisBerlin";
		// PathName and PathPercent name the pause-map spline and a share of 0.8 along it.
		info.PathPercent = 0.8f;
		Start(map, "1", -480, 0, "Paris", "Berlin");
		Start(map, "2", -470, 20, "Berlin", "Paris", "Vienna", "Madrid", "Rome");
		Place(At(map, "Points/ParkSpots/A"), 100, 0, 50);
		Place(At(map, "Points/ParkSpots/B"), -100, 0, 50);
		Jobs(map, "1", 20, Job.Trailers.Timber, 15000, "Berlin", "Paris", "A");
		Jobs(map, "2", -20, Job.Trailers.Tipper, 6000, "Berlin", "Berlin", "B");
		Road(map, "Road1", Nav("Paris", "Berlin", true), Nav("Berlin", "Paris", false));
		Exit(map, "ToParis", -510, "Berlin", "Paris");
		Stations(map, 200);
		Box(At(map, "Ground"), 1000, 1, 1000, false).gameObject.layer = LayerMask.NameToLayer("Road");
		return map;
	}

	static void Stations(GameObject map, float x)
	{
		Box(Place(At(map, "GasStation"), x, 0, 0), 10, 5, 10, true).gameObject.AddComponent<GasStation>();
		// The repair station uses the same GasStation component, with isGasStation set false, and
		// sits 100 further along z.
		Box(Place(At(map, "RepairStation"), x, 0, 100), 10, 5, 10, true).gameObject.AddComponent<GasStation>().isGasStation = false;
	}

	static void Start(GameObject map, string name, float x, float z, string from, params string[] to)
	{
		StartPoint point = Place(At(map, "Points/StartPoints/" + name), x, 0, z).AddComponent<StartPoint>();
		point.From = from;
		// Each flag is set when that city is in the list. ("Paris", "Paris") therefore sets
		// ToParis only.
		point.ToParis = Array.IndexOf(to, "Paris") >= 0;
		point.ToBerlin = Array.IndexOf(to, "Berlin") >= 0;
		point.ToVienna = Array.IndexOf(to, "Vienna") >= 0;
		point.ToMadrid = Array.IndexOf(to, "Madrid") >= 0;
		point.ToRome = Array.IndexOf(to, "Rome") >= 0;
	}

	static void Jobs(GameObject map, string name, float x, Job.Trailers trailer, int value, string from, string to, string parkSpot)
	{
		Job job = Place(At(map, "Points/Jobs/" + name), x, 0, 30).AddComponent<Job>();
		// The job ID is parsed from the object name, so names must be whole numbers: "1" gives 1.
		job.JobID = int.Parse(name);
		job.Trailer = trailer;
		job.JobValue = value;
		job.From = from;
		job.To = to;
		job.ParkSpot = parkSpot;
	}

	static RoadNavigation.Nav Nav(string from, string to, bool reverse)
	{
		// Each Nav holds one source and a single destination, with a flag for reverse direction.
		return new RoadNavigation.Nav { From = from, To = new[] { new RoadNavigation.NavTo { To = to, ReverseDirection = reverse } } };
	}

	static void Road(GameObject map, string name, params RoadNavigation.Nav[] navigation)
	{
		GameObject road = Off(At(map, "Nav/" + name));
		road.AddComponent<RoadNavigation>().Navigation = navigation;
		At(road, "Arrows/1");
		// The road's two arrows sit 10 apart along z. The whole road object starts inactive.
		Place(At(road, "Arrows/2"), 0, 0, 10);
	}

	static void Exit(GameObject map, string name, float x, string from, string to)
	{
		// A 20 by 10 by 40 trigger carrying LoadMap, with From and To naming the maps on either
		// side.
		LoadMap exit = Box(Place(At(map, name), x, 0, 0), 20, 10, 40, true).gameObject.AddComponent<LoadMap>();
		exit.From = from;
		exit.To = to;
	}
}
