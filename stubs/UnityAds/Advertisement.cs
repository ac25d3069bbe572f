// Stand-in for the Unity Ads SDK, which no registry serves here: ads are not fetched or shown,
// only logged. Before Initialize nothing is ready and Show reports Failed; after it an ad is
// always ready and Show reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady() => gameId != null;

        public static void Show(string placement) => Show(placement, null);

        public static void Show(string placement, ShowOptions options)
        {
            if (IsReady()) Engine.Log("Unity Ads: showing " + placement);
            options?.resultCallback?.Invoke(IsReady() ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
