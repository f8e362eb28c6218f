/*
 * Checks game rules as xUnit facts that seed PlayerPrefs, start a scene through the inherited
 * helpers, click buttons or send messages, advance time, and then assert on saved prefs, UI text,
 * slider values, object positions and the call strings recorded on
 * GooglePlayManager.instance.Calls. Most facts write their prefs before Drive or a level load,
 * because those seeded values are the inputs the assertions follow. The last two facts need no
 * scene and test the time-of-day parameter classes and MouseOrbit.ClampAngle directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Puts the current tanker at x -50 and the given z, then reports a "stay" contact between the
	/// park spot and the tanker's collider, so z alone sets how well it is parked; z 52.7 reads as
	/// 93 percent and z 50 completes the job.
	/// </summary>
	static void Park(float z)
	{
		Find("Tanker(Current)").transform.position = new Vector3(-50, 0, z);
		Contact("stay", "MapParis/ParkSpot", "Tanker(Current)/Collider");
	}

	[Fact]
	public void ParkingNeedsAHitchedTrailerAndNinetyEightPercentAndPaysLessCargoDamage()
	{
		// With ads set to 0, the finished job must not show UI/AdContinue and must leave timeScale
		// at 1; the next fact does not set this pref and expects the ad prompt and a paused game.
		PlayerPrefs.SetInt("ads", 0);
		Drive();
		TakeJob("Tanker");
		Click("trailer");
		Park(50);
		// The preceding Click("trailer") unhitches the trailer, so this park attempt only produces
		// the message and not a delivery.
		Assert.Equal("Well, I can't see a trailer?", TextOf("UI/Message/Text"));
		Click("trailer");
		PlayerPrefs.SetFloat("TrailerDamage", 0.8f);
		Park(51);
		// Parking at 93 percent is below the 98 percent the rule needs, so after two seconds no
		// completion window appears and CurrentJob is still set.
		Park(52.7f);
		Assert.Equal("% 93", TextOf("UI/Park/Slider/Handle/Text"));
		Assert.Equal(0.93f, Get<Slider>("UI/Park/Slider").value);
		Seconds(2);
		Assert.False(Shown("UI/Park/Completed"));
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("CurrentJob"));

		Park(50);
		Seconds(2.1f);
		// The damage value of 0.8 seeded above is what leads to the $800 deduction, and
		// TrailerDamage is reset to 1 once the job completes.
		Assert.Equal("Job completed!\n You have earned $7,200\n$800 subtracted due to damage", TextOf("UI/Park/Completed/Window/Content/Text"));
		Assert.Equal(57200f, PlayerPrefs.GetFloat("Money"), 0);
		Assert.Equal(1f, PlayerPrefs.GetFloat("TrailerDamage"));
		Assert.False(Shown("UI/AdContinue"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DeliveriesCountTowardAchievementsUpToTheirLimits()
	{
		// A saved sign-in makes the delivery record achievement and leaderboard calls, and the
		// CompletedJobs count moves from 10 to 11.
		PlayerPrefs.SetFloat("IsPlayConnected", 1);
		PlayerPrefs.SetInt("CompletedJobs", 10);
		Drive();
		TakeJob("Tanker");
		Park(50);
		Seconds(2.1f);

		Assert.Equal(11, PlayerPrefs.GetInt("CompletedJobs"));
		Assert.Equal(1, PlayerPrefs.GetInt("DamageAch"));
		Assert.Equal(new[] { "IncrementAchievementById YOUR_TRAVELER_ACHIEVEMENT_ID 1", "UnlockAchievementById YOUR_NO_DAMAGE_ACHIEVEMENT_ID",
			"IncrementAchievementById YOUR_50_JOBS_ACHIEVEMENT_ID 1", "SubmitScoreById YOUR_MONEY_LEADERBOARD_ID 58000000000" }, GooglePlayManager.instance.Calls);
		Assert.True(Shown("UI/AdContinue"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void CancellingAJobCostsHalfItsValueAndRemovesItsTrailer()
	{
		Drive();
		TakeJob("Container");
		Click("trailer");
		Send("Functions/PauseMenu", "OnClick", "pause");
		Send("Functions/PauseMenu", "OnClick", "cancelJob");
		// Unity destroys objects at the end of a frame, so one short step is needed before the
		// trailer can be found missing.
		Seconds(0.02f);
		Assert.Null(GameObject.Find("Container(Current)"));
		Assert.Equal(43750f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal("Balance : $ 43,750", TextOf("UI/Pause/Window/Content/Balance"));
		Assert.True(Shown("UI/Pause/Window/Content/CurrentJob/NoJob"));
		Send("Functions/PauseMenu", "OnClick", "continue");

		// Balances of 43,750 and then 39,750 mean this second cancellation takes 4,000, half of
		// what the test's name implies is an 8,000 job.
		TakeJob("Tanker");
		Send("Functions/PauseMenu", "OnClick", "pause");
		Send("Functions/PauseMenu", "OnClick", "cancelJob");
		Send("Functions/PauseMenu", "OnClick", "continue");
		Seconds(0.02f);
		Assert.Null(GameObject.Find("Tanker(Current)"));
		// Cancelling also removes the park spot, rehooks the joint to tow_ConnectionPoint, hides
		// the route and clears CurrentJob.
		Assert.Null(Find("MapParis").transform.Find("ParkSpot"));
		Assert.Equal("tow_ConnectionPoint", Get<CharacterJoint>("Iveco").connectedBody.name);
		Assert.False(Shown("MapParis/Nav/Road2"));
		Assert.Equal(39750f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("CurrentJob"));
	}

	[Fact]
	public void AnUnknownMapFallsBackToParisAndTheStartPointServesTheDestination()
	{
		PlayerPrefs.SetString("CurrentMap", "Atlantis");
		PlayerPrefs.SetString("LastPosition", "1:0:1:0:0:0");
		// The job string is split on '|' into type, JobID, To, JobValue, From and ParkSpot, as the
		// assertion below on Container(Current) shows field by field.
		PlayerPrefs.SetString("CurrentJob", "Container|1|Berlin|12500|Paris|A");
		PlayerPrefs.SetFloat("TrailerDamage", 0.6f);
		Drive();

		Assert.Equal("Paris", PlayerPrefs.GetString("CurrentMap"));
		// The trailer ends up at (100,0,0) instead of the saved LastPosition, and the second Drive
		// shows the same spot is used when LastPosition is empty.
		Assert.Equal(new Vector3(100, 0, 0), Find("Container(Current)").transform.position);
		Job job = Get<Job>("Container(Current)");
		Assert.Equal(new object[] { 1, "Berlin", 12500, "Paris", "A", true }, new object[] { job.JobID, job.To, job.JobValue, job.From, job.ParkSpot, job.IsCurrent });
		Assert.Same(Get<Rigidbody>("Container(Current)"), Get<CharacterJoint>("Iveco").connectedBody);
		Assert.Equal(0.6f, Get<Slider>("UI/Header/GasAndDamage/TrailerHealth").value);
		Assert.True(Shown("MapParis/Nav/Road1"));
		Assert.Equal("Deliver trailer to Berlin", TextOf("UI/Message/Text"));

		// Reloading the Welcome scene resets the scene before the second Drive.
		Application.LoadLevel("Welcome");
		PlayerPrefs.SetString("LastPosition", string.Empty);
		Drive();
		Assert.Equal(new Vector3(100, 0, 0), Find("Container(Current)").transform.position);
	}

	[Fact]
	public void RescuePutsTheRigOnAStartPointServingTheDestination()
	{
		Drive();
		TakeJob("Tanker");
		// With the trailer still attached, rescue puts the trailer at the origin and the truck
		// seven units ahead on z, then resumes time.
		Find("Iveco").transform.position = new Vector3(90, 0, 0);
		Send("Functions/PauseMenu", "OnClick", "pause");
		Send("Functions/PauseMenu", "OnClick", "rescue");
		Assert.Equal(Vector3.zero, Find("Tanker(Current)").transform.position);
		Assert.Equal(new Vector3(0, 0, 7), Find("Iveco").transform.position);
		Assert.Equal(1, Time.timeScale);

		// Once the trailer is unhitched, only the truck moves: from (10,0,0) to the origin and
		// from (95,0,3) to (100,0,0).
		Click("trailer");
		Find("Iveco").transform.position = new Vector3(10, 0, 0);
		Send("Functions/PauseMenu", "OnClick", "pause");
		Send("Functions/PauseMenu", "OnClick", "rescue");
		Assert.Equal(Vector3.zero, Find("Iveco").transform.position);
		Find("Iveco").transform.position = new Vector3(95, 0, 3);
		Send("Functions/PauseMenu", "OnClick", "pause");
		Send("Functions/PauseMenu", "OnClick", "rescue");
		Assert.Equal(new Vector3(100, 0, 0), Find("Iveco").transform.position);
	}

	[Fact]
	public void ADroppedTrailerIsRebuiltClearOfOthersOnItsMapOrReportedLeftOnAnother()
	{
		PlayerPrefs.SetString("CurrentJob", "Tanker|2|Paris|8000|Paris|B");
		PlayerPrefs.SetString("LastTrailerPosition", "3:0:8:0:90:0");
		PlayerPrefs.SetString("LastPosition", "1:0:1:0:0:0");
		PlayerPrefs.SetString("TrailerMap", "Paris");
		Drive();
		GameObject trailer = Find("Tanker(Current)");
		// The saved z of 8 comes back as 17, which the test's name puts down to moving the trailer
		// clear of others, and the 90 in the saved string comes back as the y rotation.
		Assert.Equal(new Vector3(3, 0, 17), trailer.transform.position);
		Assert.Equal(90, trailer.transform.eulerAngles.y, 3);
		Assert.Equal("tow_ConnectionPoint", Get<CharacterJoint>("Iveco").connectedBody.name);
		Assert.False(Shown("Tanker(Current)/Canvas"));
		Assert.Equal("Connect trailer and deliver to Park Spot", TextOf("UI/Message/Text"));

		// When TrailerMap names a different map, no trailer is built and the message names that
		// map.
		PlayerPrefs.SetString("TrailerMap", "Berlin");
		Drive();
		Assert.Null(GameObject.Find("Tanker(Current)"));
		Assert.Equal("You have left the trailer at Berlin", TextOf("UI/Message/Text"));
	}

	[Fact]
	public void DamageSnapsToZeroBelowPointZeroSixIsHarmlessOnTheRoadAndTheRescuesRefill()
	{
		PlayerPrefs.SetFloat("TruckDamage", 0.2f);
		PlayerPrefs.SetFloat("Fuel", 10);
		Drive();
		Assert.Equal(0.06f, Get<Slider>("UI/Header/GasAndDamage/Gas").value);
		// A 300-point hit on the Road layer leaves truck health at 0.2, while a 43-point hit on
		// Default takes it to 0 and opens the damage window.
		Program.Hit(Find("Iveco"), 300, "Road");
		Assert.Equal(0.2f, Get<Slider>("UI/Header/GasAndDamage/Health").value);
		TakeJob("Container");
		Seconds(0.02f);
		Program.Hit(Find("Container(Current)"), 30, "Default");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("TrailerDamage"), 4);
		Assert.False(Shown("UI/DamagedAndGasFinished"));
		Program.Hit(Find("Iveco"), 43, "Default");
		Assert.Equal(0, Get<Slider>("UI/Header/GasAndDamage/Health").value);
		Assert.True(Shown("UI/DamagedAndGasFinished"));
		Click("resqueDamage");

		// Emptying the tank triggers the out-of-gas window and pauses time on the next step; the
		// gas rescue fills it to 400, charges money and resumes time.
		Get<FuelTank>("Iveco/FuelTank").currentFuel = 0;
		Seconds(0.02f);
		Assert.Equal("Out of Gas", TextOf("UI/DamagedAndGasFinished/Window/Title/Text"));
		Assert.True(Shown("UI/DamagedAndGasFinished/Window/RescueGas"));
		Assert.Equal(0, Time.timeScale);
		Click("resqueGas");
		Assert.Equal(400, Get<FuelTank>("Iveco/FuelTank").currentFuel);
		Assert.Equal(44500f, PlayerPrefs.GetFloat("Money"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NavigationPanelKeepsItsFoldAndZoomsThroughThreeSizes()
	{
		PlayerPrefs.SetString("navClosed", "True");
		Drive();
		// A stored "True" keeps the nav camera hidden and the arrow sprite pointing right, and it
		// takes two closeNav clicks before the camera shows again.
		Assert.False(Shown("InGame/NavCam"));
		Assert.Equal("navArrowRight", Get<Image>("UI/Controls/Navigation/border/closeNav/Button").overrideSprite.name);
		Click("closeNav");
		Assert.False(Shown("InGame/NavCam"));
		Click("closeNav");
		Assert.True(Shown("InGame/NavCam"));
		// Each click steps the saved zoom through 200, 300 and 400; a click with 250 stored then
		// leaves the orthographic size at 250.
		foreach (int zoom in new[] { 200, 300, 400 })
		{
			Click("changeNavZoom");
			Assert.Equal(zoom, PlayerPrefs.GetInt("NavZoom"));
		}
		PlayerPrefs.SetInt("NavZoom", 250);
		Click("changeNavZoom");
		Assert.Equal(250, Get<Camera>("InGame/NavCam").orthographicSize);
	}

	[Fact]
	public void BuyingTheLastTruckWhileSignedInUnlocksTheAchievementAndMessagesHideInTime()
	{
		PlayerPrefs.SetFloat("IsPlayConnected", 1);
		PlayerPrefs.SetString("BuyIveco", "true");
		PlayerPrefs.SetFloat("Money", 100000);
		Application.LoadLevel("TruckSelect");
		Send("Functions/Buttons", "Click", "buy");
		// The first purchase makes no Play call; only after ChangeTruck(true) does a purchase
		// unlock the achievement and set KingOfRoad.
		Assert.Empty(GooglePlayManager.instance.Calls);
		Send("Trucks", "ChangeTruck", true);
		PlayerPrefs.SetFloat("Money", 100000);
		Send("Functions/Buttons", "Click", "buy");

		Assert.Equal(new[] { "UnlockAchievementById ACHIEVEMENT_ID_PLACEHOLDER" }, GooglePlayManager.instance.Calls);
		Assert.Equal(1, PlayerPrefs.GetInt("KingOfRoad"));
		// The message is still visible at 4.9 seconds and hidden by 5.1 seconds.
		Seconds(4.9f);
		Assert.True(Shown("UI/Message"));
		Seconds(0.2f);
		Assert.False(Shown("UI/Message"));
	}

	[Fact]
	public void ASavedSignInConnectsOnStartAndSocialSignInIsRemembered()
	{
		PlayerPrefs.SetFloat("IsPlayConnected", 1);
		Application.LoadLevel("Welcome");
		// A single short step is enough for the saved sign-in to fill in the profile name.
		Seconds(0.02f);
		Assert.Equal("Player", TextOf("WelcomeScreen/UI/Play/Profile/Name"));
		Send("WelcomeScreen/UI/Welcome/Leaderboard", "OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Signed"));
	}

	[Fact]
	public void TimeOfDayDatesRollOverAndWorldValuesAreClamped()
	{
		TOD_CycleParameters cycle = new TOD_CycleParameters { Year = 2000, Month = 13, Day = 1, Hour = 25 };
		// Month 13 and hour 25 carry over to 2 January 2001 at 01:00, and CheckRange writes those
		// carried values back into the fields.
		Assert.Equal(new DateTime(2001, 1, 2, 1, 0, 0), cycle.DateTime);
		cycle.CheckRange();
		Assert.Equal(new object[] { 2001, 1, 2, 1f }, new object[] { cycle.Year, cycle.Month, cycle.Day, cycle.Hour });
		cycle.DateTime = new DateTime(2000, 6, 15, 13, 30, 0);
		Assert.Equal(13.5f, cycle.Hour);
		cycle.Ticks = new DateTime(2010, 3, 4).Ticks;
		Assert.Equal(2010, cycle.Year);
		cycle.Year = 0;
		// Year 0 is not a valid DateTime, so reading the property has to throw.
		Assert.Throws<ArgumentOutOfRangeException>(() => cycle.DateTime);

		TOD_WorldParameters world = new TOD_WorldParameters { Longitude = 190, Latitude = -100 };
		// Longitude 190 is clamped to 180 and latitude -100 to -90.
		world.CheckRange();
		Assert.Equal(180, world.Longitude);
		Assert.Equal(-90, world.Latitude);
	}

	[Fact]
	public void OrbitAnglesWrapOnceThenClamp()
	{
		// Only one full turn of 360 is removed before clamping: 370 becomes 10, 730 becomes 370
		// and is clamped to 80, and -370 becomes -10.
		Assert.Equal(10, MouseOrbit.ClampAngle(370, -20, 80));
		Assert.Equal(80, MouseOrbit.ClampAngle(730, -20, 80));
		Assert.Equal(-10, MouseOrbit.ClampAngle(-370, -20, 80));
	}
}
