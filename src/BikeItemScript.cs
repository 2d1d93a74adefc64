using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class BikeItemScript : MonoBehaviour {
	public int bikeId;
	public Sprite bikeSprite;
	public int price2Unlock;
	public Image bike;
	public Text price;
	public GameObject selected;
	public GameObject unlock;
	
	private int selectedBike;
	private int totalpoints;
	private bool unlocked;
	// Use this for initialization
	public void Start () {
	}

	public void FixedUpdate(){
		selectedBike = PlayerPrefs.GetInt ("selectedBike", 1);
		totalpoints = PlayerPrefs.GetInt("totalScore", 0);
		
		if (bikeId == 1)
			unlocked = true;
		else
			unlocked = PlayerPrefs.GetInt("unlockedBike"+bikeId, 0) == 1? true:false;
		
		bike.sprite = bikeSprite;
		price.text = price2Unlock.ToString ();
		
		selected.SetActive (false);
		price.gameObject.SetActive (false);
		unlock.SetActive (false);
		
		if (selectedBike == bikeId)
			selected.SetActive (true);
		if (!unlocked) {
			price.gameObject.SetActive (true);
			unlock.SetActive (true);
		}
	}

	public void OnClick () {
		if (unlocked) {
			GetComponent<AudioSource> ().Play ();
			selectedBike = bikeId;
			PlayerPrefs.SetInt ("selectedBike", bikeId);
			
			MenuBikeController mBike = FindObjectOfType<MenuBikeController>();
			mBike.showSelectedBike();
		}
	}

	public void Unlock(){
		GetComponent<AudioSource> ().Play ();
		if (!unlocked && totalpoints >= price2Unlock) {
			unlocked = true;
			totalpoints -= price2Unlock;
			PlayerPrefs.SetInt ("totalScore", totalpoints);
			PlayerPrefs.SetInt ("unlockedBike"+bikeId, 1);
			// show in main menu
			MainMenuScript mainmenu = FindObjectOfType<MainMenuScript>();
			mainmenu.TotalPointsText.text = totalpoints.ToString ();
		}
			
	}

}
