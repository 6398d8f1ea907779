/*
 * Switches the menu between the intro view and the level selector, turns level pages, totals saved
 * stars and runs an unlock sequence. Stars live in PlayerPrefs under each level's number, and the
 * current page lives under "LevelPage". Each page turn shifts every slot's level by 18 and redraws
 * it through changeLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject goIntro, goLevelSelector, goDemo, goBalls;
    public Text totalStars;
    int currentPage = 0;
    int maxPages = 2;

    public List<LevelSlot> lLevelSlots;
    int currentCheat = 0;

    public void nextPage()
    {
        if (currentPage <= maxPages)
        {
            //move all levels by 18
            for (int i = 0; i < lLevelSlots.Count; i++)
            {
                // Each slot keeps its own level, so a page turn is relative: a slot showing 5 on
                // page 0 shows 23 on page 1.
                lLevelSlots[i].changeLevel(lLevelSlots[i].level + 18);
            }
            currentPage++;
            
            PlayerPrefs.SetInt("LevelPage", currentPage);
        }
    }
    public void previousPage()
    {
        if (currentPage > 0)
        {
            //move all levels by -18
            for (int i = 0; i < lLevelSlots.Count; i++)
            {
                lLevelSlots[i].changeLevel(lLevelSlots[i].level - 18);
            }
            currentPage--;
          
            PlayerPrefs.SetInt("LevelPage", currentPage);
        }
    }

    public void showLevelSelector()
    {
        goIntro.SetActive(false);
        goDemo.SetActive(false);
        goBalls.SetActive(false);
        goLevelSelector.SetActive(true);
    }

    public void showMainMenu()
    {
        goIntro.SetActive(true);
        goDemo.SetActive(true);
        goBalls.SetActive(true);
        goLevelSelector.SetActive(false);
    }

	// Use this for initialization
	void Start () {

        //skip the main menu
        if (GameManager.wentToIntro)
        {
            // The static flag outlives scene loads, so only the first Start shows the intro and
            // later returns open the level selector.
            showLevelSelector();
        }
        else GameManager.wentToIntro = true;

        int totalStarsCount = 0;

        for (int i = 1; i <= 58; i++)
        {
            totalStarsCount += PlayerPrefs.GetInt(i.ToString(), 0);
        }

        // 174 is 58 levels times the three stars a slot can show.
        totalStars.text = totalStarsCount + "/174";
	    //restore the last viewed level page
        int levelPage = PlayerPrefs.GetInt("LevelPage", 0);
        // Each nextPage call also saves LevelPage, so a saved 2 replays as two shifts of 18 and
        // writes 2 back.
        for (int i = 0; i < levelPage; i++)
        {
            nextPage();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

	}


    /// <summary>
    /// The cheating balls clicked in step order unlock every level with one star.
    /// </summary>
    public void cheat(int step)
    {
        // Steps must arrive in order 1, 2, 3 and so on, and any other step resets progress to 0.
        if (step == currentCheat + 1)
        {
            currentCheat = step;
            if (step == FindObjectsOfType<CheatingBall>().Length)
            {
                for (int i = 1; i <= 58; i++)
                {
                    // Only zero-star levels are raised to one, so earned stars stay, and every
                    // next level becomes loadable because loadMyLevel checks for the previous
                    // level's key above 0.
                    if (PlayerPrefs.GetInt(i.ToString(), 0) == 0)
                    {
                        PlayerPrefs.SetInt(i.ToString(), 1);
                    }
                }
                for (int i = 0; i < lLevelSlots.Count; i++)
                {
                    // Reapplying the same level redraws its stars and its pale locked look.
                    lLevelSlots[i].changeLevel(lLevelSlots[i].level);
                }
            }
        }
        else
        {
            currentCheat = 0;
        }
    }
}
