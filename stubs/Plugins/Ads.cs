// Stand-ins for the ad-banner SDKs' Unity wrappers (Google AdMob, Adwo, Umeng): no banner is ever drawn; each
// viewer only keeps whether the game last asked its banner to show, and where.

// Android Gravity values for the banner's place.
public static class AdsProperty
{
	public const int BOTTOM_CENTER = 81;
}

public class AdMobViewer
{
	public static bool isShowing { get; private set; }
	public static int gravity { get; private set; }

	public AdMobViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug)
	{
		isShowing = show;
		AdMobViewer.gravity = gravity;
	}

	public void destroyOldAds(bool debug) { isShowing = false; }
}

public class AdwoViewer
{
	public static bool isShowing { get; private set; }
	public static int gravity { get; private set; }

	public AdwoViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug)
	{
		isShowing = show;
		AdwoViewer.gravity = gravity;
	}

	public void destroyOldAds(bool debug) { isShowing = false; }
}

public class UmengViewer
{
	public static bool isShowing { get; private set; }
	public static int gravity { get; private set; }

	public UmengViewer(int operatorChannel, int locale, bool debug) { }

	public void setupAds(bool show, int gravity, bool debug)
	{
		isShowing = show;
		UmengViewer.gravity = gravity;
	}

	public void destroyOldAds(bool debug) { isShowing = false; }
}
