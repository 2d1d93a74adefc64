using UnityEngine;

public class MenuBikeController : MonoBehaviour {
	public GameObject[] bikes;	// the menu's bikes, bike 1 first

	// Use this for initialization
	void Start () {
		showSelectedBike ();
	}

	public void showSelectedBike(){
		int selectedBike = PlayerPrefs.GetInt ("selectedBike", 1);

		for (int i = 0; i < bikes.Length; i++)
			bikes [i].SetActive (i + 1 == selectedBike);
	}
}
