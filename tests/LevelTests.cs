/*
 * Plays a level through the host's commands from empty saved data and checks the timer, pause,
 * scoring, unlocking, crashing, the buttons and recording. GameTest's constructor clears
 * PlayerPrefs and resets timeScale before each test. Everyplay's static flag is not reset, so a
 * test that checks it sets it first.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	[Fact]
	public void ScoreStepsDownWithTime () {
		Play ("level 1", "go", "wait 45", "finish");
		Assert.Equal ("1000", Text ("score"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed () {
		Play ("level 1", "go", "wait 3", "pause", "wait 5");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("pausePanel"));
		Assert.Equal ("00:03:01", Text ("time"));

		Program.Command ("resume");
		Program.Command ("wait 2");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("pausePanel"));
		Assert.Equal ("00:05:01", Text ("time"));
	}

	[Fact]
	public void FinishingSavesTheScoreAndUnlocksTheNextLevel () {
		Play ("level 1", "go", "wait 15", "finish");
		Assert.True (Shown ("gameOverPanel"));
		Assert.Equal ("00:15:00", Text ("theTime"));
		Assert.Equal ("1200", Text ("score"));
		Assert.Equal ("1200", Text ("theBestScore"));
		Assert.Equal (1200, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (1200, PlayerPrefs.GetInt ("level1"));
		Assert.Equal (2, PlayerPrefs.GetInt ("maxUnlockedLevel"));
		Assert.True (Shown ("next"));
	}

	[Fact]
	public void LastLevelHasNoNextButton () {
		// Set before Play, so the menu already treats every level as unlocked when it builds.
		PlayerPrefs.SetInt ("maxUnlockedLevel", 30);
		// Chapter 3's tenth level loads scene index 30, the last in the scene list, so no next
		// level exists.
		Play ("chapter 3", "level 10", "go", "finish");
		Assert.Equal ("level30", Application.loadedLevelName);
		Assert.True (Shown ("gameOverPanel"));
		Assert.False (Shown ("next"));
	}

	[Fact]
	public void CrashFreesTheRiderAndShowsGameOverOnceWithNothingSaved () {
		Play ("level 1", "go", "wait 1", "crash");
		Assert.True (Object.FindObjectOfType<BikeController> ().crashed);
		Assert.Equal ("rider", Object.FindObjectOfType<tk2dTileMapDemoFollowCam> ().target.gameObject.name);
		Assert.False (GameObject.Find ("rider").GetComponent<BoxCollider2D> ().isTrigger);
		Assert.False (GameObject.Find ("arm").GetComponent<BoxCollider2D> ().isTrigger);
		Assert.True (GameObject.Find ("pider").GetComponent<HingeJoint2D> ().enabled);
		Assert.False (GameObject.Find ("rider").GetComponent<HingeJoint2D> ().enabled);
		Assert.True (GameObject.Find ("arm").GetComponent<HingeJoint2D> ().enabled);
		Assert.False (GameObject.Find ("arm").GetComponent<SpringJoint2D> ().enabled);

		// Together the two waits show that the game-over panel comes between about 1.9 and 2.9 s
		// of game time after the crash frame.
		Program.Command ("wait 1.9");
		Assert.False (Shown ("gameOverPanel"));
		Program.Command ("wait 1");
		Assert.True (Shown ("gameOverPanel"));
		Assert.Equal ("00:01:00", Text ("time"));
		Assert.False (Shown ("next"));
		Assert.False (PlayerPrefs.HasKey ("totalScore"));
		Assert.False (PlayerPrefs.HasKey ("level1"));
		Assert.False (PlayerPrefs.HasKey ("maxUnlockedLevel"));
		// Debug.Log writes to the console, which GameTest redirects into log, so one match means
		// the ad call ran once.
		Assert.Single (Regex.Matches (log.ToString (), "interstitial"));
	}

	[Fact]
	public void CrashByCollisionAloneStopsTheTimerAndShowsGameOver () {
		Play ("level 1", "go", "wait 1");
		// Sends only the collision, without the trigger message that the crash command sends
		// first.
		GameObject.Find ("rider").SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find ("ground") });
		Program.Command ("wait 3");
		Assert.True (Shown ("gameOverPanel"));
		Assert.Equal ("00:01:00", Text ("theTime"));
	}

	[Fact]
	public void ButtonsReloadTheLevelLoadTheNextAndTheMenu () {
		Play ("level 1", "go", "wait 1", "finish", "next");
		Assert.Equal ("level2", Application.loadedLevelName);

		SceneConrtoller before = Object.FindObjectOfType<SceneConrtoller> ();
		Program.Command ("repeat");
		Assert.Equal ("level2", Application.loadedLevelName);
		// Repeat rebuilds the scene, so the controller found afterwards is a new object.
		Assert.NotSame (before, Object.FindObjectOfType<SceneConrtoller> ());

		Program.Command ("menu");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartRestartsRecordingAndShareOpensSharing () {
		// Stopped first, so a true flag afterwards shows that starting the level turned recording
		// on again.
		Everyplay.StopRecording ();
		Play ("level 1", "finish", "share");
		Assert.True (Everyplay.IsRecording);
		Assert.Contains ("Everyplay: sharing opened", log.ToString ());
	}
}
