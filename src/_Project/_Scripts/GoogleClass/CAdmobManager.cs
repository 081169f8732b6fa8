// The AdMob banner: shown and hidden by the popups.
public class CAdmobManager
{
	public static CAdmobManager Instance = new CAdmobManager();

	public void Show()
	{
		throw new System.NotImplementedException();
	}

	public void Hide()
	{
		throw new System.NotImplementedException();
	}
}
