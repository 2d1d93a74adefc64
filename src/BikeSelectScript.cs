using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class BikeSelectScript : MonoBehaviour {
	public GameObject item;
	private List<GameObject> items;
	public HorizontalLayoutGroup bikeList;
	public ScrollRect scrollRect;
	private Vector3 autoLocalScale;
	public int bikeCount;
	public Sprite[] bikeSprite;
	public int[] bikePrize;
	// Use this for initialization
	void Start () {
		items = new List<GameObject>();
		
		autoLocalScale = new Vector3(1f, 1f, 1f);
		
		StartCoroutine(GenerateItems());
	}
	
	void FixedUpdate(){
	}

	public IEnumerator GenerateItems()
	{
		items.ForEach(go => Destroy(go));
		items.Clear();
		
		//get the total number of bikes
		for(int i = 0; i < bikeCount; i++)
		{
			// instantiate the bike cover
			GameObject localItem = (GameObject)Instantiate(	item,
			                                               Vector3.zero,
			                                               Quaternion.identity);
			
			localItem.transform.SetParent(bikeList.transform);
			localItem.transform.localScale = autoLocalScale;
			localItem.transform.localPosition = Vector3.zero;
			BikeItemScript bikeItem = localItem.GetComponent<BikeItemScript>();
			bikeItem.bikeId = i+1;
			bikeItem.bikeSprite = bikeSprite[i];	// set the sprite
			bikeItem.price2Unlock = bikePrize[i];	// how much it costs to unlock
			
			items.Add(localItem);
		}

		yield return new WaitForSeconds (0.1f);

	}

}
