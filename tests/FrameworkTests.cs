using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameworkTests {
	public FrameworkTests() {
		SceneTest.ForgetStatics();
	}

	/// <summary>Adds a component to a new object, with its fields set before it wakes, as a scene has them.</summary>
	static T Make<T>(Action<T> set = null) where T : Component {
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		set?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	[Fact]
	public void ProjectPropertiesGiveTheLinksOfTheStoreAndTheCompany() {
		Assert.Equal("1.0.0", PBProjectProperties.BundleVersion);
		var info = Make<PBInfo>(i => i.useGooglePlay = true);
		var properties = Make<PBProjectProperties>(p => { p.appBundleID = "com.example.app"; p.companyName = "Purple Games LLC"; });
		Assert.Equal("https://play.google.com/store/apps/developer?id=Maple+Games+LLC", PBProjectProperties.AllAppsLink);
		Assert.Equal("http://play.google.com/store/apps/details?id=com.example.app", PBProjectProperties.AppURL);
		Assert.Equal("http://www.maplegames.example", PBProjectProperties.CompanyURL);
		Assert.Equal("http://www.facebook.com/maplegames", PBProjectProperties.FacebookPageURL);
		Assert.Equal("Purple Games", PBProjectProperties.CompanyName);
		info.useGooglePlay = false;
		properties.companyName = "Creator Co";
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.app&showAll=1", PBProjectProperties.AllAppsLink);
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.app", PBProjectProperties.AppURL);
		Assert.Equal("http://www.birchgames.example", PBProjectProperties.CompanyURL);
		Assert.Equal("http://www.facebook.com/birchgames", PBProjectProperties.FacebookPageURL);
	}

	[Fact]
	public void ProjectPropertiesFallBackAndKeepTheFirstInstance() {
		var properties = Make<PBProjectProperties>(p => { p.appTitle = "First"; p.companyName = "Other"; });
		Assert.Equal("http://www.google.com", PBProjectProperties.InitialAppReviewURL);
		Assert.Equal("http://www.facebook.com/", PBProjectProperties.FacebookPageURL);
		properties.initialAppReviewURL = "http://example.com/review";
		Assert.Equal("http://example.com/review", PBProjectProperties.InitialAppReviewURL);
		var duplicate = Make<PBProjectProperties>(p => p.appTitle = "Second");
		Assert.Null(duplicate.gameObject.GetComponent<PBProjectProperties>());
		Assert.Equal("First", PBProjectProperties.AppTitle);
	}

	[Fact]
	public void LineDrawsOneQuadFromItsStartTurnedTowardItsEnd() {
		var line = Make<PBLineRenderer>(l => l.initialMat = new Material());
		line.SetPosition(0, new Vector3(10, 20, 3));
		line.SetPosition(1, new Vector3(110, 20, 3));
		line.SetPosition(2, new Vector3(0, 0, 3));
		Player.Frame(0.1f);
		var drawn = Graphics.drawn.Single();
		Assert.Equal(new Vector3(10, 20, 3), drawn.position);
		Assert.Equal(-Math.Sqrt(0.5), drawn.rotation.z, 5);
		Assert.Equal(Math.Sqrt(0.5), drawn.rotation.w, 5);
		Assert.Equal(new[] { new Vector3(-0.5f, 0, 0), new Vector3(-0.5f, 100, 0), new Vector3(0.5f, 100, 0), new Vector3(0.5f, 0, 0) }, drawn.mesh.vertices);
		Assert.Equal(4, drawn.mesh.uv[1].y);
		line.SetWidth(4, 4);
		Assert.Equal(2, drawn.mesh.vertices[2].x);
	}

	[Fact]
	public void LineScaleOffsetAndWrapChangeTheQuad() {
		var line = Make<PBLineRenderer>(l => { l.initialMat = new Material(); l.lineScale = 2; l.lineOffset = new Vector2(1, 0); });
		line.SetPosition(0, new Vector3(2, 3, 0));
		line.SetPosition(1, new Vector3(2, 28, 0));
		line.wrapSize = 10;
		Player.Frame(0.1f);
		var drawn = Graphics.drawn.Single();
		Assert.Equal(new Vector3(5, 6, 0), drawn.position);
		Assert.Equal(50, drawn.mesh.vertices[1].y);
		Assert.Equal(5, drawn.mesh.uv[1].y);
		line.wrapSize = 0;
		Assert.Equal(5, drawn.mesh.uv[1].y);
	}

	[Fact]
	public void LineFadesRestartsAndRestoresItsAlphaAndScrollsItsTexture() {
		var shared = new Material { color = new Color(1, 1, 1, 1) };
		var line = Make<PBLineRenderer>(l => l.initialMat = shared);
		line.horizontalOffsetAdjust = 2;
		line.fadeOutTime = 2;
		for (int i = 0; i < 3; i++)
			Player.Frame(0.25f);
		Assert.Equal(0.75f, line.material.color.a);
		Assert.Equal(1.5f, line.material.mainTextureOffset.x);
		line.fadeOutTime = 2;
		Player.Frame(0.25f);
		Player.Frame(0.25f);
		Assert.Equal(0.65625f, line.material.color.a);
		line.fadeOutTime = 0;
		Assert.Equal(0.75f, line.material.color.a);
		Assert.Equal(1f, shared.color.a);
	}

	[Fact]
	public void ViewportCameraTakesTheMarkersRectangleWhileTheTopLeftIsActive() {
		Screen.SetResolution(800, 600, false);
		var source = Make<Camera>(c => c.orthographicSize = 300);
		var topLeft = new GameObject("TopLeft").transform;
		topLeft.position = new Vector3(-320, 240);
		var bottomRight = new GameObject("BottomRight").transform;
		bottomRight.position = new Vector3(0, -120);
		var viewport = Make<UIViewport>(v => { v.topLeft = topLeft; v.bottomRight = bottomRight; });
		Player.Frame(0.1f);
		Assert.Equal(new Rect(0.1f, 0.3f, 0.4f, 0.6f), viewport.camera.rect);
		Assert.Equal(0.6f, viewport.camera.orthographicSize);
		Assert.True(viewport.camera.enabled);
		topLeft.gameObject.SetActive(false);
		Player.Frame(0.1f);
		Assert.False(viewport.camera.enabled);
	}

	[Fact]
	public void PurchaseHandsTheStoresAnswerToTheHandler() {
		var answers = new List<(string, int, object, bool)>();
		PurchaseManager.PurchaseItem("coins", 3, (id, quantity, transaction, success) => answers.Add((id, quantity, transaction, success)));
		AppStore.paid = true;
		try {
			PurchaseManager.PurchaseItem("coins", 3, (id, quantity, transaction, success) => answers.Add((id, quantity, transaction, success)));
		} finally {
			AppStore.paid = false;
		}
		Assert.Equal(new[] { false, true }, answers.Select(a => a.Item4));
		Assert.All(answers, a => Assert.Equal(("coins", 3, ("coins", 3)), (a.Item1, a.Item2, a.Item3)));
	}
}
