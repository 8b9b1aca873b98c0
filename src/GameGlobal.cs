/// <summary>
/// Game-wide helpers shared by the framework's scripts.
/// </summary>
public static class GameGlobal {

	/// <summary>
	/// Sends an event and its label to the analytics service under the project's tracker ID.
	/// </summary>
	public static void LogEvent(string eventName, string label) {
		Analytics.LogEvent(PBProjectProperties.GATrackerID, eventName, label);
	}
}
