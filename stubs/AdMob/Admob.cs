// Stand-in for the AdMob plugin, which no registry serves here: it keeps the unit ids and one
// loaded interstitial in memory and logs what it would show; nothing is fetched.
namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_RIGHT }

    public class Admob
    {
        static Admob instance;
        string bannerId, interstitialId;
        bool interstitialLoaded;

        public static Admob Instance() => instance ?? (instance = new Admob());

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int margin, string name)
        {
            UnityEngine.Engine.Log("AdMob: banner " + name + " (" + bannerId + ") at " + position);
        }

        /// <summary>Loads one interstitial when an interstitial id was given.</summary>
        public void loadInterstitial()
        {
            if (interstitialId != null) interstitialLoaded = true;
        }

        public bool isInterstitialReady() => interstitialLoaded;

        public void showInterstitial()
        {
            if (!interstitialLoaded) return;
            UnityEngine.Engine.Log("AdMob: interstitial (" + interstitialId + ")");
            interstitialLoaded = false;
        }
    }
}
