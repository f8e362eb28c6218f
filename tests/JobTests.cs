/*
 * Plays the game's jobs end to end through its scenes and checks what the player would see and
 * what gets saved. Each test sets PlayerPrefs as its starting input, loads a scene with
 * Application.LoadLevel, and acts through SendMessage calls, contacts, hits, key and touch input,
 * and Seconds to let frames run. It then checks texts, shown objects, component fields and saved
 * prefs. Money checks start from the 50,000 balance that a fresh run shows both in TruckSelect and
 * in the pause menu, so each expected total is that balance plus or minus one price.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job of the game (JOBS.md), run through its scenes as a player runs it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Root of the Welcome scene's menu canvas; the ButtonClick messages and the settings, play and
	/// profile paths below it all start here.
	/// </summary>
	const string Menu = "WelcomeScreen/UI";

	/// <summary>
	/// Expects the showroom to show the truck and trailer named in the saved prefs, and to scroll
	/// its road and spawn new pieces as frames run.
	/// </summary>
	[Fact]
	public void WelcomeShowroomShowsTheSavedTruckHitchedToTheJobTrailer()
	{
		PlayerPrefs.SetString("Truck", "Renault");
		PlayerPrefs.SetString("CurrentJob", "Timber|1|Paris|15000|Berlin|A");
		PlayerPrefs.SetFloat("Volume", 0.4f);
		PlayerPrefs.SetInt("ads", 0);
		Application.LoadLevel("Welcome");

		// Assert.Same checks reference identity, so the truck's joint must hold the Timber
		// object's own Rigidbody, not just one with the same name.
		Assert.Same(Get<Rigidbody>("Timber"), Get<CharacterJoint>("Renault").connectedBody);
		Assert.Equal(11.51f, Find("shadow").transform.position.x);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(new Vector2(0, -50), Get<RectTransform>(Menu + "/Play").anchoredPosition);
		float roadStart = Find("road").transform.position.x;
		Seconds(1.5f);
		Assert.NotNull(Get<Spin>("Renault/wheels/fr/tire"));
		Assert.True(Find("road").transform.position.x > roadStart);
		Seconds(5);
		Assert.NotNull(GameObject.Find("road(Clone)"));
		Assert.True(Find("MainCamera").transform.position.x >= -4.42f);
	}

	/// <summary>
	/// Opening settings must show toggles that match the saved prefs. Quality "Good", ManualGear 1,
	/// Steering 2, RevLimiter 1 and Shadows "True" map to the five toggle paths in that order.
	/// </summary>
	[Fact]
	public void WelcomeMenuOpensSettingsFromPrefsGoesBackPlaysAndQuits()
	{
		PlayerPrefs.SetString("Quality", "Good");
		PlayerPrefs.SetInt("ManualGear", 1);
		PlayerPrefs.SetInt("Steering", 2);
		PlayerPrefs.SetInt("RevLimiter", 1);
		PlayerPrefs.SetString("Shadows", "True");
		PlayerPrefs.SetFloat("Volume", 0.3f);
		Application.LoadLevel("Welcome");

		Send(Menu, "ButtonClick", "settings");
		Assert.True(Shown(Menu + "/Settings"));
		foreach (string toggle in new[] { "Graphics/Quality/Selects/Good", "Controls/Gearbox/Selects/Manual", "Controls/Steering/Selects/Buttons", "Controls/RevLimiter/Selects/Yes", "Graphics/Shadows/Selects/Yes" })
			Assert.True(Get<Toggle>(Menu + "/Settings/" + toggle).isOn, toggle);
		// Slider.value is clamped to 0..1, so a saved Volume outside that range would read back
		// clamped; 0.3 passes through unchanged.
		Assert.Equal(0.3f, Get<Slider>(Menu + "/Settings/Sound/Slider").value);
		Send(Menu, "ButtonClick", "back");
		Assert.False(Shown(Menu + "/Settings"));
		Send(Menu, "ButtonClick", "play");
		Assert.True(Shown(Menu + "/Loading"));
		// Play shows Loading first and only changes scene after some frames, so loadedLevelName is
		// checked after Seconds rather than at once.
		Seconds(0.06f);
		Assert.Equal("TruckSelect", Application.loadedLevelName);
		Application.LoadLevel("Welcome");
		Send(Menu, "ButtonClick", "quit");
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// Each setter must take effect on the live truck, camera, light and listener, and also save
	/// its pref, without leaving the scene.
	/// </summary>
	[Fact]
	public void SettingsInLevelSaveAndChangeTheTruckAtOnce()
	{
		Drive();
		Send("Functions/PauseMenu", "OnClick", "settings");
		const string settings = "UI/Settings";
		Send(settings, "SetGearbox", "manual");
		// Steering 1 turns on rotateZ on the camera, and the later SetSteering 2 must turn it off
		// again (checked below).
		Send(settings, "SetSteering", 1);
		Assert.True(Get<CarCameras>("MainCamera").rotateZ);
		Send(settings, "SetSteering", 2);
		Send(settings, "SetRevLimiter", 1);
		Send(settings, "SetShadows", true);
		Send(settings, "SetQuality", "Good");
		// "Ultra" comes after "Good", and the saved Quality must still be "Good".
		Send(settings, "SetQuality", "Ultra");
		Get<Slider>(settings + "/Sound/Slider").value = 0.25f;
		Send(settings, "SetVolume", 0.25f);

		Drivetrain drivetrain = Get<Drivetrain>("Iveco");
		Assert.False(drivetrain.automatic);
		Assert.True(drivetrain.revLimiter);
		Assert.True(Shown("UI/Controls/GearManuel"));
		Assert.False(Shown("UI/Controls/GearAuto"));
		Assert.True(Shown("UI/Controls/SteeringButton"));
		Assert.False(Shown("UI/Controls/Wheel"));
		Assert.False(Get<CarCameras>("MainCamera").rotateZ);
		Assert.Equal(LightShadows.Hard, Get<Light>("InGame/SkyDome/Light").shadows);
		Assert.Equal(0.25f, AudioListener.volume);
		// Assert.Equal compares the boxed values element by element, so each pref must be stored
		// with the type shown. PlayerPrefs.Get returns the default when the stored type differs,
		// so an int saved with SetFloat would read back as 0.
		Assert.Equal(new object[] { 1, 2, 1, "True", "Good", 0.25f },
			new object[] { PlayerPrefs.GetInt("ManualGear"), PlayerPrefs.GetInt("Steering"), PlayerPrefs.GetInt("RevLimiter"), PlayerPrefs.GetString("Shadows"), PlayerPrefs.GetString("Quality"), PlayerPrefs.GetFloat("Volume") });
	}

	[Fact]
	public void SigningInShowsTheProfileAndOpensAchievementsAndLeaderboard()
	{
		Application.LoadLevel("Welcome");
		Send(Menu, "ButtonClick", "achievements");
		Seconds(0.02f);

		Assert.Equal("Player", TextOf(Menu + "/Play/Profile/Name"));
		Assert.Equal("avatar", Get<RawImage>(Menu + "/Play/Profile/Mask/Avatar").texture.name);
		Assert.Null(Find(Menu + "/Play").transform.Find("SignIn"));
		// GetFloat returns 1 only if IsPlayConnected was stored as a float; with SetInt the same
		// key would read back as 0.
		Assert.Equal(1f, PlayerPrefs.GetFloat("IsPlayConnected"));
		Send(Menu, "ButtonClick", "leaderBoard");
		Assert.Equal(new[] { "ShowAchievementsUI", "ShowLeaderBoardById YOUR_LEADERBOARD_ID" }, GooglePlayManager.instance.Calls);
	}

	/// <summary>
	/// The banner id saved in LastBanner must be live in Welcome and gone once the Level scene
	/// runs.
	/// </summary>
	[Fact]
	public void AdsShowABannerPauseForAnInterstitialAndPayForAWatchedVideo()
	{
		Application.LoadLevel("Welcome");
		Seconds(0.02f);
		int banner = PlayerPrefs.GetInt("LastBanner");
		Assert.NotNull(AndroidAdMobController.instance.GetBanner(banner));
		Drive();
		Assert.Null(GameObject.Find("AdsBan"));
		Assert.Null(AndroidAdMobController.instance.GetBanner(banner));

		// Crossing a city border with ads enabled by default pauses the game until AdContinue is
		// clicked.
		Contact("enter", "MapParis/ToBerlin", "Iveco/ParkCollider");
		Seconds(0.2f);
		Assert.True(Shown("UI/AdContinue"));
		Assert.Equal(0, Time.timeScale);
		Click("AdContinue");
		Assert.False(Shown("UI/AdContinue"));
		Assert.Equal(1, Time.timeScale);

		Application.LoadLevel("TruckSelect");
		Seconds(0.02f);
		Send("UI/Header/WatchAd", "OnClick");
		// 60,000 is the 50,000 start plus the 10,000 paid for the watched video, and the header
		// text shows the same amount.
		Assert.Equal(60000f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal("Balance: $60,000", TextOf("UI/Header/Balance"));
	}

	[Fact]
	public void SceneButtonsQuitLoadWithTimeRunningAndCloseOrFollowThePopup()
	{
		// ChangeTruck true steps from the first shown truck, Renault, to Volvo. Volvo costs
		// 90,000, more than the 50,000 start, so buying it opens NotEnoughMoney.
		Application.LoadLevel("TruckSelect");
		Send("Trucks", "ChangeTruck", true);
		Send("Functions/Buttons", "Click", "buy");
		Assert.True(Shown("UI/NotEnoughMoney"));
		Send("UI/NotEnoughMoney/Cancel", "OnClick");
		Assert.False(Shown("UI/NotEnoughMoney"));
		Send("UI/NotEnoughMoney/Buy", "OnClick");
		Assert.Equal("BuyCoins", Application.loadedLevelName);

		Drive();
		Send("Functions/PauseMenu", "OnClick", "pause");
		// Leaving the pause menu for the garage must restore timeScale to 1, because pausing had
		// set it to 0.
		Send("UI/Pause/Window/Garage", "OnClick");
		Assert.Equal("TruckSelect", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Application.LoadLevel("Welcome");
		// The Exit button is a second path to quit, apart from the menu's "quit" click in the
		// settings test.
		Send(Menu + "/Welcome/Exit", "OnClick");
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// Only the selected truck is active. Select stays disabled for a truck the player does not
	/// own, and Right is disabled on the last truck.
	/// </summary>
	[Fact]
	public void TruckShowroomShowsOneTruckAtATimeWithItsBuyPanel()
	{
		Application.LoadLevel("TruckSelect");
		Assert.True(Shown("Trucks/Renault"));
		Assert.False(Shown("Trucks/Iveco"));
		Assert.Equal("HP : 460 , Gears : 12", TextOf("UI/Buy/Info"));
		Assert.Equal("$ 60,000", TextOf("UI/Buy/Price/Text"));
		Assert.False(Get<Button>("UI/Footer/Select").interactable);
		Assert.Equal("Balance: $50,000", TextOf("UI/Header/Balance"));

		Send("Trucks", "ChangeTruck", true);
		Assert.True(Shown("Trucks/Volvo"));
		Assert.False(Shown("Trucks/Renault"));
		Assert.False(Get<Button>("UI/Right").interactable);
		Assert.True(Get<Button>("UI/Left").interactable);
		Assert.Equal("$ 90,000", TextOf("UI/Buy/Price/Text"));
		// Input.GetKey reports Escape as held for as long as it stays in Input.keys, so one frame
		// is enough for the showroom to go back to Welcome.
		Input.keys.Add(KeyCode.Escape);
		Seconds(0.02f);
		Assert.Equal("Welcome", Application.loadedLevelName);
	}

	/// <summary>
	/// ChangeTruck false steps left to Iveco. Money falls from 50,000 to 20,000, so its price is
	/// 30,000, and ownership is saved as the string "true" under "Buy" plus the truck name.
	/// </summary>
	[Fact]
	public void BuyingATruckTakesItsPriceOrShowsNotEnoughMoney()
	{
		Application.LoadLevel("TruckSelect");
		Send("Trucks", "ChangeTruck", false);
		Send("Functions/Buttons", "Click", "buy");

		Assert.Equal(20000f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal("true", PlayerPrefs.GetString("BuyIveco"));
		Assert.True(Get<Button>("UI/Footer/Select").interactable);
		Assert.False(Shown("UI/Buy"));
		Assert.Equal("You have bought this truck", TextOf("UI/Message/Text"));
		Assert.Equal("Balance: $20,000", TextOf("UI/Header/Balance"));
		Send("Trucks", "ChangeTruck", true);
		Send("Functions/Buttons", "Click", "buy");
		Assert.True(Shown("UI/NotEnoughMoney"));
		// The failed Volvo purchase must leave the 20,000 balance unchanged.
		Assert.Equal(20000f, PlayerPrefs.GetFloat("Money"));
	}

	[Fact]
	public void SelectingAnOwnedTruckDrivesItAndOtherButtonsLeave()
	{
		// Only Renault is owned. Selecting Volvo first must not start loading, while selecting
		// Renault must load Level and save it as the driven Truck.
		PlayerPrefs.SetString("BuyRenault", "true");
		Application.LoadLevel("TruckSelect");
		Send("Trucks", "ChangeTruck", true);
		Send("Functions/Buttons", "Click", "select");
		Assert.False(Shown("UI/Loading"));
		Send("Trucks", "ChangeTruck", false);
		Send("Functions/Buttons", "Click", "select");
		Assert.True(Shown("UI/Loading"));
		Seconds(0.06f);

		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal("Renault", PlayerPrefs.GetString("Truck"));
		Assert.Equal("Truck", Find("Renault").tag);
		Application.LoadLevel("TruckSelect");
		Send("Functions/Buttons", "Click", "getMoney");
		Assert.Equal("GetMoney", Application.loadedLevelName);
		Application.LoadLevel("TruckSelect");
		Send("Functions/Buttons", "Click", "back");
		Assert.Equal("Welcome", Application.loadedLevelName);
	}

	/// <summary>
	/// Expects the saved map, fuel, damage, hour, shadows and camera to be applied to the fresh
	/// Level scene, and fuel and position to be saved again on leaving it.
	/// </summary>
	[Fact]
	public void StartingADriveLoadsTheMapTruckAndSavedStateAndSavesOnLeaving()
	{
		PlayerPrefs.SetString("CurrentMap", "Paris");
		PlayerPrefs.SetFloat("Fuel", 500);
		PlayerPrefs.SetFloat("TruckDamage", 0.7f);
		PlayerPrefs.SetFloat("Time", 18.5f);
		PlayerPrefs.SetString("Shadows", "True");
		PlayerPrefs.SetInt("Camera", 1);
		Application.LoadLevel("Level");
		Seconds(0.02f);

		Assert.Equal(Vector3.zero, Find("Iveco").transform.position);
		Assert.NotNull(Find("MapParis/StaticMap"));
		Assert.True(Shown("MainCamera/iTSSpawner"));
		Assert.Same(Get<TSMainManager>("iTS(Clone)"), Get<TSTrafficSpawner>("MainCamera/iTSSpawner").manager);
		Assert.True(Shown("UI/Tut"));
		Assert.Equal(18.5f, Get<TOD_Sky>("InGame/SkyDome").Cycle.Hour);
		Assert.Equal(LightShadows.Hard, Get<Light>("InGame/SkyDome/Light").shadows);
		// The tank holds 400 after Fuel was saved as 500, and the gas slider reads full (1), so
		// fuel above what the tank holds is not kept.
		Assert.Equal(400, Get<FuelTank>("Iveco/FuelTank").currentFuel);
		Assert.Equal(1, Get<Slider>("UI/Header/GasAndDamage/Gas").value);
		Assert.Equal(0.7f, Get<Slider>("UI/Header/GasAndDamage/Health").value);
		Assert.Equal(0.3f, Get<Camera>("MainCamera").nearClipPlane);
		Assert.Equal(1, Get<CarCamerasController>("MainCamera").i);
		// Fuel is set straight on the tank, and after one more frame the gas slider must show
		// 0.09.
		Get<FuelTank>("Iveco/FuelTank").currentFuel = 37.4f;
		Seconds(0.02f);
		Assert.Equal(0.09f, Get<Slider>("UI/Header/GasAndDamage/Gas").value);
		Find("Iveco").transform.position = new Vector3(5, 0, 7);
		Application.LoadLevel("Welcome");
		Assert.Equal(37.4f, PlayerPrefs.GetFloat("Fuel"));
		// The first three fields are the x, y and z set on the truck a few steps earlier, saved
		// when the scene changes.
		Assert.Equal("5:0:7:0:0:0", PlayerPrefs.GetString("LastPosition"));
	}

	/// <summary>
	/// Without the Tut pref, Drive is not used, so the tutorial opens and pauses time, and it sets
	/// Tut to 1 itself.
	/// </summary>
	[Fact]
	public void TutorialPausesTurnsItsSlidesAndCloses()
	{
		Application.LoadLevel("Level");
		Seconds(0.04f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Tut"));
		Assert.False(Shown("Iveco/DashBoard"));
		Send("UI/Tut", "OnClick", "next");
		Assert.False(Shown("UI/Tut/Bg/1"));
		Assert.True(Shown("UI/Tut/Bg/2"));
		Send("UI/Tut", "OnClick", "next");
		Assert.True(Shown("UI/Tut/Bg/3"));
		// On the last slide the Next button is hidden, leaving only close.
		Assert.False(Shown("UI/Tut/Bg/Next"));
		Send("UI/Tut", "OnClick", "close");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Iveco/DashBoard"));
		Assert.False(Shown("UI/Tut"));
	}

	[Fact]
	public void DrivingControlsReachTheTruck()
	{
		PlayerPrefs.SetInt("Steering", 2);
		Drive();
		const string controls = "Functions/Controls";
		MobileCarController car = Get<MobileCarController>("Iveco");
		// gearAuto first puts the truck in reverse. This lights the reverse lamp, starts its sound
		// and switches the gear button's sprite.
		Send(controls, "Click", "gearAuto");
		Assert.True(car.reverseDirection);
		Assert.True(Shown("Iveco/Lights/Reverse"));
		Assert.True(Get<AudioSource>("Iveco/ReverseSound").isPlaying);
		Assert.Equal("gearReverse", Get<Image>("UI/Controls/GearAuto").overrideSprite.name);
		Send(controls, "Click", "gearUp");
		Send(controls, "Click", "cc");
		Assert.True(car._cc);
		Assert.Equal("ccOn", Get<Image>("UI/Header/Cc").overrideSprite.name);
		// Pressing gas must cancel cruise control, which the cc click had just turned on.
		Send(controls, "PressStart", "gas");
		Assert.False(car._cc);
		Assert.True(car._throttle);
		Send(controls, "PressStart", "break");
		Assert.True(Shown("Iveco/Lights/Brake"));
		Send(controls, "PressStart", "steerLeft");
		Send(controls, "Click", "signalLeft");
		Send(controls, "Click", "horn");
		Seconds(0.1f);

		// Drivetrain starts at gear 2. The gearUp click sets _gearUp, and
		// MobileCarController.Update adds one and clears the flag, so the single click gives 3
		// rather than one step per frame.
		Assert.Equal(3, Get<Drivetrain>("Iveco").gear);
		Assert.True(car.SSteer < -0.1f);
		Assert.True(Shown("Iveco/SignalLeft"));
		Assert.Equal("blinker", Get<AudioSource>("Iveco/Blinker").clip.name);
		Assert.Equal("horn", Get<AudioSource>("One shot audio").clip.name);
		Seconds(0.4f);
		// By 0.5 s after the signal click, the left blinker is expected to be in its off phase.
		Assert.False(Shown("Iveco/SignalLeft"));
		Seconds(0.5f);
		Send(controls, "Click", "signalRight");
		Seconds(0.3f);
		// Turning on the right signal must turn off the left one.
		Assert.True(Shown("Iveco/SignalRight"));
		Assert.False(Shown("Iveco/SignalLeft"));
		Send(controls, "PressEnd", "break");
		Assert.False(Shown("Iveco/Lights/Brake"));
	}

	[Fact]
	public void TakingAJobHitchesTheTrailerAndLightsTheRoute()
	{
		Drive();
		// Touching the Container's connect point opens the accept panel with its destination and
		// value before anything is hitched.
		Contact("enter", "Iveco/TrailerConnect", "MapParis/Container/TrailerConnect");
		Assert.Equal("Destination : Berlin", TextOf("UI/Header/JobAccept/Destination"));
		Assert.Equal("Job Value : $12,500", TextOf("UI/Header/JobAccept/JobValue"));
		float arrow = Find("MapParis/Nav/Road1/Arrows/1").transform.eulerAngles.y;
		Click("trailer");

		// The saved job begins with the trailer name and carries the Berlin destination and the
		// 12,500 value shown in the accept panel.
		Assert.Equal("Container|1|Berlin|12500|Paris|A", PlayerPrefs.GetString("CurrentJob"));
		Assert.Same(Get<Rigidbody>("Container(Current)"), Get<CharacterJoint>("Iveco").connectedBody);
		Assert.True(Shown("MapParis/Nav/Road1"));
		Assert.False(Shown("MapParis/Nav/Road2"));
		// The route arrows are turned 180 degrees to point toward the job's destination.
		Assert.Equal(arrow + 180, Find("MapParis/Nav/Road1/Arrows/1").transform.eulerAngles.y);
		Assert.Null(Find("MapParis").transform.Find("ParkSpot"));
		Assert.Equal("Deliver trailer to Berlin", TextOf("UI/Message/Text"));
		// A second trailer click unhitches. It saves the map and trailer position so the trailer
		// can be found again.
		Click("trailer");
		Assert.Equal("Paris", PlayerPrefs.GetString("TrailerMap"));
		Assert.Equal("20:0:30:0:0:0", PlayerPrefs.GetString("LastTrailerPosition"));
		// Asking for a second job while one is held is refused with the message below.
		TakeJob("Tanker");
		Assert.Equal("tow_ConnectionPoint", Get<CharacterJoint>("Iveco").connectedBody.name);
		Assert.Equal("You already have a job, if you want cancel current job use pause menu", TextOf("UI/Message/Text"));
	}

	[Fact]
	public void DeliveringPaysTheJobAndClearsIt()
	{
		PlayerPrefs.SetFloat("IsPlayConnected", 1);
		Drive();
		TakeJob("Tanker");
		Assert.NotNull(Find("MapParis/ParkSpot"));
		Find("Tanker(Current)").transform.position = new Vector3(-50, 0, 51);
		// A "stay" contact with the trailer fully inside the spot reports 100 percent. Holding it
		// for 2 seconds completes the job.
		Contact("stay", "MapParis/ParkSpot", "Tanker(Current)/Collider");
		Assert.Equal("% 100", TextOf("UI/Park/Slider/Handle/Text"));
		Seconds(2);

		Assert.True(Shown("UI/Park/Completed"));
		Assert.Equal("Job completed!\n You have earned $8,000", TextOf("UI/Park/Completed/Window/Content/Text"));
		// 58,000 is the 50,000 start plus the 8,000 Tanker payout named in the completion text.
		Assert.Equal(58000f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("CurrentJob"));
		Assert.Equal(1, PlayerPrefs.GetInt("CompletedJobs"));
		Assert.Null(GameObject.Find("Tanker(Current)"));
		Assert.Null(Find("MapParis").transform.Find("ParkSpot"));
		Click("continueComplete");
		Assert.False(Shown("UI/Park/Completed"));
		Assert.True(Shown("UI/Controls"));
	}

	[Fact]
	public void GasAndRepairStationsPriceAndSellAFullTankAndARepair()
	{
		PlayerPrefs.SetFloat("Fuel", 100);
		PlayerPrefs.SetFloat("TruckDamage", 0.75f);
		Drive();
		// Standing at the gas station opens the offer only after about two seconds, so it is still
		// hidden at 1.9 s.
		Contact("stay", "MapParis/GasStation", "Iveco/TrailerConnect");
		Seconds(1.9f);
		Assert.False(Shown("UI/BuyGas"));
		Seconds(0.1f);
		Assert.Equal("Dou you want to fill gas tank?\n It will cost $750", TextOf("UI/BuyGas/Window/Content/Text"));
		Assert.False(Shown("UI/Controls"));
		Click("buyGas");
		Assert.Equal(400, Get<FuelTank>("Iveco/FuelTank").currentFuel);
		// 49,250 is 50,000 minus the 750 fill-up price.
		Assert.Equal(49250f, PlayerPrefs.GetFloat("Money"));
		Assert.True(Shown("UI/Controls"));

		Contact("stay", "MapParis/RepairStation", "Iveco/TrailerConnect");
		Seconds(2);
		Assert.Equal("Dou you want to repair truck?\n It will cost $250", TextOf("UI/RepairTruck/Window/Content/Text"));
		Click("repairTruck");
		Assert.Equal(1, Get<Slider>("UI/Header/GasAndDamage/Health").value);
		// 49,000 is the 49,250 left after fuel, minus the 250 repair.
		Assert.Equal(49000f, PlayerPrefs.GetFloat("Money"));
		Assert.False(Shown("UI/RepairTruck"));
	}

	[Fact]
	public void CrashesDamageTheTruckUntilTheRescueIsCalled()
	{
		Drive();
		// A hit of 30 leaves health at 0.9. The 4 in the next asserts is the number of decimal
		// places compared, since float arithmetic may not land exactly on 0.9.
		Program.Hit(Find("Iveco"), 30, "Default");
		Assert.Equal(0.9f, Get<Slider>("UI/Header/GasAndDamage/Health").value, 4);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("TruckDamage"), 4);
		// A much larger hit ends in the Damaged window with time stopped.
		Program.Hit(Find("Iveco"), 300, "Default");

		Assert.True(Shown("UI/DamagedAndGasFinished/Window/RescueDamage"));
		Assert.Equal("Damaged", TextOf("UI/DamagedAndGasFinished/Window/Title/Text"));
		Assert.Equal(0, Time.timeScale);
		Click("resqueDamage");
		// The rescue costs 3,000 from the 50,000 start.
		Assert.Equal(47000f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal(1, Get<Slider>("UI/Header/GasAndDamage/Health").value);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("UI/DamagedAndGasFinished"));
	}

	[Fact]
	public void CrossingToAnotherCityLoadsItsMapWithTheJobRoute()
	{
		PlayerPrefs.SetFloat("IsPlayConnected", 1);
		PlayerPrefs.SetInt("ads", 0);
		Drive();
		TakeJob("Container");
		// Crossing the Berlin border with a job and ads off loads Berlin in place of Paris. It
		// keeps the previous map and puts the job's route and parking spot on the new map.
		Contact("enter", "MapParis/ToBerlin", "Iveco/ParkCollider");
		Assert.True(Shown("UI/LoadingMap"));
		Seconds(0.2f);

		Assert.Null(GameObject.Find("MapParis"));
		Assert.Equal("Berlin", PlayerPrefs.GetString("CurrentMap"));
		Assert.Equal("Paris", PlayerPrefs.GetString("PreviousMap"));
		Assert.Equal("Destination : Paris\nJob Value : $ 15,000", TextOf("MapBerlin/Timber/Canvas/Panel/Text"));
		Assert.True(Shown("MapBerlin/Nav/Road1"));
		Assert.NotNull(Find("MapBerlin/ParkSpot"));
		Assert.Equal("Deliver trailer to Parking Spot", TextOf("UI/Message/Text"));
		Assert.False(Shown("UI/LoadingMap"));
		// Traveler is expected to be 2 after the first crossing.
		Assert.Equal(2, PlayerPrefs.GetInt("Traveler"));
	}

	[Fact]
	public void ViewButtonsCycleCameraHeadlightsAndNavigation()
	{
		Drive();
		TakeJob("Container");
		// The first camera click switches to the cabin view, with interior mirrors and steering
		// wheel shown and a 0.3 near clip plane.
		Click("camera");
		Assert.Equal(0.3f, Get<Camera>("MainCamera").nearClipPlane);
		Assert.True(Shown("Iveco/Mirrors/InteriorMirrors"));
		Assert.True(Shown("Iveco/Steer"));
		Click("camera");
		Click("camera");
		Assert.Equal(0, Get<CarCamerasController>("MainCamera").i);
		// After three clicks the view index wraps back to 0, in a far view. Its distance of 30
		// differs from the stub's default of 11, since the trailer is hitched.
		Assert.Equal(30, Get<CarCameras>("MainCamera").distance);
		Assert.Equal(2f, Get<Camera>("MainCamera").nearClipPlane);
		Assert.False(Shown("Iveco/Steer"));

		Click("headlight");
		Click("headlight");
		// The second headlight press raises the light to height 12 and turns the button blue; the
		// third turns the headlights off.
		Assert.Equal(12, Find("Iveco/HeadLight/Light").transform.localPosition.y);
		Assert.Equal("headlightBlue", Get<Image>("UI/Header/HeadLight").overrideSprite.name);
		Click("headlight");
		Assert.False(Shown("Iveco/HeadLight"));
		Click("closeNav");
		// Closing navigation moves its panel and hides the nav camera. It saves "True" so the
		// choice persists.
		Assert.Equal(new Vector2(-63.8f, -118.9f), Get<RectTransform>("UI/Controls/Navigation").anchoredPosition);
		Assert.False(Shown("InGame/NavCam"));
		Assert.Equal("True", PlayerPrefs.GetString("navClosed"));
		Click("closeNav");
		Assert.True(Shown("InGame/NavCam"));
		Click("changeNavZoom");
		Assert.Equal(200, Get<Camera>("InGame/NavCam").orthographicSize);

		// Fog and ambient light are set by hand. After a frame the sky colour must match the
		// ambient light, and fog must still be on.
		RenderSettings.fog = true;
		RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.3f);
		Seconds(0.02f);
		Assert.True(RenderSettings.fog);
		Assert.Equal(RenderSettings.ambientLight, RenderSettings.ambientSkyColor);
		Vector3 toCamera = (Vector3.zero - Find("MapParis/Tanker/Canvas").transform.position).normalized;
		// The trailer's info canvas must face the camera at the origin: its forward axis matches
		// the direction toward it within 0.001.
		Assert.True(Vector3.Distance(toCamera, Find("MapParis/Tanker/Canvas").transform.rotation * new Vector3(0, 0, 1)) < 0.001f);

		Application.LoadLevel("TruckSelect");
		Seconds(0.02f);
		// A 10-pixel horizontal drag in the showroom must turn the camera to 24 degrees of yaw;
		// the 3 is decimal places.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) } };
		Seconds(0.02f);
		Assert.Equal(24, Find("MainCamera").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void PauseMenuShowsTheJobAndResumes()
	{
		Drive();
		TakeJob("Container");
		// Escape is held for a few frames and then released, so the pause menu opens once and is
		// not toggled again.
		Input.keys.Add(KeyCode.Escape);
		Seconds(0.06f);
		Input.keys.Remove(KeyCode.Escape);

		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<AudioSource>("Iveco/ReverseSound").mute);
		Assert.Equal("Balance : $ 50,000", TextOf("UI/Pause/Window/Content/Balance"));
		Assert.Equal(new Vector2(-120, 40), Get<RectTransform>("Map/Canvas/Truck").anchoredPosition);
		Assert.Equal("Destination : Berlin", TextOf("UI/Pause/Window/Content/CurrentJob/Job/Destination"));
		// The cancel fee of 6,250 is half of the 12,500 Container job value.
		Assert.Equal("Cancel Job (Will Cost $6,250)", TextOf("UI/Pause/Window/Content/CurrentJob/Job/Cancel/Text"));
		Assert.True(Shown("Map/Canvas/Berlin/pin1"));
		Assert.True(Shown("Map/Paths/Paris"));
		// Only the Paris path is drawn on the pause map, not the connection between cities.
		Assert.False(Shown("Map/Paths/Connection"));
		Assert.False(Shown("UI/Controls"));
		Send("Functions/PauseMenu", "OnClick", "continue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("UI/Pause"));
		Assert.False(Shown("Map"));
		Assert.False(Get<AudioSource>("Iveco/ReverseSound").mute);
		Send("Functions/PauseMenu", "OnClick", "mainMenu");
		Assert.Equal("Welcome", Application.loadedLevelName);
	}

	[Fact]
	public void ColourButtonPaintsTheSelectedTruck()
	{
		Application.LoadLevel("TruckSelect");
		Send("UI/Colors/Blue", "OnClick");

		// The colour is saved as red:green:blue under the truck name plus "Color". The same values
		// must be on the truck's material loaded through Resources.
		Assert.Equal("0:0.3:0.9", PlayerPrefs.GetString("RenaultColor"));
		Assert.Equal(new Color(0, 0.3f, 0.9f), ((Material)Resources.Load("TirMaterial/Renault")).GetColor("_Color"));
	}
}
