// Stand-in for the StartApp ad SDK (StartApp.StartAppWrapper): no ad network here, so no ad is
// shown and none takes the back key.
namespace StartApp
{
    public static class StartAppWrapper
    {
        /// <summary>How many times an ad was asked for.</summary>
        public static int adsLoaded;

        public static void loadAd() => adsLoaded++;

        /// <summary>False: no ad took the back press.</summary>
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
