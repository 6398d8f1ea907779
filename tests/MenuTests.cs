/*
 * Exercises the main menu through the scene loader and typed commands from Play. The tests cover
 * whether the intro or the level selector is shown, the paging of level slots, star display and
 * locking, and the cheat sequence. Stored stars are seeded with PlayerPrefs before the menu loads,
 * because the menu reads them when its scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	/// <summary>
	/// Expected colour of an earned star. Stars that are not earned are compared against
	/// Color.clear.
	/// </summary>
	static Color gold = new Color (1, 205f / 255, 0, 1);

	[Fact]
	public void theMainMenuShowsTheIntroOnlyOnTheFirstVisit () {
		// Stars stored under keys 3 and 4 total 3 + 2 = 5, which the "total stars" text shows.
		PlayerPrefs.SetInt ("3", 3);
		PlayerPrefs.SetInt ("4", 2);
		load ("Menu");
		Assert.NotNull (find ("intro"));
		Assert.Null (find ("level selector"));
		Assert.Equal ("5/174", get<Text> ("total stars").text);
		run ("send Main Camera showLevelSelector");
		Assert.Null (find ("intro"));
		Assert.NotNull (find ("level selector"));
		run ("send Main Camera showMainMenu");
		Assert.NotNull (find ("intro"));
		Assert.Null (find ("level selector"));

		// Returning from a level counts as a later visit, so escape leads to the level selector
		// and not the intro.
		load ("1");
		run ("key escape", "frames 1");
		Assert.Null (find ("intro"));
		Assert.NotNull (find ("level selector"));
		// Escape on the menu sets Engine.quit.
		run ("key escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void levelPagesMoveEverySlotBy18AndComeBack () {
		load ("Menu");
		// previousPage on the first page leaves slot1 at 1.
		run ("send Main Camera showLevelSelector", "frames 1", "send Main Camera previousPage");
		Assert.Equal ("1", get<Text> ("slot1 text").text);
		run ("send Main Camera nextPage");
		// nextPage shifts each slot label by 18, so 1 becomes 19; this page has no third slot.
		Assert.Equal ("19", get<Text> ("slot1 text").text);
		Assert.Equal ("20", get<Text> ("slot2 shadow").text);
		Assert.Null (find ("slot3"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelPage", 0));

		// The page is kept under "LevelPage", so reloading the menu reopens page 2.
		load ("Menu");
		Assert.Equal ("19", get<Text> ("slot1 text").text);
		Assert.Null (find ("slot3"));
	}

	[Fact]
	public void levelSlotsShowTheStarsAndLoadOnlyUnlockedLevels () {
		PlayerPrefs.SetInt ("1", 3);
		PlayerPrefs.SetInt ("2", 2);
		PlayerPrefs.SetInt ("3", 1);
		load ("Menu");
		run ("send Main Camera showLevelSelector", "frames 1");
		Assert.Equal (gold, get<Image> ("slot1 star3").color);
		Assert.Equal (gold, get<Image> ("slot2 star2").color);
		Assert.Equal (Color.clear, get<Image> ("slot2 star3").color);
		Assert.Equal (gold, get<Image> ("slot3 star1").color);
		Assert.Equal (Color.clear, get<Image> ("slot3 star2").color);
		// Slot 4 has no stars but stays opaque, because it follows the last played level. Slot 5
		// is dimmed to 0.3.
		Assert.Null (find ("slot4 star1"));
		Assert.Equal (1, get<Image> ("slot4").color.a);
		Assert.Equal (0.3f, get<Image> ("slot5").color.a);

		// A dimmed slot does not load its level, so the menu stays loaded.
		run ("send slot5 loadMyLevel");
		Assert.Equal ("Menu", Application.loadedLevelName);
		run ("send slot4 loadMyLevel");
		Assert.Equal ("4", Application.loadedLevelName);
	}

	[Fact]
	public void theCheatingBallsInStepOrderUnlockEveryLevel () {
		// Marks the intro as seen so the menu opens without it.
		GameManager.wentToIntro = true;
		load ("Menu");
		Image slot18 = get<MainMenu> ("Main Camera").lLevelSlots [17].GetComponent<Image> ();
		Assert.Equal (0.3f, slot18.color.a);
		// Clicking out of order leaves the stored stars untouched.
		run ("send Main Camera showMainMenu", "click cheat1", "click cheat3", "click cheat2");
		Assert.Equal (0, PlayerPrefs.GetInt ("2", 0));
		// The order 1, 2, 3 stores one star under both key 1 and key 58 and undims slot 18.
		run ("click cheat1", "click cheat2", "click cheat3");
		Assert.Equal (1, PlayerPrefs.GetInt ("1", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("58", 0));
		Assert.Equal (1, slot18.color.a);
	}
}
