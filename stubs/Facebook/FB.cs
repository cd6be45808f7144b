// Stand-in for the Facebook SDK: no network; Init calls back at once and app events are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FB
{
	public static void Init(Action onInitComplete)
	{
		Debug.Log("facebook: init");
		onInitComplete();
	}

	public static void ActivateApp()
	{
		Debug.Log("facebook: app activated");
	}

	public static class AppEvents
	{
		public static void LogEvent(string logEvent, float valueToSum, Dictionary<string, object> parameters = null)
		{
			string details = parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}";
			Debug.Log("facebook event: " + logEvent + " = " + valueToSum + details);
		}
	}
}
