using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class SceneConrtoller : MonoBehaviour {
	public Text guiTimeText;
	public Toggle pauseResume;
	public Text score;
	public Text theTime;
	public Text theBestScore;
	public ScoreKeeperScript scoreKeeper;
	public Button next;
	public GameObject gameOverPanel;
	public GameObject gamePausePanel;
	// Use this for initialization
	void Start () {
		Everyplay.StopRecording ();
		Everyplay.StartRecording ();
	}
	
	private float startTime;
	private bool gamePaused;
	private bool gameOver;
	public int maximumScore = 1200;
	public int maximumLevels = 30;
	private int endScore;
	private bool beginTimer;

	void Awake() {

    }

    // Update is called once per frame
    void Update () {
	}

	void FixedUpdate(){
		updateGUITime ();
	}

	void updateGUITime(){
		if (gameOver || !beginTimer)
			return;
		
		float t = Time.time - startTime;
		
		int minutes = (int) t / 60;
		int seconds = (int) t % 60;
		int fraction = (int) (t * 100) % 100;
		
		// update the label value
		guiTimeText.text = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

		calculateScore (minutes, seconds);
	}
	
	public void pauseResumeGame(){
		playClickSound ();
		Debug.Log("paused");
		gamePaused = !gamePaused;

		gamePausePanel.SetActive (gamePaused);
		// if the game is playing then set the time scale to 0 (stopping the game)
		// and show the panel
		// else resume the game
		if (gamePaused)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;

	}

	public void resumeGame(){
		pauseResume.isOn = true;
	}

	public void repeat(){
		Time.timeScale = 1;
		playClickSound ();
		Application.LoadLevel (Application.loadedLevelName);
	}

	
	public void goToMainMenu(){
		Time.timeScale = 1;
		Application.LoadLevel ("mainmenu");
	}

	public void showEveryplay(){
		Everyplay.ShowSharingModal ();
	}

	private void playClickSound(){
		GetComponent<AudioSource>().Play ();
	}

	public void showGameOver(bool fallen){
        AdNetworks.Instance.ShowInterstitial();
        //change the time to a string with the text and show the panel
        gameOver = true;
		gameOverPanel.SetActive (true);
		theTime.text = guiTimeText.text;

		if (!fallen) {
			if (Application.loadedLevel != maximumLevels)
				next.gameObject.SetActive (true);

			// unlock next level
			int maxLevelUnlocked = PlayerPrefs.GetInt("maxUnlockedLevel", 1);
			if(maxLevelUnlocked <= Application.loadedLevel)
				PlayerPrefs.SetInt("maxUnlockedLevel", Application.loadedLevel+1);

			// display the score
			score.text = string.Empty + endScore;
			
			// save the score
			scoreKeeper.saveScore(endScore);
		}

		// display the total score
		theBestScore.text = string.Empty + scoreKeeper.getScore ();
	}
	
	// calculate score end game
	private void calculateScore(int minutes, int seconds){
		int totalTime = (minutes*60) + seconds;	// in seconds
		
		if (totalTime < 20)
			endScore = maximumScore;
		
		if (totalTime > 20)
			endScore = maximumScore - 100;
		
		if (totalTime > 40)
			endScore = maximumScore - 200;
		
		if (totalTime > 50)
			endScore = maximumScore - 300;
		
		if (totalTime > 60)
			endScore = maximumScore - 400;
		
		if (totalTime > 70)
			endScore = maximumScore - 500;
		
		if (totalTime > 90)
			endScore = maximumScore - 600;
		
		if (totalTime > 100)
			endScore = maximumScore - 700;

		if (totalTime > 110)
			endScore = maximumScore - 800;
	}
	
	// start the timer
	public void startTimer(){
		if (beginTimer)
			return;

		beginTimer = true;
		startTime = Time.time;
	}
	
	public void stopTimer(){
		beginTimer = false;
	}

	public void nextLevel(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}
}
