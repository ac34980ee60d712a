/*
 * Builds each menu screen from bare objects with Make and Add, setting the fields the scene would
 * set. It then advances time and sends the button messages the UI would send. Checks cover object
 * positions, saved PlayerPrefs, sprite names and the loaded scene. Loaded is empty until a scene
 * load happens, which is how a click that loads nothing is seen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Splash, main menu, level list, loader, how to play and the kit screens.</summary>
public class MenuTests : GameTest
{
	static string Loaded => Application.loadedLevelName;

	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void SplashShakesTheLogoAndLoadsTheMainScreenAfterThreeSeconds()
	{
		// The logo scale changes within the first half second. By 2.4 seconds it is back to one
		// with nothing loaded, and MainScreen loads by 2.6.
		LoadingSceneSelvavan splash = Add<LoadingSceneSelvavan>("Splash");
		Transform logo = Make("Logo").transform;
		splash.obj_logo = logo.gameObject;
		splash.v3_newAmount = new Vector3(0.5f, 0.5f, 0);
		splash.f_time = 1;
		Assert.Contains(Track(0.5f, () => logo.localScale), scale => scale.x != 1);
		Host.Run(2.4f);
		Assert.Equal((Vector3.one, ""), (logo.localScale, Loaded));
		Host.Run(0.2f);
		Assert.Equal("MainScreen", Loaded);
	}

	/// <summary>
	/// Over f_time the title moves down by f_offset_title (3 to 1) and the buttons move apart by
	/// f_offset_buttons (0 to 4 and 0 to -4).
	/// </summary>
	static TMainMenu MainMenu()
	{
		MainCamera();
		TMainMenu menu = Add<TMainMenu>("Menu");
		menu.obj_title = Make("Title", 0, 3);
		menu.obj_button_1 = Make("Play");
		menu.obj_button_2 = Make("How", 0, -1);
		menu.f_time = 1;
		menu.f_offset_title = 2;
		menu.f_offset_buttons = 4;
		return menu;
	}

	[Fact]
	public void MainMenuAppliesTheSoundSettingSlidesInAndUnlocksAll()
	{
		PlayerPrefs.SetInt("sound_enabled", 0);
		TMainMenu menu = MainMenu();
		Host.Run(1.1f);
		Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
		Assert.Equal((1f, 4f, -4f), (At("Title").y, At("Play").x, At("How").x));
		menu.gameObject.SendMessage("UnlockAll");
		// UnlockAll covers levels 1 to 125 only.
		Assert.All(Enumerable.Range(1, 125), n => Assert.Equal(1, PlayerPrefs.GetInt($"Level_{n}_Unlocked")));
		Assert.False(PlayerPrefs.HasKey("Level_126_Unlocked"));
	}

	[Theory]
	[InlineData("GoGame", null, "SelectLevel")]
	[InlineData("GoAchiev", null, "HowScreen")]
	[InlineData("LoadLevel", "Level_9", "Level_9")]
	public void MainMenuButtonsLoadTheirScenes(string button, string level, string scene)
	{
		GameObject menu = MainMenu().gameObject;
		if (level == null) menu.SendMessage(button);
		else menu.SendMessage(button, level);
		Host.Frame();
		Assert.Equal(scene, Loaded);
	}

	/// <summary>
	/// The entry template has a name, three stars and a back sprite; the world bar prefab has a
	/// worldtitle text. The list lays out 125 levels at five per row. Where(e =&gt; e) keeps only
	/// entries that are not destroyed.
	/// </summary>
	static TLevelFromList[] LevelList()
	{
		MainCamera();
		GameObject content = Make("Content");
		GameObject entry = Make("Entry", 0, 0, content);
		TLevelFromList template = entry.AddComponent<TLevelFromList>();
		template.text_title = Make("Name", 0, 0, entry).AddComponent<tk2dTextMesh>();
		template.stars = new[] { -0.2f, 0, 0.2f }.Select(x => Make("Star", x, 0, entry).AddComponent<tk2dSprite>()).ToArray();
		template.back = entry.AddComponent<tk2dSprite>();
		GameObject bar = Host.Prefab("WorldBar");
		Make("worldtitle", 0, 0, bar).AddComponent<tk2dTextMesh>();
		TLevelsList list = Add<TLevelsList>("List");
		list.levelContainerPrefab = template;
		list.scrollArea = Add<tk2dUIScrollableArea>("Scroll");
		list.scrollArea.contentContainer = content;
		list.levelsQuantity = 125;
		list.elementPerRow = 5;
		list.elementOffsets = new Vector3(1, 0.5f, 0);
		list.obj_title = Make("Title");
		list.obj_button = Make("Back");
		list.obj_bar_world = bar;
		Host.Frame();
		Assert.Equal(22.3f, list.scrollArea.ContentLength, 3);
		// Returns the entries in level order, so index n is level n+1.
		return content.transform.GetComponentsInChildren<TLevelFromList>().Where(e => e).ToArray();
	}

	[Fact]
	public void LevelListShowsAnAdAndFiveWorldsOfEntriesFromSavedStarsAndLocks()
	{
		// Level 1 shows unlocked even with a saved 0, and level 3 with no key shows locked. Level
		// 2's two saved stars show as two gold and one black.
		PlayerPrefs.SetInt("Level_1_Unlocked", 0);
		PlayerPrefs.SetInt("Level_2_Unlocked", 1);
		PlayerPrefs.SetInt("Level_2_stars", 2);
		TLevelFromList[] entries = LevelList();
		Assert.Equal(1, Advertisement.shows);
		Assert.Equal(125, entries.Length);
		Assert.Equal(Enumerable.Range(1, 5).Select(n => "World " + n),
			GameObject.Find("Content").transform.GetComponentsInChildren<tk2dTextMesh>().Select(t => t.text).Where(t => t.StartsWith("World")));
		Assert.Equal("Level 2", entries[1].text_title.text);
		Assert.Equal(new[] { "stargolden", "stargolden", "blackstar" }, entries[1].stars.Select(s => s.spriteName));
		Assert.Equal(new[] { "barril_gris", "barril_gris", "barril_relleno" }, entries.Take(3).Select(e => e.back.spriteName));
	}

	[Fact]
	public void ClickingAnUnlockedEntryLoadsItsLevelAndALockedOneDoesNothing()
	{
		TLevelFromList[] entries = LevelList();
		// The third entry is locked, so no scene loads.
		entries[2].gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("", Loaded);
		entries[0].gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("Level_1", Loaded);
	}

	[Fact]
	public void TheLoaderLoadsTheStoredLevelAfterItsDelay()
	{
		// The loader screen shows first and the stored level loads between 0.9 and 1.1 seconds
		// later.
		TLevelLoader.LoadLevel("Level_5", true);
		Host.Frame();
		Host.Run(0.9f);
		Assert.Equal("level_loader_screen", Loaded);
		Host.Run(0.2f);
		Assert.Equal("Level_5", Loaded);
	}

	[Fact]
	public void LoadLevelButtonsLoadTheirLevelOrReloadTheCurrentScene()
	{
		TLoadLevel_BTN button = Add<TLoadLevel_BTN>("Button");
		button.levelName = "HowScreen";
		button.gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("HowScreen", Loaded);
		// With reloadThisScene set, levelName is ignored and the current scene reloads, which
		// removes this button object.
		button = Add<TLoadLevel_BTN>("Again");
		button.levelName = "MainScreen";
		button.reloadThisScene = true;
		button.gameObject.SendMessage("OnClick");
		Host.Frame();
		Assert.Equal("HowScreen", Loaded);
		Assert.Null(GameObject.Find("Again"));
	}

	[Fact]
	public void HowToPlayMovesTitleAndArrowThenTheHandAndGoesBackToTheMenu()
	{
		// Title moves from y 5 down to 0 and the arrow up to 5 while the hand waits at the origin;
		// the hand then moves to the point.
		MainCamera();
		HowPlay how = Add<HowPlay>("How");
		how.obj_title = Make("Title", 0, 5);
		how.obj_arrow = Make("Arrow");
		how.obj_hand = Make("Hand");
		how.t_point = Make("Point", 3, 3).transform;
		how.f_time = 2;
		Host.Run(0.9f);
		Assert.True(At("Title").y < 5 && At("Arrow").y > 0);
		Assert.Equal(Vector3.zero, At("Hand"));
		Host.Run(3);
		Assert.Equal((0f, 5f, new Vector3(3, 3, 0)), (At("Title").y, At("Arrow").y, At("Hand")));
		how.gameObject.SendMessage("GoMenu");
		Host.Frame();
		Assert.Equal("MainScreen", Loaded);
	}

	[Fact]
	public void KitScreensShowTheirViewsKeepTheBestStarsAndPlayTheNextLevel()
	{
		// These screens save stars under "stars_" plus the scene name and keep the higher value,
		// so 2 then 1 leaves 2. The next level is the following numbered scene.
		Host.Builder = null;
		Host.Scenes.AddRange(new[] { "Level_07", "Level_08" });
		Host.Load("Level_07");
		TUIManager ui = Add<TUIManager>("UI");
		GameObject[] views = { ui.go_ui_gameover = Make("Lose"), ui.go_ui_win = Make("Win"), ui.go_ui_ingame = Make("InGame") };
		ui.win_stars = new[] { Make("S1"), Make("S2"), Make("S3") };
		foreach (GameObject star in ui.win_stars) star.AddComponent<tk2dSprite>();
		Host.Frame();
		Assert.Equal(new[] { false, false, true }, views.Select(v => v.activeSelf));
		ui.gameObject.SendMessage("ShowWinStars2");
		ui.gameObject.SendMessage("ShowWinStars1");
		Assert.Equal(2, PlayerPrefs.GetInt("stars_Level_07"));
		Assert.Equal(new[] { "win_star_full", "win_star_full", "win_star_empty" }, ui.win_stars.Select(s => s.GetComponent<tk2dSprite>().spriteName));
		Assert.Equal(new[] { false, true, false }, views.Select(v => v.activeSelf));
		ui.ShowLose();
		Assert.Equal(new[] { true, false, false }, views.Select(v => v.activeSelf));
		ui.PlayNextLevel();
		Host.Frame();
		Assert.Equal("Level_08", Loaded);
	}
}
