// Analytics events (category, action, label, value).
public class CGoogleAnalyticsManager
{
	public static CGoogleAnalyticsManager Instance = new CGoogleAnalyticsManager();

	public void SendEvent(string category, string action)
	{
		throw new System.NotImplementedException();
	}

	public void SendEventWithLabelAndValue(string category, string action, string label, int value)
	{
		throw new System.NotImplementedException();
	}
}
