// Stand-in for Everyplay, a game-video recording and sharing service: it only keeps whether it records,
// and logs that sharing opened.
using UnityEngine;

public static class Everyplay {
	public static bool IsRecording;

	public static void StopRecording () {
		IsRecording = false;
	}

	public static void StartRecording () {
		IsRecording = true;
	}

	public static void ShowSharingModal () {
		Debug.Log ("Everyplay: sharing opened");
	}
}
