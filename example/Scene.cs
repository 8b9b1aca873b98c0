// Does the engine's part for the calculator: builds the scene as the engine would load it, each
// object's fields set before it wakes, runs frames and delivers clicks as NGUI would.
using System.Collections.Generic;
using UnityEngine;
using Calculator;

public class Scene {
	public const float FrameTime = 1f / 30f;

	// Each key's face and name, five across; CalcButton.ButtonPressed reads the name.
	static readonly string[] Keys = {
		"MC MemoryC", "MR MemoryR", "M+ Memory+", "M- Memory-", "MS MemoryS",
		"AC ClearAC", "C ClearC", "Del ClearDel", "% Special%", "/ Operator/",
		"7 Number7", "8 Number8", "9 Number9", "x² Square", "* Operator*",
		"4 Number4", "5 Number5", "6 Number6", "√ SquareSqrt", "- Operator-",
		"1 Number1", "2 Number2", "3 Number3", "1/x Special1/x", "+ Operator+",
		"0 Number0", ". Number.", "+/- Symbol+-", "= Symbol=" };

	readonly List<GameObject> buttons = new List<GameObject>();
	public readonly Texture flat = new Texture { name = "Flat" }, fancy = new Texture { name = "3D" };
	public readonly PBProjectProperties properties;
	public readonly PanelManager panels;
	public readonly HomePanel home;
	public readonly HelpPanel help;
	public readonly SettingsPanel settings;
	public readonly UIWidget outputContainer, buttonContainer;
	public readonly UILabel output, history, memory;
	public readonly ShareButton share;

	public Scene() {
		var root = new GameObject("UI Root");
		root.SetActive(false);
		properties = Add<PBProjectProperties>("ProjectProperties", root);
		properties.appTitle = "Calculator";
		properties.appBundleID = "com.example.calculator";
		properties.companyName = "Creator Games LLC";
		properties.bundleVersion = "1.0.0";
		properties.andGA_TrackerID = "UA-00000000-1";
		Add<PBInfo>("PBInfo", root);

		panels = Add<PanelManager>("Panels", root);
		panels.m_homePanel = home = Add<HomePanel>("HomePanel", panels.gameObject);
		panels.m_helpPanel = help = Add<HelpPanel>("HelpPanel", panels.gameObject);
		panels.m_settingsPanel = settings = Add<SettingsPanel>("SettingsPanel", panels.gameObject);

		home.m_outputContainer = outputContainer = Add<UIWidget>("OutputContainer", home.gameObject);
		home.m_output = output = Add<UILabel>("Output", outputContainer.gameObject);
		home.m_history = history = Add<UILabel>("History", outputContainer.gameObject);
		home.m_memory = memory = Add<UILabel>("Memory", outputContainer.gameObject);
		home.m_buttonContainer = buttonContainer = Add<UIWidget>("ButtonContainer", home.gameObject);
		buttonContainer.width = 250;
		home.m_fancyButton = fancy;
		home.m_buttons = new List<CalcButton>();
		foreach (string key in Keys) {
			string[] faceAndName = key.Split(' ');
			var button = Button(faceAndName[1], buttonContainer.gameObject, null).AddComponent<CalcButton>();
			button.GetComponent<UIButton>().onClick = button.ButtonPressed;
			button.gameObject.AddComponent<UITexture>().mainTexture = flat;
			button.m_label = Add<UILabel>("Label", button.gameObject);
			button.SetValue(faceAndName[0], ColorList.ColorBlue);
			home.m_buttons.Add(button);
		}
		Button("Settings", home.gameObject, panels.ShowSettingsScreen);
		Button("Help", home.gameObject, panels.ShowHelpScreen);
		share = Button("Share", home.gameObject, null).AddComponent<ShareButton>();
		share.GetComponent<UIButton>().onClick = share.ShareScreenShot;
		Add<UISprite>("Icon", share.gameObject);

		Button("Back", help.gameObject, panels.ShowHomePanel);
		Button("Back", settings.gameObject, panels.ShowHomePanel);
		settings.m_styleLabel = Add<UILabel>("Label", Button("Style", settings.gameObject, settings.ButtonStylePressed));
		settings.m_styleLabel.text = "Flat";

		root.SetActive(true);
		Player.Frame(FrameTime);
	}

	static T Add<T>(string name, GameObject parent) where T : Component {
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	GameObject Button(string name, GameObject parent, System.Action onClick) {
		var button = Add<UIButton>(name, parent);
		button.onClick = onClick;
		buttons.Add(button.gameObject);
		return button.gameObject;
	}

	/// <summary>Clicks the button of that name where it is shown; else says why not.</summary>
	public string Click(string name) {
		var named = buttons.FindAll(b => b.name == name);
		var shown = named.Find(b => b.activeInHierarchy);
		if (shown == null)
			return named.Count == 0 ? "no button " + name : name + " is hidden";
		shown.SendMessage("OnClick");
		return null;
	}

	public void Run(float seconds) {
		for (float t = 0; t < seconds; t += FrameTime)
			Player.Frame(FrameTime);
	}

	public string Screen() {
		var lines = new List<string>();
		if (home.gameObject.activeSelf) {
			lines.Add("panel: home");
			lines.Add("history: " + history.text);
			lines.Add("output: " + output.text);
			if (memory.gameObject.activeSelf)
				lines.Add("memory: " + memory.text);
		}
		if (help.gameObject.activeSelf)
			lines.Add("panel: help");
		if (settings.gameObject.activeSelf)
			lines.Add("panel: settings\nstyle: " + settings.m_styleLabel.text);
		lines.Add("buttons: " + home.m_buttons[0].GetComponent<UITexture>().mainTexture.name);
		return string.Join("\n", lines);
	}
}
