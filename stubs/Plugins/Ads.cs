// Stand-ins for the ad-banner SDKs' Unity wrappers (Google AdMob, Adwo, Umeng): no banner is ever drawn.

// Android Gravity values for the banner's place.
public static class AdsProperty
{
	public const int BOTTOM_CENTER = 81;
}

public class AdMobViewer
{
	public AdMobViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug) { }

	public void destroyOldAds(bool debug) { }
}

public class AdwoViewer
{
	public AdwoViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug) { }

	public void destroyOldAds(bool debug) { }
}

public class UmengViewer
{
	public UmengViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug) { }

	public void destroyOldAds(bool debug) { }
}
