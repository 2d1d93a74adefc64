/*
 * Unlocks the level buttons for one chapter from saved progress, and only lets a level load if
 * that progress allows it. On Start, myChapter picks which check runs. The check scans PlayerPrefs
 * for keys named "level" plus a number, hides one entry of locks per key found, slides
 * levelSelectPanel sideways and counts the found keys into canLoadLevel. selectLevel, called later
 * (for example from a button), loads the scene named "level" plus the number only when that number
 * does not exceed canLoadLevel, so Start must run before it.
 */
using UnityEngine;
 
public class LevelSelectMenu : MonoBehaviour {
    /// <summary>
    /// Hidden in order, one per saved key found, not by level number: if only "level1" and "level3"
    /// exist, entries 0 and 1 are hidden. It needs at least as many entries as keys the chapter
    /// check can find.
    /// </summary>
    public GameObject[] locks;
    public RectTransform levelSelectPanel;

    /// <summary>
    /// Only 1 and 2 run a progress check; any other value leaves canLoadLevel at 0.
    /// </summary>
    public int myChapter = 0;
    /// <summary>
    /// Highest level number selectLevel will accept; it is set only by the chapter checks in Start.
    /// </summary>
    private int canLoadLevel=0;

    void Start() {
        if(myChapter == 1)
        {
            checkPlayerProgressChapter1();
        }
        if(myChapter == 2)
        {
            checkPlayerProgressChapter2();
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
    private void checkPlayerProgressChapter1()
    {
        // Vector3 is a struct, so this is a copy; only x is changed before it is written back, and
        // y and z keep their scene values.
        Vector3 panelPosition = levelSelectPanel.transform.localPosition;
        int i =0;
        string levelIndex;
        // Level 1 is always playable, so counting starts at 1 and each saved key adds one. With
        // "level1" and "level2" saved, canLoadLevel ends at 3 and level 3 is the newest one
        // allowed.
        canLoadLevel = 1;
        // The loop does not stop at a missing key, so a gap in the saved keys still lets later
        // keys unlock a lock and count.
        for (int level = 1; level <= 10; level++)
        {
            levelIndex = "level" + level;
            if (PlayerPrefs.HasKey(levelIndex))
            {

                canLoadLevel++;
                locks[i].SetActive(false);
                i++;
                // Each matching level overwrites x, so the position set by the highest saved level
                // from 1 to 10 is the one that stays.
                switch (level)
                {
                    case 1:
                        panelPosition.x = 2165.743f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 2:
                        panelPosition.x = 1862.360f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 3:
                        panelPosition.x = 1555.818f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 4:
                        panelPosition.x = 1258.138f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 5:
                        panelPosition.x = 963.5608f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 6:
                        panelPosition.x = 659.6774f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 7:
                        panelPosition.x = 361.3545f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 8:
                        panelPosition.x = 63.99921f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 9:
                        panelPosition.x = -240.9938f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 10:
                        panelPosition.x = -547.3761f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 11:
                        panelPosition.x = -838.8557f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 12:
                        panelPosition.x = -1137.261f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 13:
                        panelPosition.x = -1431.942f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 14:
                        panelPosition.x = -1731.989f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 15:
                        panelPosition.x = -2031.441f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 16:
                        panelPosition.x = -2337.2f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 17:
                        panelPosition.x = -2642.581f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 18:
                        panelPosition.x = -2642.581f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;

                }
              
            }
        }
    }
    /// <summary>
    /// Chapter 2 holds levels 11 to 20. Its first lock, and level 11, open once "level10" is saved.
    /// </summary>
    private void checkPlayerProgressChapter2()
    {
        // Same copy-and-write-back of the panel position as in chapter 1, so only x can change.
        Vector3 panelPosition = levelSelectPanel.transform.localPosition;
        int i = 0;
        string levelIndex;
        // Starting at 10 means levels up to 10 pass selectLevel even with no chapter 2 keys, and
        // each found key adds one more.
        canLoadLevel = 10;
        for (int level = 11; level <= 20; level++)
        {
            // Each level is checked against the key of the level before it, so "level19" is what
            // unlocks level 20 and the tenth lock.
            levelIndex = "level" + (level-1);
            if (PlayerPrefs.HasKey(levelIndex))
            {

                canLoadLevel++;
                // As in chapter 1, the lock index counts found keys rather than levels, so locks
                // needs up to ten entries here.
                locks[i].SetActive(false);
                i++;
                // The loop only reaches 11 to 20, so the panel moves only when "level18" or
                // "level19" is saved. For example, keys level10 and level11 give canLoadLevel 12,
                // hide locks 0 and 1, and leave the panel where it was.
                switch (level)
                {
                    case 19:
                        panelPosition.x = 1379.146f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 20:
                        panelPosition.x = 1102.980f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 21:
                        panelPosition.x = 783.2119f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 22:
                        panelPosition.x = 479.6494f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 23:
                        panelPosition.x = 179.237f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 24:
                        panelPosition.x = -122.4254f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 25:
                        panelPosition.x = -440.7989f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 26:
                        panelPosition.x = -733.9576f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 27:
                        panelPosition.x = -1043.103f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 28:
                        panelPosition.x = -1339.368f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                    case 29:
                        panelPosition.x = -1608.613f;
                        levelSelectPanel.transform.localPosition = panelPosition;
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Logs the requested number, then loads the scene named "level" plus levelNo. For example,
    /// selectLevel(3) loads "level3" only when canLoadLevel is 3 or more, and otherwise does
    /// nothing.
    /// </summary>
    public void selectLevel(int levelNo){
        Debug.Log(levelNo);
        string levelIndex;
        levelIndex = "level" + levelNo;
        // If canLoadLevel is still 0 because myChapter matched no chapter, only a levelNo of 0 or
        // below passes this test.
        if(levelNo <= canLoadLevel)
        {
            Debug.Log(levelIndex);
            Application.LoadLevel(levelIndex);
        }         
    }	
}
