/*
 * Scene tests that start the merchant, game and blessing components through StartScene and drive
 * them with engine frames. They check daily gifts, gold and tap-bonus ads, the ad timer across a
 * pause, coin doublers, the blessing's choice of building and income from saved buildings. Results
 * are read from console output, from static controller fields and from files reloaded through
 * StorageHelper. Ad offers depend on time played, so the tests advance exact numbers of seconds
 * around each expected offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClickerCore.Model;
using Heyzap;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace ClickerCore.Tests
{
    public class SceneTests : GameTest
    {
        // The first offer: 180 s of one tap a second with the House's tap of 5, seven taps counted.
        private const long GoldPerAd = 180 * 7 * 5;

        private static void UseUpTheAd()
        {
            // Showing the incentivized ad with an empty listener consumes it, so a later DisplayAd
            // in the same stretch pays nothing.
            HZIncentivizedAd.SetDisplayListener((adState, adTag) => { });
            HZIncentivizedAd.Show();
        }

        [Fact]
        public void DailyGiftsAddTheirGoldToTheSavedGold()
        {
            MerchantController merchant = StartScene();
            // The first gift is counted when the scene starts.
            Assert.Equal(1, MerchantController.Merchant.TodayGiftCounter);

            // Moving the next gift one minute into the past makes it due within the following 11
            // s.
            MerchantController.Merchant.NextGiftTime = DateTime.Now.AddMinutes(-1);
            string output = Capture(() => Run(11));

            Assert.Equal(GoldPerAd, StorageHelper.LoadGold().Quantity);
            Assert.Equal(2, StorageHelper.LoadMerchant().TodayGiftCounter);
            Assert.Contains("Next gift in 30 min", output);

            // Postponing makes a second gift pay 6300 more within 2.5 s, yet the day's counter
            // stays at 2.
            merchant.PostPoneGift();
            Run(2.5f);
            Assert.Equal(2 * GoldPerAd, StorageHelper.LoadGold().Quantity);
            Assert.Equal(2, MerchantController.Merchant.TodayGiftCounter);
        }

        [Fact]
        public void AnAcceptedGoldAdPaysItsGold()
        {
            MerchantController merchant = StartScene();
            // Offers come only 540 s into the first day: none by 539.1 s, one by 541.1 s.
            MerchantController.UpgradeMerchantToMax();
            Assert.Equal(0, SoomlaStart.DaysOfPlay());

            // On the first day the first offer waits twice the first day's interval.
            Assert.DoesNotContain("Watch an ad", Capture(() => Run(539)));
            Assert.Contains("Watch an ad to earn 6.3 K gold?", Capture(() => Run(2)));

            merchant.DisplayAd();
            Assert.Equal(GoldPerAd, StorageHelper.LoadGold().Quantity);

            // With the ad used up, accepting adds no gold; once a coin doubler is owned, the total
            // reaches twice 6300.
            UseUpTheAd();
            merchant.DisplayAd();
            Assert.Equal(GoldPerAd, StorageHelper.LoadGold().Quantity);

            StoreInventory.GiveItem(SoomlaAssets.COIN_DOUBLER_ID, 1);
            merchant.DisplayAd();
            Assert.Equal(2 * GoldPerAd, StorageHelper.LoadGold().Quantity);
        }

        [Fact]
        public void AnAcceptedTapBonusAdRaisesTheMerchantsTapBonus()
        {
            MerchantController merchant = StartScene();
            // The first offer is due here; the loop then waits up to 40 further offers for a tap
            // bonus.
            Run(540);
            // Each offer is a tap bonus or gold at random; the next comes 270 s later.
            for (int offer = 0; offer < 40 && !Capture(() => Run(270)).Contains("tap bonus?"); offer++)
            {
            }

            merchant.DisplayAd();

            // Accepting raises the bonus from level 1 to 2, saves it and sets the static tap
            // factor to 1.05.
            Assert.Equal(2, MerchantController.Merchant.MerchantTapBonus.Level);
            Assert.Equal(2, StorageHelper.LoadMerchant().MerchantTapBonus.Level);
            Assert.Equal(1.05, BonusesController.BonusTapMultiplier, 1e-9);
        }

        [Fact]
        public void NoAdIsOfferedWhileNoneIsAvailable()
        {
            StartScene();
            MerchantController.UpgradeMerchantToMax();
            UseUpTheAd();

            // With the ad used up, still no offer after 541 s; one shows within the next 4.5 s.
            Assert.DoesNotContain("Watch an ad", Capture(() => Run(541)));
            Assert.Contains("Watch an ad", Capture(() => Run(4.5f)));
        }

        [Fact]
        public void ResumingTheGameRestartsTheAdTimer()
        {
            StartScene();
            Run(300);
            // After pausing and resuming at 300 s, the next offer again waits the full 540 s
            // instead of the 240 s left.
            Engine.Pause(true);
            Engine.Pause(false);

            Assert.DoesNotContain("Watch an ad", Capture(() => Run(539)));
            Assert.Contains("Watch an ad", Capture(() => Run(2)));
        }

        [Fact]
        public void AnOwnedCoinDoublerDoublesTheIncomeBonuses()
        {
            StartScene(coinDoublers: 1);
            // One doubler doubles both factors, so the House's tap of 5 becomes 10.
            Assert.Equal(2, BonusesController.BonusTapMultiplier, 1e-9);
            Assert.Equal(2, BonusesController.BonusIdleMultiplier, 1e-9);
            Assert.Equal(10, GameController.BestGoldPerTapwBonus());

            // A scene started without it has the factor back at 1.
            Engine.Clear();
            // The second scene gives no doubler and its factors are back at 1.
            StartScene();
            Assert.Equal(1, BonusesController.BonusTapMultiplier, 1e-9);
            Assert.Equal(1, BonusesController.BonusIdleMultiplier, 1e-9);
            Assert.Equal(5, GameController.BestGoldPerTapwBonus());
        }

        [Fact]
        public void TheBlessingPicksGeneralBuildingsOnceTheFireStationIsBuilt()
        {
            StartScene();
            BlessedBuildingController blessing = UnityEngine.Object.FindObjectOfType<BlessedBuildingController>();

            Assert.Contains("Blessed building: none", Capture(blessing.Bless));
            // Until the fire station is built, no building is blessed and the ID stays -1.
            Assert.Equal(-1, BlessedBuildingController.BlessedBuildingID);

            BuildingsController.BlessedBuilding.Builded = true;
            List<int> general = BuildingsController.Buildings.Where(b => b.BuildingType == BuildingTypes.GENERAL).Select(b => b.BuildingID).ToList();
            int previous = -1;
            // Twenty blessings each pick a GENERAL building that differs from the one before.
            for (int bless = 0; bless < 20; bless++)
            {
                blessing.Bless();
                Assert.Contains(BlessedBuildingController.BlessedBuildingID, general);
                Assert.NotEqual(previous, BlessedBuildingController.BlessedBuildingID);
                previous = BlessedBuildingController.BlessedBuildingID;
            }
        }

        [Fact]
        public void IncomeCountsTheBuiltGeneralBuildingsWithTheirBonus()
        {
            List<Building> buildings = StorageHelper.CreateBuildings();
            buildings[0].Idle.Level = 1;
            buildings[1].Builded = true;
            buildings[1].Idle.Level = 1;
            buildings[3].Idle.Level = 1;
            Building gym = buildings.First(b => b.BuildingType == BuildingTypes.GENERAL_RESEARCH);
            gym.Tap.Level = 3;
            gym.Idle.Level = 2;
            // Saved before the scene starts, so the game loads these levels.
            buildings.SaveBuildings();

            StartScene();

            // Idle: (5 + 100) * 1.05 = 110.25, truncated to 110; buildings[3] is not in the sum.
            // Tap: 100 * 1.1025 = 110.25, also 110.
            Assert.Equal((long)((5 + 100) * 1.05), GameController.IdlePerSecwBonus);
            Assert.Equal((long)(100 * 1.1025), GameController.BestGoldPerTapwBonus());
        }
    }
}
