// Plain stand-ins for the device's services: the share sheet, the analytics service and the app
// store. Each prints what it was handed and keeps it for its caller to read.
using System;
using System.Collections.Generic;

/// <summary>The device's share sheet.</summary>
public static class ShareSheet {
	public static readonly List<(string imagePath, string text, string subjectOrUrl, bool forceFacebook)> shared = new();

	public static void Share(string imagePath, string text, string subjectOrUrl, bool forceFacebook) {
		Console.WriteLine("share sheet: image " + (imagePath ?? "none") + ", text \"" + text + "\", subject/url \"" + subjectOrUrl + "\", facebook " + forceFacebook);
		shared.Add((imagePath, text, subjectOrUrl, forceFacebook));
	}
}

/// <summary>The analytics service.</summary>
public static class Analytics {
	public static readonly List<(string trackerID, string eventName, string label)> events = new();

	public static void LogEvent(string trackerID, string eventName, string label) {
		Console.WriteLine("analytics: " + eventName + " \"" + label + "\" for tracker " + trackerID);
		events.Add((trackerID, eventName, label));
	}
}

/// <summary>The app store. It answers unpaid; only a test's own call may set paid.</summary>
public static class AppStore {
	public static bool paid;
	public static readonly List<(string token, int quantity)> purchases = new();

	public static void Purchase(string token, int quantity, Action<object, bool> done) {
		Console.WriteLine("app store: " + quantity + " x " + token + (paid ? ", paid" : ", unpaid"));
		var transaction = (token, quantity);
		purchases.Add(transaction);
		done(transaction, paid);
	}
}
