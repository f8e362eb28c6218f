using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with the example's scenes, sets prefs as its input, drives the
/// game's scripts as a player would and reads what the player sees. What the scripts throw fails it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset();
		Scenes.Register();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	protected static void Seconds(float seconds)
	{
		Program.Frames((int)Math.Round(seconds / Program.Step));
	}

	/// <summary>Starts the Level scene past the tutorial and runs its first frame.</summary>
	protected static void Drive()
	{
		PlayerPrefs.SetInt("Tut", 1);
		Application.LoadLevel("Level");
		Seconds(0.02f);
	}

	/// <summary>Drives up to a job trailer of the loaded map and hitches it.</summary>
	protected static void TakeJob(string trailer)
	{
		Contact("enter", "Iveco/TrailerConnect", "Map" + PlayerPrefs.GetString("CurrentMap") + "/" + trailer + "/TrailerConnect");
		Click("trailer");
	}

	protected static void Contact(string kind, string path, string other)
	{
		Program.Contact(kind, Find(path), Find(other));
	}

	protected static void Click(string button)
	{
		Send("Functions/Buttons", "Click", button);
	}

	protected static GameObject Find(string path)
	{
		return Program.Find(path);
	}

	protected static T Get<T>(string path)
	{
		return Find(path).GetComponent<T>();
	}

	protected static void Send(string path, string method, object value = null)
	{
		Find(path).SendMessage(method, value);
	}

	protected static string TextOf(string path)
	{
		return Get<Text>(path).text;
	}

	protected static bool Shown(string path)
	{
		return Find(path).activeInHierarchy;
	}
}
