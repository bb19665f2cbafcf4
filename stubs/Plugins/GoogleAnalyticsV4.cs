// Stand-in for the Google Analytics v4 Unity plug-in: a component whose hits are printed.
using UnityEngine;

public partial class GoogleAnalyticsV4 : MonoBehaviour {
	/// <summary>
	/// This stub only prints the screen name; the plug-in sends the hit on to Google Analytics.
	/// </summary>
	public void LogScreen(AppViewHitBuilder builder) { Debug.Output("[analytics] screen " + builder.screenName); }
	public void LogEvent(EventHitBuilder builder) {
		Debug.Output("[analytics] event " + builder.category + " / " + builder.action + " / " + builder.label + " / " + builder.value);
	}
}

public partial class AppViewHitBuilder {
	internal string screenName;
	public AppViewHitBuilder SetScreenName(string name) { screenName = name; return this; }
}

public partial class EventHitBuilder {
	internal string category, action, label;
	internal long value;
	public EventHitBuilder SetEventCategory(string c) { category = c; return this; }
	public EventHitBuilder SetEventAction(string a) { action = a; return this; }
	public EventHitBuilder SetEventLabel(string l) { label = l; return this; }
	public EventHitBuilder SetEventValue(long v) { value = v; return this; }
}
