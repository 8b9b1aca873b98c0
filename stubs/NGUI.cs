// Stand-in for the NGUI toolkit: only the members that src/ and the example call. Widgets hold
// their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
	public Color color = new Color(1, 1, 1);
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UISprite : UIWidget { }

public class UIButton : MonoBehaviour {
	/// <summary>What a click calls, as the inspector wires it.</summary>
	public System.Action onClick;

	// Clicks reach the button by SendMessage; a disabled button ignores them.
	void OnClick() {
		if (enabled && onClick != null)
			onClick();
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}
}
