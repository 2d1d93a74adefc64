/*
 * Builds a chapter's row of level items at startup. It clones the item prefab levelCount times
 * into levelList and gives each clone its level number, chapter, sprite and unlock price through
 * LevelItemScript. The items list keeps the clones, so a later GenerateItems call can destroy and
 * rebuild them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelSelectScript : MonoBehaviour {
    public GameObject item;
    private List<GameObject> items;
    public HorizontalLayoutGroup levelList;
    public ScrollRect scrollRect; 
    private Vector3 autoLocalScale;
    public int chapterId;
    public int levelCount;
    public Sprite[] levelSprites;
    public int levelPrize;

    void Start() {
        items = new List<GameObject>();
        autoLocalScale = new Vector3(1, 1, 1);

        StartCoroutine(GenerateItems());
    }

    void FixedUpdate() {
    }

    public IEnumerator GenerateItems() {
        // The list is empty on the first run from Start; on later runs the old clones are
        // destroyed before new ones are made.
        items.ForEach(go => {
            Destroy(go);
        });

        items.Clear();

        for (int i = 0; i < levelCount; i++) {
            GameObject localItem = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
            localItem.transform.SetParent(levelList.transform);
            // SetParent keeps world position and scale by default, so scale and local position are
            // reset after parenting to match the layout's own space.
            localItem.transform.localScale = autoLocalScale;
            localItem.transform.localPosition = Vector3.zero;
            LevelItemScript levelItem = localItem.GetComponent<LevelItemScript>();
            // Level ids are 1-based. levelSprites needs at least levelCount entries, and the
            // prefab must carry LevelItemScript.
            levelItem.levelId = (i + 1);
	    levelItem.chapterId = chapterId;
            levelItem.levelSprite = levelSprites[i];
            levelItem.price2Unlock = levelPrize;
            items.Add(localItem);
        }

        yield return new WaitForSeconds(0.1f);
    }

}
