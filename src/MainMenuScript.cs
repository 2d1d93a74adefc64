using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
	public Text TotalPointsText;
	public LevelSelectScript levelSelect;

	// Use this for initialization
	void Start () {
		TotalPointsText.text = PlayerPrefs.GetInt ("totalScore", 0).ToString ();
	}

	// show the levels of the chapter
	public void chapterSelectAction(int chapterId){
		levelSelect.chapterId = chapterId;
		StartCoroutine (levelSelect.GenerateItems ());
	}
}
