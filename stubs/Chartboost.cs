// Stand-in for the Chartboost plug-in (an ad service, not rebuilt): it shows no ad. It keeps the data
// restriction it is given; an interstitial is ready once it was cached and no longer once shown, and
// shows are counted.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static bool dataCollectionRestricted;
        public static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static int shows;

        public static void restrictDataCollection(bool restrict) => dataCollectionRestricted = restrict;

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                shows++;
            }
        }
    }
}
