using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the host's reset, with the start's scene list and the console captured.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter stdout = Console.Out, stderr = Console.Error;
	protected readonly StringWriter Output = new StringWriter();

	protected GameTest()
	{
		Host.Reset();
		Scenes.Install();
		Console.SetOut(Output);
		Console.SetError(Output);
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		Console.SetError(stderr);
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null) =>
		Scenes.Make(name, new Vector3(x, y, 0), parent);

	protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component => Make(name, x, y).AddComponent<T>();

	protected static GameObject MainCamera()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>The value read after each frame for that many seconds.</summary>
	protected static T[] Track<T>(float seconds, Func<T> read)
	{
		List<T> values = new List<T>();
		for (int i = (int)(seconds * 60); i > 0; i--)
		{
			Host.Frame();
			values.Add(read());
		}
		return values.ToArray();
	}

	/// <summary>The values rise above high, and later fall below low.</summary>
	protected static void GoesAndReturns(float[] values, float high, float low)
	{
		int top = Array.FindIndex(values, v => v > high);
		Assert.True(top >= 0, "never above " + high + ": max " + values.Max());
		Assert.Contains(values.Skip(top), v => v < low);
	}

	protected int Count(string text) => Output.ToString().Split(text).Length - 1;
}
