// Stand-in for the Heyzap ads SDK (a service, not the SDK): no ad network is reached; each call prints
// what the SDK would show. Fetch readies one ad of its kind, Show shows it and uses it up.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        // Starts the SDK afresh: nothing is fetched yet.
        public static void Start(string publisherId, int options)
        {
            HZInterstitialAd.slot.ready = HZVideoAd.slot.ready = HZIncentivizedAd.slot.ready = false;
        }
    }

    internal class AdSlot
    {
        readonly string kind;
        internal bool ready;

        internal AdSlot(string kind) { this.kind = kind; }

        internal void Show()
        {
            if (ready)
            {
                ready = false;
                Console.WriteLine("ad shown: " + kind);
            }
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions) { Console.WriteLine("ad shown: banner at the " + showOptions.Position); }

        public static void Hide() { Console.WriteLine("ad hidden: banner"); }

        public static void Destroy() { Console.WriteLine("ad destroyed: banner"); }
    }

    public static class HZInterstitialAd
    {
        internal static readonly AdSlot slot = new AdSlot("interstitial");

        public static void Fetch() { slot.ready = true; }

        public static bool IsAvailable() { return slot.ready; }

        public static void Show() { slot.Show(); }
    }

    public static class HZVideoAd
    {
        internal static readonly AdSlot slot = new AdSlot("video");

        public static void Fetch() { slot.ready = true; }

        public static bool IsAvailable() { return slot.ready; }

        public static void Show() { slot.Show(); }
    }

    public static class HZIncentivizedAd
    {
        internal static readonly AdSlot slot = new AdSlot("incentivized video");

        public static void Fetch() { slot.ready = true; }

        public static bool IsAvailable() { return slot.ready; }

        public static void Show() { slot.Show(); }
    }
}
