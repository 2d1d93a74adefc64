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

public class ChapterSelectScript : MonoBehaviour {
	public GameObject item;
	private List<GameObject> items;
	public HorizontalLayoutGroup chapterList;
	public ScrollRect scrollRect;
	private Vector3 autoLocalScale;
	public int chapterCount;
	public Sprite[] chapterSprite;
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
		
		for(int i = 0; i < chapterCount; i++)
		{
			// instantiate the chapter cover
			GameObject localItem = (GameObject)Instantiate(	item,
			                                               Vector3.zero,
			                                               Quaternion.identity);
			
			localItem.transform.SetParent(chapterList.transform);
			localItem.transform.localScale = autoLocalScale;
			localItem.transform.localPosition = Vector3.zero;
			ChapterItemScript chapterItem = localItem.GetComponent<ChapterItemScript>();
			chapterItem.chapterId = i+1;
			chapterItem.chapterSprite = chapterSprite[i];	// set the sprite

			items.Add(localItem);
		}

		// instantiate the coming soon cover
		GameObject comingSoon = (GameObject)Instantiate(	item,
		                                               Vector3.zero,
		                                               Quaternion.identity);
		
		comingSoon.transform.SetParent(chapterList.transform);
		comingSoon.transform.localScale = autoLocalScale;
		comingSoon.transform.localPosition = Vector3.zero;


		items.Add (comingSoon);
		yield return new WaitForSeconds (0.1f);
	}
}
