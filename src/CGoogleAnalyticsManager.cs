using System.Collections.Generic;
using UnityEngine;

// Analytics events (category, action, label, value): recorded and printed, no analytics service here.
public class CGoogleAnalyticsManager
{
	public static CGoogleAnalyticsManager Instance = new CGoogleAnalyticsManager();

	/// <summary>
	/// Every event stays here for the whole run. Nothing removes them, so the list grows with each
	/// send.
	/// </summary>
	public List<string> m_Events = new List<string>();

	public void SendEvent(string category, string action)
	{
		Record(category + " / " + action);
	}

	public void SendEventWithLabelAndValue(string category, string action, string label, int value)
	{
		Record(category + " / " + action + " / " + label + " / " + value);
	}

	void Record(string ev)
	{
		m_Events.Add(ev);
		Debug.Log("[analytics] " + ev);
	}
}
