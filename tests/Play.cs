using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// 每个测试从 example 的起动开始，像玩家一样下命令
public abstract class Play
{
	readonly Game game = new Game ();

	protected void Do (params string[] commands)
	{
		foreach (var command in commands) game.Do (command);
	}

	protected void Until (Func<bool> condition, float seconds = 60)
	{
		for (float t = 0; !condition (); t += Engine.FrameTime) {
			Assert.True (t < seconds, "等待超时");
			Do ("wait 0.02");
		}
	}

	protected static bool Playing (string clip) => UnityEngine.Object.FindObjectsOfType<AudioSource> ().Any (s => s.isPlaying && s.clip.name == clip);
	protected static bool Shows (string text) => UnityEngine.Object.FindObjectsOfType<Text> ().Any (t => t.text == text);
	protected static MapCube Cube (string name) => GameObject.Find (name).GetComponent<MapCube> ();
	protected static T[] All<T> () where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T> ();
}
