// Sign-in stand-in for the play-services plug-in (sign-in, achievements, leaderboards): connecting
// succeeds at once with a placeholder player, and every achievement, score and screen call is kept in
// Calls so a run can print it. No service is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public CEvent(object data)
		{
			this.data = data;
		}

		public object data { get; private set; }
	}
}

/// <summary>One instance of T, made on first use on its own object that outlives scene loads, with
/// named event listeners.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T made;
	readonly List<KeyValuePair<string, Delegate>> listeners = new List<KeyValuePair<string, Delegate>>();

	public static T instance
	{
		get
		{
			if (made == null)
			{
				made = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(made);
			}
			return made;
		}
	}

	public void addEventListener(string eventName, Action listener)
	{
		listeners.Add(new KeyValuePair<string, Delegate>(eventName, listener));
	}

	public void addEventListener(string eventName, Action<UnionAssets.FLE.CEvent> listener)
	{
		listeners.Add(new KeyValuePair<string, Delegate>(eventName, listener));
	}

	/// <summary>Removes one registration of the listener for that event.</summary>
	public void removeEventListener(string eventName, Action listener)
	{
		listeners.Remove(new KeyValuePair<string, Delegate>(eventName, listener));
	}

	public void removeEventListener(string eventName, Action<UnionAssets.FLE.CEvent> listener)
	{
		listeners.Remove(new KeyValuePair<string, Delegate>(eventName, listener));
	}

	protected void dispatch(string eventName, object data = null)
	{
		foreach (KeyValuePair<string, Delegate> l in listeners.ToArray())
		{
			if (l.Key != eventName)
				continue;
			if (l.Value is Action)
				((Action)l.Value)();
			else
				((Action<UnionAssets.FLE.CEvent>)l.Value)(new UnionAssets.FLE.CEvent(data));
		}
	}
}

public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	GPConnectionState current = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state { get { return instance.current; } }

	public void connect()
	{
		current = GPConnectionState.STATE_CONNECTED;
		dispatch("player_connected");
	}
}

public class GooglePlayerTemplate
{
	public string name = "Player";
	public Texture2D icon = new Texture2D { name = "avatar" };
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public GooglePlayerTemplate player = new GooglePlayerTemplate();
	/// <summary>Every call made, in order, e.g. "IncrementAchievementById YOUR_10_JOBS_ACHIEVEMENT_ID 1".</summary>
	public readonly List<string> Calls = new List<string>();

	public void UnlockAchievementById(string achievementId) { Calls.Add("UnlockAchievementById " + achievementId); }
	public void IncrementAchievementById(string achievementId, int numsteps) { Calls.Add("IncrementAchievementById " + achievementId + " " + numsteps); }
	public void SubmitScoreById(string leaderboardId, long score) { Calls.Add("SubmitScoreById " + leaderboardId + " " + score); }
	public void ShowLeaderBoardById(string leaderboardId) { Calls.Add("ShowLeaderBoardById " + leaderboardId); }
	public void ShowAchievementsUI() { Calls.Add("ShowAchievementsUI"); }
}
