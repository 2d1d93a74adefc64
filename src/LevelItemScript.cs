using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class LevelItemScript : MonoBehaviour {
	public int levelId;
	public int chapterId;
	public Sprite levelSprite;
	public int price2Unlock;
	public Image cover;
	public Text title;
	public Text price;
	public GameObject lockIcon;
	public GameObject unlock;
	
	private bool unlocked;
	private int maxLevelUnlocked;
	private int totalpoints;
	// Use this for initialization
	public void Start () {

	}

	public void FixedUpdate(){
		maxLevelUnlocked = PlayerPrefs.GetInt ("maxUnlockedLevel", 1);	// the first level is by default unlocked
		totalpoints = PlayerPrefs.GetInt ("totalScore", 0);
		
		if (levelId == 1 && chapterId == 1) 
			unlocked = true;
		else
			unlocked = maxLevelUnlocked >= (levelId + 10 * (chapterId-1)) ? true : false;
		
		cover.sprite = levelSprite;
		title.text = "Level " + levelId;
		lockIcon.SetActive (!unlocked);
		
		if(maxLevelUnlocked == (levelId + 10 * (chapterId-1))-1){
			unlock.SetActive(true);
			unlock.GetComponent<Button>().onClick.RemoveAllListeners();
			unlock.GetComponent<Button>().onClick.AddListener(() =>
			{
				Unlock();
			});
			
			
			price.text = price2Unlock.ToString();
		} else {
			unlock.SetActive (false);
		}
	}

	public void OnClick () {
		GetComponent<AudioSource>().Play ();
		if (unlocked) {
			string lvlStr = "level" + (levelId + 10 * (chapterId-1));
			Debug.Log(lvlStr);
			Application.LoadLevel(lvlStr);
		}
	}

	public void Unlock(){
		GetComponent<AudioSource>().Play ();
		if (!unlocked && totalpoints >= price2Unlock) {
			unlocked = true;
			totalpoints -= price2Unlock;
			PlayerPrefs.SetInt ("totalScore", totalpoints);
			
			maxLevelUnlocked++;
			PlayerPrefs.SetInt ("maxUnlockedLevel", maxLevelUnlocked);
			// show in main menu
			MainMenuScript mainmenu = FindObjectOfType<MainMenuScript>();
			mainmenu.TotalPointsText.text = totalpoints.ToString ();
		}
		
	}
}
