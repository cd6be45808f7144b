using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Drives the host the way a player does: boots it on a fresh PlayerPrefs file, waits, taps.
	/// </summary>
	static class Play
	{
		public static string Boot(string prefsFile = null)
		{
			Engine.Echo = false;
			prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Host.Boot(prefsFile, 1);
			return prefsFile;
		}

		/// <summary>
		/// From the start screen through the restart button into a run.
		/// </summary>
		public static void Run()
		{
			Boot();
			Do("tap Restart");
			Wait(1.6f);
			Assert.True(Engine.LoadedLevel == "Setup", string.Join("\n", Engine.Output));
		}

		public static void Do(string command)
		{
			Host.Execute(command);
		}

		public static void Wait(float seconds)
		{
			Engine.Run(seconds, Host.FramesPerSecond);
		}

		public static T Get<T>(string objectName) where T : class
		{
			return GameObject.Find(objectName).GetComponent<T>();
		}

		public static GameObject Dragon { get { return GameObject.FindWithTag("Player"); } }

		/// <summary>
		/// Holds the dragon where it is and out of the hazards' way, so a run lasts.
		/// </summary>
		public static void HoldDragon()
		{
			Dragon.rigidbody2D.isKinematic = true;
			Dragon.layer = Build.InvincibleLayer;
		}

		/// <summary>
		/// A coin, from the run's wall opening prefab, placed at the given point.
		/// </summary>
		public static GameObject Coin(Vector3 position)
		{
			GameObject opening = Get<HazardWallSpawner>("HazardPuzzleManager").wallOpeningPrefab;
			return ((GameObject)Object.Instantiate(opening, position, Quaternion.identity)).transform.Find("Coin").gameObject;
		}

		/// <summary>
		/// The names of the copies Instantiate makes from now on.
		/// </summary>
		public static List<string> Spawns()
		{
			var spawned = new List<string>();
			Engine.Instantiated += copy => spawned.Add(copy.name);
			return spawned;
		}

		public static int Count(string line)
		{
			return Engine.Output.FindAll(l => l.Contains(line)).Count;
		}
	}
}
