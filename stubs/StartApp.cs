// Stand-in for the StartApp ad service's Unity wrapper (an ad network cannot be had here): it
// keeps which banner shows at each position and logs each change; no ad is fetched or shown.
using System.Collections.Generic;
using Host;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { THREED }

        public enum BannerPosition { BOTTOM, TOP }

        static readonly Dictionary<BannerPosition, BannerType> banners = new Dictionary<BannerPosition, BannerType>();

        public static void addBanner(BannerType type, BannerPosition position)
        {
            banners[position] = type;
            Engine.Write($"banner {type} shown at {position}");
        }

        public static void removeBanner(BannerPosition position)
        {
            if (banners.Remove(position))
                Engine.Write($"banner hidden at {position}");
        }
    }
}
