/*
 * Keeps a single bottom AdMob banner, created and sent its ad request on the first Show, then
 * shown or hidden by later calls.
 */
using GoogleMobileAds.Api;

// The AdMob banner: shown and hidden by the popups.
public class CAdmobManager
{
	public static CAdmobManager Instance = new CAdmobManager();

	const string BANNER_ID = "ADMOB_BANNER_ID_PLACEHOLDER";

	BannerView m_Banner;

	public void Show()
	{
		if (m_Banner == null)
		{
			m_Banner = new BannerView(BANNER_ID, AdSize.Banner, AdPosition.Bottom);
			m_Banner.LoadAd(new AdRequest.Builder().Build());
		}
		m_Banner.Show();
	}

	public void Hide()
	{
		// A Hide before any Show does nothing, since no banner exists yet.
		if (m_Banner != null) m_Banner.Hide();
	}
}
