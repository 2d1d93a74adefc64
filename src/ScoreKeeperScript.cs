using UnityEngine;

public class ScoreKeeperScript : MonoBehaviour {

	// add the points earned to the total and keep the level's best score
	public void saveScore(int score){
		PlayerPrefs.SetInt ("totalScore", getScore () + score);

		string levelKey = "level" + Application.loadedLevel;
		if (score > PlayerPrefs.GetInt (levelKey, 0))
			PlayerPrefs.SetInt (levelKey, score);
	}

	public int getScore(){
		return PlayerPrefs.GetInt ("totalScore", 0);
	}
}
