using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class ChapterItemScript : MonoBehaviour {
	public int chapterId;
	public Sprite chapterSprite;
	public MainMenuScript mainMenu;
	public Image chapterCover;
	public Text chapterTitle;
	public GameObject lockIcon;
	
	private bool unlocked;
	// Use this for initialization
	public void Start () {
		int maxLevelUnlocked = PlayerPrefs.GetInt ("maxUnlockedLevel", 1);	// the first level is by default unlocked
		
		unlocked = maxLevelUnlocked >= (10 * (chapterId - 1)) ? true : false;
		
		if (unlocked && chapterId != 0) { // chapter 0 is coming soon
			mainMenu = FindObjectOfType<MainMenuScript> ();
			Button button = GetComponent<Button> ();
			
			button.onClick.AddListener (() =>
			                            {
				mainMenu.chapterSelectAction (chapterId);
			});
		}
	}

	public void FixedUpdate () {
		if (chapterSprite != null) {
			chapterCover.sprite = chapterSprite;
			chapterTitle.text = "Chapter " + chapterId;
			lockIcon.SetActive (!unlocked);
		} else {
			chapterCover.gameObject.SetActive (false);
			lockIcon.gameObject.SetActive(false);
		}
	}

}
