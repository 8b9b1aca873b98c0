using UnityEngine;
using AnimationOrTween;

/// <summary>
/// The type of PBProjectProperties.iosDebugDisplaySettings. Unknown is the last value.
/// </summary>
public enum iosDeviceType { PhoneNonRetina, PhoneRetina, PhoneRetina4, iPadNonRetina, iPadRetina, Unknown };
public enum iosPurchaseType { Consumable, NonConsumable, Subscription };

/// <summary>
/// Device information for the framework: which store the build is for, and the device's share sheet.
/// </summary>
public class PBInfo : MonoBehaviour {

	public bool useGooglePlay;

	public static PBInfo Instance { get; private set; }
	public static bool UseGooglePlay { get { return Instance.useGooglePlay; } }

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Hands an image (null for a link alone), its text and a subject or URL to the share sheet.
	/// </summary>
	public static void ShareScreenShot(string imagePath, string text, string subjectOrUrl, bool forceFacebook) {
		ShareSheet.Share(imagePath, text, subjectOrUrl, forceFacebook);
	}
}
