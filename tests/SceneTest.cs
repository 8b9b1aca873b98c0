using System.Reflection;
using Calculator;
using UnityEngine;
using Xunit;

// The engine stand-in, EventManager and PBProjectProperties keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new scene as the example builds it, with the scripts' static state of old scenes dropped.</summary>
public abstract class SceneTest {
	protected readonly Scene scene;

	protected SceneTest() {
		ForgetStatics();
		scene = new Scene();
	}

	public static void ForgetStatics() {
		Player.Reset();
		foreach (var field in typeof(EventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			field.SetValue(null, null);
		typeof(PBProjectProperties).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>Clicks each named button and gives the output.</summary>
	protected string Type(string names) {
		foreach (string name in names.Split(' '))
			Assert.Null(scene.Click(name));
		return scene.output.text;
	}
}
