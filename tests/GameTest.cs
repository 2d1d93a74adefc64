using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine stand-in keeps one scene and one PlayerPrefs: tests run one at a time
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the example does, with no saved data, and taps through it.
public abstract class GameTest {
	protected StringWriter log = new StringWriter ();

	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		System.Console.SetOut (log);
	}

	protected static void Play (params string[] commands) {
		Program.Open ();
		foreach (string command in commands)
			Program.Command (command);
	}

	protected static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}

	protected static GameObject Item (string list, int n, string part = null) {
		return Program.Item (list, n, part);
	}
}
