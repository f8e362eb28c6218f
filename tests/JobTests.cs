using UnityEngine;
using Xunit;

/// <summary>One short test a job of the game, run through its scenes as a player runs it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void WelcomeShowroomShowsTheSavedTruckHitchedToTheJobTrailer()
	{
		PlayerPrefs.SetString("Truck", "Renault");
		PlayerPrefs.SetString("CurrentJob", "Timber|1|Paris|15000|Berlin|A");
		PlayerPrefs.SetFloat("Volume", 0.4f);
		PlayerPrefs.SetInt("ads", 0);
		Application.LoadLevel("Welcome");

		Assert.Same(Get<Rigidbody>("Timber"), Get<CharacterJoint>("Renault").connectedBody);
		Assert.Equal(11.51f, Find("shadow").transform.position.x);
		Assert.Equal(0.4f, AudioListener.volume);
		Assert.Equal(new Vector2(0, -50), Get<RectTransform>("WelcomeScreen/UI/Play").anchoredPosition);
		float roadStart = Find("road").transform.position.x;
		Seconds(1.5f);
		Assert.NotNull(Get<Spin>("Renault/wheels/fr/tire"));
		Assert.True(Find("road").transform.position.x > roadStart);
		Seconds(5);
		Assert.NotNull(GameObject.Find("road(Clone)"));
		Assert.True(Find("MainCamera").transform.position.x >= -4.42f);
	}
}
