using UnityEngine;
using UnityEngine.UI;

public class LevelSlot : MonoBehaviour {

    public Text mText;
    public Text mTextShadow;
    public int level;
    int stars;

    public Image star1, star2, star3;
    Color starColor = new Color(1, 205f / 255, 0, 1);
    public GameObject levelSelector;

	// Use this for initialization
	void Awake () {
        
	}
    void Start()
    {
        changeLevel(level);
    }
    //for some silly reason the scenes are named 1-58, but the numbering system has to be 0-9, thats why the hassle with "level-1".ToString()

    //only loads level level is available
    public void loadMyLevel()
    {
        // A level can be played once the level before it has at least one stored star; level 1 is
        // always open.
        if (PlayerPrefs.GetInt((level - 1).ToString(), 0) > 0 || level == 1)
        {
            Application.LoadLevel(level.ToString());
            levelSelector.SetActive(false);
        }
    }
    public void changeLevel(int givenLevel)
    {
        // Slots whose scene is not in the build are hidden, which covers page positions past the
        // last level.
        gameObject.SetActive(Application.CanStreamedLevelBeLoaded(givenLevel.ToString()));
        level = givenLevel;
        mText.text = level.ToString();
        mTextShadow.text = mText.text;
        // Stars are read from PlayerPrefs with the level number as the key, and are 0 if never
        // set.
        stars = PlayerPrefs.GetInt(level.ToString(), 0);
        star1.gameObject.SetActive(true);
        star2.gameObject.SetActive(true);
        star3.gameObject.SetActive(true);
        if (stars >= 1)
        {
            star1.color = starColor;
        }
        //set actice instead of color if their will never be any stars
        else
        {
            // With no stars, all three images are hidden, so the later branches only recolor
            // hidden images.
            star1.gameObject.SetActive(false);
            star2.gameObject.SetActive(false);
            star3.gameObject.SetActive(false);
        }
        if (stars >= 2)
        {
            star2.color = starColor;
        }
        else
        {
            // Unearned stars stay active but turn transparent, which keeps the row's layout.
            star2.color = Color.clear;
        }
        if (stars >= 3)
        {
            star3.color = starColor;
        }
        else
        {
            star3.color = Color.clear;
        }


        //if the level is not accessible, make it pale
        if ((PlayerPrefs.GetInt((givenLevel - 1).ToString(), 0) == 0) && givenLevel != 1)
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
