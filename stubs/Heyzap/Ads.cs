// Stand-in for the Heyzap ads SDK (an ad service, not rebuilt): it plays no ad. Once started, a
// fetch makes one ad available, and showing it reports it as watched to the end.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool Started;

        public static void Start(string publisherId, int options)
        {
            Started = true;
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;
        private static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            if (HeyzapAds.Started)
                available = true;
        }

        public static bool IsAvailable()
        {
            return available;
        }

        /// <summary>
        /// Uses up the available ad and tells the listener it was watched; does nothing when none
        /// is available.
        /// </summary>
        public static void Show()
        {
            if (!available)
                return;
            available = false;
            listener("incentivized_result_complete", "default");
        }
    }
}
