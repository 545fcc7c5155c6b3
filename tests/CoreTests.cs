/*
 * Unit tests for the model, formatting, storage and prestige helpers, run without a live scene.
 * Each test builds its objects directly, calls them and checks the returned numbers, strings or
 * reloaded saves. The base class gives every test an empty save folder and an initialized store,
 * so loads without saved files return defaults. Static state such as the coin cap, the gem balance
 * and the bonus factors carries over between calls within a test, so the order of steps matters.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClickerCore.Model;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace ClickerCore.Tests
{
    public class CoreTests : GameTest
    {
        [Fact]
        public void SkillHelperGrowsCostAndPowerWithTheLevel()
        {
            // A level-2 skill; the expected values below are what this configuration must produce.
            Skill skill = new Skill(2, 10, 10, 1.5, 10, 1.5);

            Assert.Equal(23, skill.CalculateCost());
            Assert.Equal(15, skill.CalculatePower());
            Assert.Equal(23, skill.CalculateNextLevelPower());
            // Growth is the gap between next and current power: 23 - 15 = 8.
            Assert.Equal(8, skill.CalculateNextLevelPowerGrowth());
            Assert.Equal(1.5, skill.CalculateCurrentLevelMultiplier());
            Assert.Equal(2.25, skill.CalculateNextLevelMultiplier());
            // Multiplier growth is likewise 2.25 - 1.5 = 0.75.
            Assert.Equal(0.75f, skill.CalculateNextLevelMultiplierGrowth());

            // Upgrade returns the same 23 that CalculateCost gave and moves the level from 2 to 3.
            Assert.Equal(23, skill.Upgrade());
            Assert.Equal(3, skill.Level);
            // A level-0 skill has no power at all.
            Assert.Equal(0, new Skill(0, 10, 10, 1.5, 10, 1.5).CalculatePower());
        }

        [Fact]
        public void ShortStringsTakeOneSuffixPerThousand()
        {
            // Values below 1000, and negative values such as -5000, keep their plain digits and
            // get no suffix.
            Assert.Equal("999", 999L.ToShortString());
            Assert.Equal("-5000", (-5000L).ToShortString());
            Assert.Equal("1.0 K", 1000L.ToShortString());
            // One decimal is kept, so 1234567 shows as 1.2 M; the decimal point is '.' because the
            // base class sets the invariant culture.
            Assert.Equal("1.2 M", 1234567L.ToShortString());
            Assert.Equal("2.5 B", 2500000000L.ToShortString());
            Assert.Equal("3.0 T", 3000000000000L.ToShortString());
            Assert.Equal("1.5 Q", 1500000000000000L.ToShortString());

            Assert.Equal("999", 999L.ToShortString2F());
            Assert.Equal("1.23 K", 1234L.ToShortString2F());
            Assert.Equal("1.23 M", 1234567L.ToShortString2F());
            // 12349000000 is 12.349 billion, shown with two decimals as 12.35.
            Assert.Equal("12.35 B", 12349000000L.ToShortString2F());
            Assert.Equal("4.56 T", 4560000000000L.ToShortString2F());
            Assert.Equal("7.89 Q", 7890000000000000L.ToShortString2F());
        }

        [Fact]
        public void StorageHelperLoadsWhatItSavedAndDefaultsWithoutFiles()
        {
            // The save folder starts empty, so every load here yields defaults: no gold, 13
            // buildings, 8 achievements, and merchant and prestige at level 1.
            Assert.Equal(0, StorageHelper.LoadGold().Quantity);
            Assert.Equal(13, StorageHelper.LoadBuildings().Count);
            Assert.Equal(8, StorageHelper.LoadAchievements().Count);
            Assert.Equal(1, StorageHelper.LoadMerchant().MerchantTapBonus.Level);
            Assert.Equal(1, StorageHelper.LoadPrestige().CurrentLevel);

            // Each list or object is loaded, changed and saved through its own Save method, so the
            // reloads below prove each round trip.
            StorageHelper.SaveGold(new Gold(500));
            List<Building> buildings = StorageHelper.LoadBuildings();
            buildings[1].Builded = true;
            buildings.SaveBuildings();
            List<Achievement> achievements = StorageHelper.LoadAchievements();
            achievements[2].Medal = AchievementMedal.SILVER;
            achievements.SaveAchievements();
            Merchant merchant = StorageHelper.LoadMerchant();
            merchant.MerchantTapBonus.Level = 4;
            merchant.SaveMerchant();
            Prestige prestige = StorageHelper.LoadPrestige();
            prestige.CurrentLevel = 3;
            prestige.SavePrestige();

            Assert.Equal(500, StorageHelper.LoadGold().Quantity);
            Assert.True(StorageHelper.LoadBuildings()[1].Builded);
            Assert.Equal(AchievementMedal.SILVER, StorageHelper.LoadAchievements()[2].Medal);
            Assert.Equal(4, StorageHelper.LoadMerchant().MerchantTapBonus.Level);
            Assert.Equal(3, StorageHelper.LoadPrestige().CurrentLevel);

            // A gold file that cannot be read as a save makes LoadGold fall back to zero gold
            // rather than fail.
            File.WriteAllText(Application.persistentDataPath + "/gold.gd", "not a save");
            Assert.Equal(0, StorageHelper.LoadGold().Quantity);

            // Reset brings buildings, achievements, merchant and prestige back to their defaults.
            StorageHelper.Reset();
            Assert.False(StorageHelper.LoadBuildings()[1].Builded);
            Assert.Equal(AchievementMedal.NONE, StorageHelper.LoadAchievements()[2].Medal);
            Assert.Equal(1, StorageHelper.LoadMerchant().MerchantTapBonus.Level);
            Assert.Equal(1, StorageHelper.LoadPrestige().CurrentLevel);
        }

        [Fact]
        public void GoldStopsAtTheCoinCapAndSaysSo()
        {
            // A PrestigeController is created before the static PrestigeController.MaxCoins is
            // read below.
            new PrestigeController();
            int raised = 0;
            Gold.MaxCoins onMaxCoins = () => raised++;
            Gold.OnMaxCoins += onMaxCoins;
            try
            {
                // Reaching the cap exactly does not raise the event; only the next Add, which
                // would go past it, does.
                Gold gold = new Gold(PrestigeController.MaxCoins - 1);
                gold.Add(1);
                Assert.Equal(PrestigeController.MaxCoins, gold.Quantity);
                Assert.Equal(0, raised);

                gold.Add(1);
                Assert.Equal(PrestigeController.MaxCoins, gold.Quantity);
                Assert.Equal(1, raised);
            }
            finally
            {
                // OnMaxCoins is static, so the handler is removed even if an assertion fails, or
                // it would keep counting in later tests.
                Gold.OnMaxCoins -= onMaxCoins;
            }

            // With no handler attached, gold already at the cap still stays at the cap.
            Gold capped = new Gold(PrestigeController.MaxCoins);
            capped.Add(1);
            Assert.Equal(PrestigeController.MaxCoins, capped.Quantity);
        }

        [Fact]
        public void GemsBoughtUpToTheLevelsMaximumUpgradePrestige()
        {
            PrestigeController prestige = new PrestigeController();
            // At level 1, gems can be bought and prestige cannot yet be upgraded.
            Assert.True(prestige.CanBuyGems());
            Assert.False(prestige.CanUpgradePrestige());

            for (int gem = 0; gem < 4; gem++)
                prestige.BuyGem();

            // Four gems fill level 1: buying stops and the upgrade opens.
            Assert.Equal(4, StoreInventory.GetItemBalance(SoomlaAssets.GEM_CURRENCY_ID));
            Assert.False(prestige.CanBuyGems());
            Assert.True(prestige.CanUpgradePrestige());

            // The upgrade spends all gems and moves to level 2 with multiplier 2 and a cap of
            // 40000000000000 coins, and saves the new level.
            prestige.UpgradePrestige();
            Assert.Equal(0, PrestigeController.GetGemsBalance());
            Assert.Equal(2, PrestigeController.CurrentPrestigeLevelNumber);
            Assert.Equal(2f, PrestigeController.PrestigeMultiplier);
            Assert.Equal(40000000000000, PrestigeController.MaxCoins);
            Assert.Equal(2, StorageHelper.LoadPrestige().CurrentLevel);

            Prestige last = StorageHelper.LoadPrestige();
            // A saved level of 12 is loaded by the new controller; even with 50000 gems the
            // upgrade leaves level and gems unchanged, and the next multiplier stays 12.
            last.CurrentLevel = 12;
            last.SavePrestige();
            prestige = new PrestigeController();
            prestige.GiveGem(50000);
            prestige.UpgradePrestige();
            Assert.Equal(12, StorageHelper.LoadPrestige().CurrentLevel);
            Assert.Equal(50000, PrestigeController.GetGemsBalance());
            Assert.Equal(12f, PrestigeController.NextPrestigeMultiplier);
        }

        [Fact]
        public void BuildingControllersFollowTheirBuildings()
        {
            List<Building> buildings = StorageHelper.CreateBuildings();
            Building police = buildings.First(b => b.BuildingType == BuildingTypes.SOLDIERS_RESEARCH);
            Building gym = buildings.First(b => b.BuildingType == BuildingTypes.GENERAL_RESEARCH);

            // Soldier powers stay 0 until SetUpSoldiers reads them from the default police
            // building: 500 per tap and 750 idle.
            SoldiersBuildingController soldiers = new SoldiersBuildingController(police);
            Assert.Equal(0, soldiers.SoldiersTapPower);
            soldiers.SetUpSoldiers();
            Assert.Equal(500, soldiers.SoldiersTapPower);
            Assert.Equal(750, soldiers.SoldiersIdlePower);

            GeneralResearchBuildingController research = new GeneralResearchBuildingController(gym);
            // An unbuilt gym gives neutral multipliers of 1, while the next tap level is already
            // worth 1.05.
            Assert.Equal(1, research.BonusTapMultiplier);
            Assert.Equal(1, research.BonusIdleMultiplier);
            research.CalculateNextLevelBonusTapMultiplier();
            Assert.Equal(1.05, research.NextLevelBonusTapMultiplier);

            // The controller holds the same building object, so building it and raising its tap
            // level take effect on the next SetUp: tap 1.11, idle still 1.
            gym.Builded = true;
            gym.Tap.Level = 3;
            research.SetUp();
            Assert.Equal(1.11, research.BonusTapMultiplier);
            Assert.Equal(1, research.BonusIdleMultiplier);

            // The controller works on the building's own Opponents, so ResetHealth restores 40000
            // after damage and destroying them marks the police building's opponents.
            OpponentsController opponents = new OpponentsController(police.Opponents);
            opponents.Health -= 1000;
            opponents.ResetHealth();
            Assert.Equal(40000, opponents.Health);
            opponents.DestroyOpponents();
            Assert.True(police.Opponents.Destroyed);
        }
    }
}
