// Plain stand-ins of the services the game talks to: Google Analytics, the interstitial ad
// service and the story (scenario) player. None is rebuilt; each keeps and logs what it is asked.
using System.Collections.Generic;
using UnityEngine;

public class GAEvent
{
	public readonly string category, action;

	public GAEvent(string category, string action)
	{
		this.category = category;
		this.action = action;
	}
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();
	public readonly List<GAEvent> events = new List<GAEvent>();
	int dispatched;

	public void Add(GAEvent evt) { events.Add(evt); }

	public void Dispatch()
	{
		for (; dispatched < events.Count; dispatched++) Debug.Log("Analytics: " + events[dispatched].category + " " + events[dispatched].action);
	}
}

public static class AdInterstitial
{
	public static readonly List<string> asked = new List<string>();

	public static void Show(int interval, float rate)
	{
		asked.Add(interval + " " + rate);
		Debug.Log("Ad: interstitial " + interval + " " + rate);
	}
}

public static class ScenarioPlayer
{
	public static readonly List<string> messages = new List<string>();

	public static void Send(string message, int num)
	{
		messages.Add(message + " " + num);
		Debug.Log("Story player: " + message + " " + num);
	}
}
