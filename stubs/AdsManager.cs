// Stand-in for the ad service: no network; one shared object that only remembers whether the banner is shown.
public class AdsManager {
	static readonly AdsManager shared = new AdsManager();
	public bool bannerShown = true;

	public static AdsManager SharedObject() => shared;
	public void ShowBanner() { bannerShown = true; }
	public void HideBanner() { bannerShown = false; }
}
