// The start: plays Level_1 as a player would, through the game's own scripts on the stand-in engine.
// Touches the first ball, swipes toward the explosive barrel, and watches the level end; then takes the
// win panel's Next Level button to Level_2. Exits 0 only when the level was won and Level_2 loaded.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Scenes.Install();
		Host.Load("Level_1");
		Console.WriteLine("== loaded " + Application.loadedLevelName);
		Host.Frame();

		Vector3 ball = Camera.main.WorldToScreenPoint(GameLogic.instance.l_balls[0].transform.position);
		Vector3 barrel = Camera.main.WorldToScreenPoint(GameObject.Find("ExplosiveBarrel").transform.position);
		Console.WriteLine($"== {GameLogic.instance.l_balls.Count} balls, {GameLogic.instance.l_cans.Count} barrels; swiping from {ball} to {barrel}");
		Scenes.Swipe(ball, barrel);

		for (int frame = 0; frame < 600 && GameObject.Find("FinishPanel") == null; frame++) Host.Frame();
		bool won = GameObject.Find("FinishPanel") != null && GameLogic.instance.l_cans.Count == 0;
		Console.WriteLine("== level " + (won ? "won" : "not won") + $" at {Time.time:0.00} s");
		Console.WriteLine("== Level_1_stars = " + PlayerPrefs.GetInt("Level_1_stars") + ", Level_2_Unlocked = " + PlayerPrefs.GetInt("Level_2_Unlocked"));
		if (!won) return 1;

		Console.WriteLine("== clicking Next Level");
		GameObject.Find("FinishPanel").SendMessage("NextLevel");
		Host.Frame();
		Console.WriteLine("== loaded " + Application.loadedLevelName);
		Host.Run(1.5f);
		Console.WriteLine("== loaded " + Application.loadedLevelName);
		PlayerPrefs.Save();
		return Application.loadedLevelName == "Level_2" ? 0 : 1;
	}
}
