// Stand-in for the Chartboost SDK (beside src/ChartboostSDK/CBEnums.cs), which no registry serves
// here: it logs the interstitial it would show.
namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => UnityEngine.Engine.Log("Chartboost: interstitial at " + location);
    }
}
