using UnityEngine;
using AnimationOrTween;

/// <summary>
/// The type of PBProjectProperties.iosDebugDisplaySettings. Unknown is the last value.
/// </summary>
public enum iosDeviceType { PhoneNonRetina, PhoneRetina, PhoneRetina4, iPadNonRetina, iPadRetina, Unknown };
public enum iosPurchaseType { Consumable, NonConsumable, Subscription };
