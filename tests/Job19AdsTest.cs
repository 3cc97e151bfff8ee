/*
 * Checks the ad layer by counting its console log lines: the banner load at game start, shown
 * interstitials and rewarded videos, and the no-ads purchase. When StoreAnswersPaid is issued as a
 * console command, the purchase stays unpaid and the button stays. When it is called directly, the
 * click sets isNoAds, destroys the banner, removes the button and silences interstitials.
 */
using System.IO;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job19AdsTest : GameTest
    {
        const string NoAds = "Canvas/inGame/btn_noAds";
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own capture from the
        /// constructor.
        /// </summary>
        readonly StringWriter output;

        public Job19AdsTest()
        {
            output = CaptureConsoleOut();
        }

        int Seen(string log)
        {
            // Counts non-overlapping matches of the literal text. Escaping stops the brackets in
            // "[Ads]" from being read as a character class.
            return Regex.Matches(output.ToString(), Regex.Escape(log)).Count;
        }

        /// <summary>
        /// Advances the interstitial counter n times without calling ShowInterstitial itself.
        /// </summary>
        static void CountCalls(int n)
        {
            for (int i = 0; i < n; i++)
                AdsManager.Instance.ShowInterstitialCountCall();
        }

        [Fact]
        public void AdsLoadAtStartAndTheStorePurchaseStaysUnpaid()
        {
            Game();
            Assert.Equal(1, Seen("[Ads] banner loaded"));
            AdsManager.Instance.ShowInterstitial();
            Assert.Equal(1, Seen("[Ads] interstitial shown"));

            // after a reload of the scene, one reward a video
            Game();
            Do("call MethodCaller MethodCaller.ShowRewardAds 0");
            Assert.Equal(1, Seen("[Ads] rewarded video shown"));
            Assert.Equal(1, Seen("HandleRewardBasedVideoRewarded event received"));

            Do("call AccountManger AccountManger.StoreAnswersPaid true");
            Do("click " + NoAds);
            Assert.NotNull(Host.Find(NoAds));
            Assert.False(AdsManager.Instance.isNoAds);
            AdsManager.Instance.ShowInterstitial();
            // Two shown interstitials in total: the purchase did not stop them.
            Assert.Equal(2, Seen("[Ads] interstitial shown"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PaidPurchaseStopsTheAdsAndHidesTheButton()
        {
            Game();
            AccountManger.Instance.StoreAnswersPaid(true);
            Do("click " + NoAds);
            Assert.True(AdsManager.Instance.isNoAds);
            Assert.Equal(1, Seen("[Ads] banner destroyed"));
            Assert.Null(Host.Find(NoAds));

            // Even after three counted calls plus a direct show, no interstitial line appears once
            // no-ads is set.
            CountCalls(3);
            AdsManager.Instance.ShowInterstitial();
            Assert.Equal(0, Seen("[Ads] interstitial shown"));
            Assert.Empty(Engine.Errors);
        }
    }
}
