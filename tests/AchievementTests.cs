/*
 * Drives the achievement system through whole frames. Each test builds a data asset from
 * achievements made by Ach, puts a manager on a scene object, sends events or keys through Host,
 * and checks the achievements' values, the XML saved in PlayerPrefs, and the banner and list UI.
 * PlayerPrefs is cleared before the manager's first frame so that earlier progress cannot leak in.
 * After dispatching, the tests run the host for 0.2 to 0.4 seconds, because the asserts expect
 * changes to show only once that time has passed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Type = TAchievement.ACHIVEMENT_TYPE;
using When = TAchievement.CONDITION;

/// <summary>Achievements saved as XML, moved by events, unlocked, announced and listed.</summary>
public class AchievementTests : GameTest
{
	/// <summary>
	/// The PlayerPrefs key the asserts read the XML save from, spelled exactly as stored.
	/// </summary>
	const string SaveKey = "TAchivementsSaveData";

	/// <summary>
	/// Titles are the upper-cased key and descriptions are "about " plus the key, which is what
	/// lets the banner and list asserts expect JUMPS or about coins.
	/// </summary>
	static TAchievement Ach(string key, string eventName, Type type, When condition = When.EQ_GREATER) =>
		new TAchievement { s_key_name = key, s_event_name = eventName, ach_type = type, condition_type = condition, s_title = key.ToUpper(), s_description = "about " + key };

	/// <summary>The data asset, as the editor makes it.</summary>
	static _achievements_data Data(params TAchievement[] achievements)
	{
		_achievements_data data = ScriptableObject.CreateInstance<_achievements_data>();
		foreach (TAchievement ach in achievements) data.AddAchievement(ach);
		return data;
	}

	static TAchievementsManager Manager(_achievements_data data)
	{
		TAchievementsManager manager = Add<TAchievementsManager>("Achievements");
		manager.data = data;
		return manager;
	}

	static TAchievement Jumps(int target = 3)
	{
		TAchievement jumps = Ach("jumps", "JUMP", Type.TINT);
		jumps.i_target = target;
		return jumps;
	}

	static TAchievement Lives()
	{
		TAchievement lives = Ach("lives", "LIFE", Type.TINT);
		lives.i_initial = 1;
		lives.i_target = 5;
		// Because this flag is set, the first test expects lives to load back as its i_initial of
		// 1, not the 0 the LIFE event stored before the save.
		lives.b_reset_on_load = true;
		return lives;
	}

	[Fact]
	public void AchievementsAreSavedAsXmlMovedByEventsUnlockedAndLoadedBack()
	{
		_achievements_data data = Data(Jumps(), Lives());
		PlayerPrefs.DeleteAll();
		TAchievementsManager manager = Manager(data);
		List<string> unlocked = new List<string>();
		manager.OnAchievementUnlock += ach => unlocked.Add(ach.s_key_name);
		Host.Frame();
		// The save is expected on the first frame, before any event, and already lists every
		// achievement.
		Assert.Contains("s_key_name=\"jumps\"", PlayerPrefs.GetString(SaveKey));
		for (int jump = 0; jump < 3; jump++) TAchDispacher_Int.RegisterEvent_Increment("JUMP");
		TAchDispacher_Int.RegisterEvent_SetCurrent("LIFE", 0);
		// Three increments reach the jumps target of 3, but the unlock is expected only between
		// 0.2 and 0.4 seconds later, and the extra second afterwards checks that it is announced
		// only once.
		Host.Run(0.2f);
		Assert.Empty(unlocked);
		Host.Run(0.2f);
		Assert.Equal(new[] { "jumps" }, unlocked);
		Host.Run(1);
		Assert.Single(unlocked);

		string saved = PlayerPrefs.GetString(SaveKey);
		Application.LoadLevel("MainScreen");
		Host.Frame();
		_achievements_data fresh = Data(Jumps(), Lives());
		// The fresh data starts at zero and the string captured before the load is put back, so
		// the values asserted next can only come from that save.
		PlayerPrefs.SetString(SaveKey, saved);
		Manager(fresh);
		Host.Frame();
		Assert.Equal((3, true, 1), (fresh.GetByKey("jumps").i_current, fresh.GetByKey("jumps").b_unlocked, fresh.GetByKey("lives").i_current));
	}

	[Fact]
	public void DispatchersMoveTheLockedAchievementsOfTheirEventAndChecksFollowTheirConditions()
	{
		TAchievement coins = Ach("coins", "COIN", Type.TINT, When.EQUALS), few = Ach("few", "COIN", Type.TINT, When.EQ_LESSER);
		TAchievement distance = Ach("distance", "RUN", Type.TFLOAT), boss = Ach("boss", "BOSS", Type.TBOOL);
		coins.i_target = 10;
		few.i_target = 5;
		distance.f_target = 5;
		boss.b_target = true;
		_achievements_data data = Data(coins, few, distance, boss);
		PlayerPrefs.DeleteAll();
		Manager(data);
		Host.Frame();
		// few uses EQ_LESSER with target 5 and starts at 0, so 0 <= 5 already holds and it is
		// expected to be unlocked on the first frame, before any event.
		Assert.Equal(new[] { "few" }, data.list_achievements.Where(a => a.b_unlocked).Select(a => a.s_key_name));
		// Traced for COIN: set 4, add 3 gives 7, increment gives 8, decrement gives 7, so coins
		// (EQUALS 10) stays locked. few, already unlocked, keeps 0, and NOBODY matches no
		// achievement. RUN: 2 + 3.5 = 5.5, which passes distance's target of 5.
		TAchDispacher_Int.RegisterEvent_SetCurrent("COIN", 4);
		TAchDispacher_Int.RegisterEvent_AddToCurrent("COIN", 3);
		TAchDispacher_Int.RegisterEvent_Increment("COIN");
		TAchDispacher_Int.RegisterEvent_Decrement("COIN");
		TAchDispacher_Int.RegisterEvent_Increment("NOBODY");
		TAchDispacher_Float.RegisterEvent_SetCurrent("RUN", 2);
		TAchDispacher_Float.RegisterEvent_AddToCurrent("RUN", 3.5f);
		TAchDispacher_Bool.RegisterEvent_Set("BOSS", true);
		Host.Run(0.4f);
		TAchievement[] after = { data.GetByKey("coins"), data.GetByKey("few"), data.GetByKey("distance"), data.GetByKey("boss") };
		Assert.Equal((7, 0, 5.5f, true), (after[0].i_current, after[1].i_current, after[2].f_current, after[3].b_current));
		Assert.Equal(new[] { false, true, true, true }, after.Select(a => a.b_unlocked));
	}

	[Fact]
	public void TheBannerShowsEachUnlockInTurnAndKeyASendsAJump()
	{
		TAchievement leaps = Ach("leaps", "JUMP", Type.TINT);
		leaps.i_target = 1;
		Manager(Data(Jumps(1), leaps));
		TAchievementEffect effect = Add<TAchievementEffect>("Effect");
		effect.go_effect_container = Make("Banner");
		effect.text_title = Make("Text").AddComponent<tk2dTextMesh>();
		effect.y_movement = 1;
		effect.time_showing = 1;
		PlayerPrefs.DeleteAll();
		Host.Frame();
		// One JUMP from key A reaches both jumps and leaps, whose targets are 1, so two unlocks
		// arrive together and must queue on the banner.
		Host.Key(KeyCode.A);
		var shown = Track(5, () => (effect.text_title.shownText, effect.go_effect_container.transform.position.y));
		Assert.Equal(new[] { "", "JUMPS", "LEAPS" }, shown.Select(s => s.shownText).Distinct());
		int first = System.Array.FindIndex(shown, s => s.shownText == "JUMPS"), second = System.Array.FindIndex(shown, s => s.shownText == "LEAPS");
		// The second title is expected about 120 samples after the first, so the two banners
		// follow one another instead of overlapping.
		Assert.InRange(second - first, 118, 122);
		// Within 60 samples of the first title, the banner is expected to reach y -1, one
		// y_movement down, and it is back at 0 by the last sample.
		Assert.Equal(-1, shown.Skip(first).Take(60).Min(s => s.y), 3);
		Assert.Equal(0, shown.Last().y, 3);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheListShowsARowPerAchievementWhicheverStartsFirst(bool managerFirst)
	{
		TAchievement distance = Ach("distance", "RUN", Type.TFLOAT), coins = Ach("coins", "COIN", Type.TINT), boss = Ach("boss", "BOSS", Type.TBOOL);
		(distance.f_current, distance.f_target, coins.i_current, coins.i_target) = (1.5f, 10, 2, 3);
		boss.b_unlocked = boss.b_current = boss.b_target = true;
		_achievements_data data = Data(distance, coins, boss);
		// Covers both orders, manager before or after the list, and the same rows are expected
		// either way.
		if (managerFirst) Manager(data);
		Host.Frame();
		GameObject content = Make("Content"), template = Make("Row", 0, 1, content);
		TAchievementListItem item = template.AddComponent<TAchievementListItem>();
		item.text_title = Make("Title", 0, 0, template).AddComponent<tk2dTextMesh>();
		item.text_description = Make("About", 0, 0, template).AddComponent<tk2dTextMesh>();
		item.text_progress = Make("Progress", 0, 0, template).AddComponent<tk2dTextMesh>();
		item.sp_checked = template.AddComponent<tk2dSprite>();
		TAchievementsList list = Add<TAchievementsList>("List");
		list.prefab_item = item;
		list.scroll_area = Add<tk2dUIScrollableArea>("Scroll");
		list.scroll_area.contentContainer = content;
		if (!managerFirst) Manager(data);
		Host.Frame();
		TAchievementListItem[] rows = content.transform.GetComponentsInChildren<TAchievementListItem>().Where(r => r.gameObject.activeSelf).ToArray();
		// The template row itself is expected hidden, so only its active copies count as rows.
		Assert.False(template.activeSelf);
		Assert.Equal(new[] { "BOSS", "COINS", "DISTANCE" }, rows.Select(r => r.text_title.text));
		Assert.Equal(new[] { "about boss", "about coins", "about distance" }, rows.Select(r => r.text_description.text));
		// Only boss is unlocked, so it alone shows the green bubble.
		Assert.Equal(new[] { "bubble_green", "bubble_red", "bubble_red" }, rows.Select(r => r.sp_checked.spriteName));
		// The bool achievement shows no progress text, the int shows 2/3 and the float shows
		// 1.5/10.
		Assert.Equal(new[] { "", "2/3", "1.5/10" }, rows.Select(r => r.text_progress.text));
		// Rows step down by 0.28 from the template's y of 1, giving 1, 0.72 and 0.44, and the
		// content length of 0.56 is the 1 - 0.44 span between the first and last rows.
		Assert.Equal(new[] { 1, 0.72, 0.44 }, rows.Select(r => System.Math.Round(r.transform.position.y, 2)));
		Assert.Equal(0.56f, list.scroll_area.ContentLength, 3);
	}

	[Fact]
	public void KeysSaveAndResetAndTheAssetKeepsKeysUnique()
	{
		TAchievement distance = Ach("distance", "RUN", Type.TFLOAT);
		distance.f_target = 10;
		_achievements_data data = Data(distance, Jumps());
		// A second achievement keyed jumps is refused with false.
		Assert.False(data.AddAchievement(Jumps()));
		TAchievementsManager manager = Manager(data);
		List<string> unlocked = new List<string>();
		manager.OnAchievementUnlock += ach => unlocked.Add(ach.s_key_name);
		Host.Frame();
		TAchDispacher_Float.RegisterEvent_SetCurrent("RUN", 4);
		Host.Run(0.4f);
		// Progress alone is not saved: the XML still shows 0 until key S saves it, and key F then
		// resets both the save and the live value.
		Assert.Contains("f_current=\"0\"", PlayerPrefs.GetString(SaveKey));
		Host.Key(KeyCode.S);
		Host.Frame();
		Assert.Contains("f_current=\"4\"", PlayerPrefs.GetString(SaveKey));
		Host.Key(KeyCode.F);
		Host.Frame();
		Assert.DoesNotContain("f_current=\"4\"", PlayerPrefs.GetString(SaveKey));
		Assert.Equal(0, data.GetByKey("distance").f_current);
		TAchDispacher_Float.RegisterEvent_SetCurrent("RUN", 10);
		Host.Run(0.4f);
		Assert.Equal(new[] { "distance" }, unlocked);
		// Reaching the target of 10 is expected to save by itself, with no S key, writing both the
		// value and b_unlocked.
		Assert.Contains("f_current=\"10\"", PlayerPrefs.GetString(SaveKey));
		Assert.Contains("b_unlocked=\"true\"", PlayerPrefs.GetString(SaveKey));

		Assert.True(data.HayKey("jumps"));
		data.DeleteAch(data.GetByKey("jumps"));
		Assert.False(data.HayKey("jumps"));
		Assert.Null(data.GetByKey("jumps"));
		data.DeleteAll();
		Assert.Empty(data.list_achievements);
		// DeleteAll is expected to clear the saved XML as well as the list.
		Assert.DoesNotContain("distance", PlayerPrefs.GetString(SaveKey));
	}
}
