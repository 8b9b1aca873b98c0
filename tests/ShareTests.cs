/*
 * Drives the scene's share control with typed input and simulated time, then checks the static
 * records in ShareSheet.shared and Analytics.events.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests : SceneTest {
	/// <summary>
	/// Both records are static and shared between tests, so clearing them here keeps the Single
	/// checks exact.
	/// </summary>
	public ShareTests() {
		ShareSheet.shared.Clear();
		Analytics.events.Clear();
	}

	[Fact]
	public void ShareButtonSendsTheScreenshotThenLogsTheEvent() {
		var sprite = scene.share.GetComponentInChildren<UISprite>();
		var button = scene.share.GetComponent<UIButton>();
		Type("Share");
		Assert.False(sprite.enabled || button.enabled);
		scene.Run(0.1f);
		string path = Application.persistentDataPath + "/screenshot.png";
		Assert.True(File.Exists(path));
		// The screenshot is written within 0.1 seconds, but nothing is handed over until the
		// longer run.
		Assert.Empty(ShareSheet.shared);
		scene.Run(5f);
		Assert.Equal((path, "Check out my 'Calculator' score, by http://www.birchgames.example, #CALCULATOR", "Re:Calculator", false), ShareSheet.shared.Single());
		Assert.Equal(("UA-00000000-1", "ShareComplete", ""), Analytics.events.Single());
		Assert.True(sprite.enabled && button.enabled);
	}

	[Fact]
	public void ASecondShareWhileOneRunsStartsNothing() {
		Type("Share");
		scene.Run(0.1f);
		// Called while the first share is still pending, so the Single checks below show it added
		// nothing.
		scene.share.ShareScreenShot();
		scene.Run(5f);
		Assert.Single(ShareSheet.shared);
		Assert.Single(Analytics.events);
	}

	[Fact]
	public void ShareURLHandsTheLinkWithNoImage() {
		SocialManager.ShareURL("Try it", "http://example.com/calculator", true);
		Assert.Equal((null, "Try it", "http://example.com/calculator", true), ShareSheet.shared.Single());
	}
}
