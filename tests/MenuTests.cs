/*
 * Tests for the main menu that seed PlayerPrefs, call Play with optional tap commands, then check
 * the resulting UI objects, saved values and loaded scene. Program.Command sends further taps
 * within the same run, so each test chains steps that depend on the state left by the earlier
 * ones.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MenuShowsSavedPointsAndSelectedBike () {
		// Values are saved before Play so the menu starts from them.
		PlayerPrefs.SetInt ("totalScore", 700);
		PlayerPrefs.SetInt ("selectedBike", 3);
		Play ();
		Assert.Equal ("700", Text ("points"));
		Assert.True (Shown ("bike3"));
		Assert.False (Shown ("bike1"));
	}

	[Fact]
	public void GarageListsBikesWithSpriteMarkAndPrice () {
		Play ();
		// The garage holds three bikes, so a fourth entry is expected to be absent.
		Assert.Null (Item ("bikes", 4));
		Assert.Equal ("bike2", Item ("bikes", 2, "bike").GetComponent<Image> ().sprite.name);
		// With no saved selection, bike 1 is marked selected and needs no unlock button.
		Assert.True (Item ("bikes", 1, "selected").activeSelf);
		Assert.False (Item ("bikes", 1, "unlock").activeSelf);
		Assert.False (Item ("bikes", 2, "selected").activeSelf);
		Assert.Equal ("500", Item ("bikes", 2, "price").GetComponent<Text> ().text);
		Assert.True (Item ("bikes", 2, "unlock").activeSelf);
	}

	[Fact]
	public void TappingAnUnlockedBikeSelectsItAndALockedOneDoesNothing () {
		PlayerPrefs.SetInt ("unlockedBike2", 1);
		Play ("bike 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedBike"));
		Assert.True (Shown ("bike2"));
		Assert.False (Shown ("bike1"));
		Assert.True (Item ("bikes", 2, "selected").activeSelf);

		// Bike 3 was never unlocked, so this tap leaves the selection at 2.
		Program.Command ("bike 3");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedBike"));
	}

	[Fact]
	public void UnlockingABikeSpendsItsPriceOnlyWithEnoughPoints () {
		PlayerPrefs.SetInt ("totalScore", 600);
		// 600 points cannot buy bike 3, but bike 2 costs 500, leaving 600 - 500 = 100.
		Play ("unlock bike 3");
		Assert.Equal (600, PlayerPrefs.GetInt ("totalScore"));
		Assert.False (PlayerPrefs.HasKey ("unlockedBike3"));

		Program.Command ("unlock bike 2");
		Assert.Equal (100, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockedBike2"));
		Assert.Equal ("100", Text ("points"));
		Assert.False (Item ("bikes", 2, "unlock").activeSelf);
	}

	[Fact]
	public void TappingAnUnlockedChapterListsItsLevels () {
		// A maximum of 10 keeps chapter 3 locked, so its tap leaves the chapter 1 levels listed,
		// while chapter 2 opens with ten levels.
		PlayerPrefs.SetInt ("maxUnlockedLevel", 10);
		Play ("chapter 3");
		Assert.True (Item ("chapters", 3, "lock").activeSelf);
		Assert.Equal (1, Item ("levels", 1).GetComponent<LevelItemScript> ().chapterId);

		Program.Command ("chapter 2");
		Assert.False (Item ("chapters", 2, "lock").activeSelf);
		Assert.Equal (2, Item ("levels", 1).GetComponent<LevelItemScript> ().chapterId);
		Assert.Equal (10, GameObject.Find ("levels").transform.childCount);
	}

	[Fact]
	public void ComingSoonCoverStaysHidden () {
		// Chapter 4 is the last of four entries, and its tap keeps chapter 1's levels.
		Play ("chapter 4");
		Assert.Equal (4, GameObject.Find ("chapters").transform.childCount);
		Assert.False (Item ("chapters", 4, "cover").activeSelf);
		Assert.False (Item ("chapters", 4, "lock").activeSelf);
		Assert.Equal (1, Item ("levels", 1).GetComponent<LevelItemScript> ().chapterId);
	}

	[Fact]
	public void LevelsShowTitleLockAndTheNextOnesUnlockButton () {
		// With level 3 the highest unlocked, only level 4 shows an unlock button, priced 300.
		PlayerPrefs.SetInt ("maxUnlockedLevel", 3);
		Play ();
		Assert.Equal ("Level 5", Item ("levels", 5, "title").GetComponent<Text> ().text);
		Assert.False (Item ("levels", 3, "lock").activeSelf);
		Assert.True (Item ("levels", 4, "lock").activeSelf);
		Assert.True (Item ("levels", 4, "unlock").activeSelf);
		Assert.Equal ("300", Item ("levels", 4, "unlock").transform.Find ("price").GetComponent<Text> ().text);
		Assert.False (Item ("levels", 5, "unlock").activeSelf);
	}

	[Fact]
	public void TappingAnUnlockedLevelLoadsItsScene () {
		Play ("level 1");
		Assert.Equal ("level1", Application.loadedLevelName);

		PlayerPrefs.SetInt ("maxUnlockedLevel", 11);
		// Within chapter 2 the level is the item index plus ten, so level 2 means level 12, above
		// the saved 11, and nothing loads, while level 1 loads level11.
		Play ("chapter 2", "level 2");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Program.Command ("level 1");
		Assert.Equal ("level11", Application.loadedLevelName);
		Assert.Equal (11, Application.loadedLevel);
	}

	[Fact]
	public void UnlockingALevelSpendsItsPriceOnlyWithEnoughPoints () {
		PlayerPrefs.SetInt ("totalScore", 400);
		// 400 - 300 = 100 points remain and the maximum becomes 2; the 100 left cannot pay for
		// level 3.
		Play ("unlock level 2");
		Assert.Equal (100, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (2, PlayerPrefs.GetInt ("maxUnlockedLevel"));
		Assert.Equal ("100", Text ("points"));
		Assert.False (Item ("levels", 2, "lock").activeSelf);

		Program.Command ("unlock level 3");
		Assert.Equal (100, PlayerPrefs.GetInt ("totalScore"));
		Assert.Equal (2, PlayerPrefs.GetInt ("maxUnlockedLevel"));
	}

	[Fact]
	public void LevelSelectMenuOpensOneLockPerSavedLevelAndRefusesLevelsAbove () {
		// Three saved scores open locks 1 to 3, so level 4 can be entered but level 5 cannot.
		for (int level = 1; level <= 3; level++)
			PlayerPrefs.SetInt ("level" + level, 1200);
		Play ("select 1 5");
		Transform panel = Item ("levelSelectMenu1", 1).transform;
		Assert.Equal (1555.818f, panel.localPosition.x);
		Assert.False (panel.Find ("lock3").gameObject.activeSelf);
		Assert.True (panel.Find ("lock4").gameObject.activeSelf);
		Assert.Equal ("mainmenu", Application.loadedLevelName);

		Program.Command ("select 1 4");
		Assert.Equal ("level4", Application.loadedLevelName);
	}

	[Fact]
	public void ChapterTwoLevelSelectOpensLevel11OnlyOnceLevel10IsSaved () {
		// Level 11 stays closed until level 10 has a saved score, and even then level 12 does not
		// open.
		Play ("select 2 11");
		Assert.Equal ("mainmenu", Application.loadedLevelName);

		PlayerPrefs.SetInt ("level10", 1200);
		Play ("select 2 12");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Program.Command ("select 2 11");
		Assert.Equal ("level11", Application.loadedLevelName);
	}
}
