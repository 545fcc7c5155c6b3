/*
 * Tests the achievements, bonuses and building checks against the saved buildings. Each test
 * constructs prestige, buildings and achievements in the order GameController.Awake uses, then
 * sets levels, flags or multipliers directly and asserts the medals, multipliers and displays that
 * follow.
 */
using System;
using System.Linq;
using ClickerCore.Model;
using Xunit;

namespace ClickerCore.Tests
{
    public class AchievementsTests : GameTest
    {
        /// <summary>
        /// xUnit constructs the class once per test, so each test starts from freshly loaded
        /// controllers.
        /// </summary>
        public AchievementsTests()
        {
            new PrestigeController();
            new BuildingsController();
            new AchievementsController();
        }

        /// <summary>
        /// First throws when no achievement of that type is loaded.
        /// </summary>
        private static Achievement Find(AchievementType type)
        {
            return AchievementsController.Achievements.First(a => a.AchievementType == type);
        }

        private static AchievementDisplay Display(AchievementType type)
        {
            return AchievementsController.AchievementDisplays.First(d => d.Type == type);
        }

        /// <summary>
        /// Sets every GENERAL building's idle level, which is what AllGeneralUpgradedIdleTo checks.
        /// </summary>
        private static void UpgradeGeneralIdleTo(int level)
        {
            foreach (Building building in BuildingsController.Buildings.Where(b => b.BuildingType == BuildingTypes.GENERAL))
                building.Idle.Level = level;
        }

        [Fact]
        public void OneCheckClimbsEveryMedalTheBuildingsAllow()
        {
            // The achievement building must be built, or CheckAchievements awards nothing (see the
            // next test).
            BuildingsController.AchievementBuilding.Builded = true;
            UpgradeGeneralIdleTo(30);
            BuildingsController.SoldiersBuilding.Tap.Level = 30;
            BuildingsController.SoldiersBuilding.Idle.Level = 30;
            BuildingsController.ResearchBuilding.Tap.Level = 10;
            BuildingsController.ResearchBuilding.Idle.Level = 10;

            // A single check awards the highest medal each achievement has reached, not one step
            // at a time.
            AchievementsController.CheckAchievements();

            Assert.Equal(AchievementMedal.GOLD, Find(AchievementType.BUILDINGS_IDLE_UPGRADE).Medal);
            Assert.Equal(AchievementMedal.BRONZE, Find(AchievementType.SOLDIERS_UPGRADE).Medal);
            Assert.Equal(AchievementMedal.BRONZE, Find(AchievementType.GENERAL_UPGRADE).Medal);
            Assert.Equal(AchievementMedal.NONE, Find(AchievementType.AREA_CLEARED).Medal);
            // The idle product here is the idle upgrade's gold 1.3 times 1.1 for each of the two
            // bronze medals.
            Assert.Equal(1.3f * 1.1f * 1.1f, AchievementsController.AchievementsIdleMultiplier, 1e-6);
            // CheckAchievements also saves, so the loaded achievements show the gold medal.
            Assert.Equal(AchievementMedal.GOLD, StorageHelper.LoadAchievements().First(a => a.AchievementType == AchievementType.BUILDINGS_IDLE_UPGRADE).Medal);

            // Destroying every building's opponents is what AllAreaCleared needs for AREA_CLEARED.
            foreach (Building building in BuildingsController.Buildings)
                building.Opponents.Destroyed = true;
            AchievementsController.CheckAchievements();
            Assert.Equal(AchievementMedal.GOLD, Find(AchievementType.AREA_CLEARED).Medal);
        }

        [Fact]
        public void NothingIsCheckedWhileTheAchievementBuildingIsUnbuilt()
        {
            // The achievement building stays unbuilt here, so even level 30 gives no medal.
            UpgradeGeneralIdleTo(30);

            AchievementsController.CheckAchievements();

            Assert.Equal(AchievementMedal.NONE, Find(AchievementType.BUILDINGS_IDLE_UPGRADE).Medal);
            // The display is not moved on either: its next medal stays NONE.
            Assert.Equal(AchievementMedal.NONE, Display(AchievementType.BUILDINGS_IDLE_UPGRADE).NextMedal);
        }

        [Fact]
        public void TapAndIdleMultipliersAreTheProductOfTheirAchievements()
        {
            // Multipliers are set directly, with no check, to test only the products.
            Find(AchievementType.BUILDINGS_BUILDED).Multiplier = 1.1;
            Find(AchievementType.BUILDINGS_TAP_UPGRADE).Multiplier = 1.3;
            Find(AchievementType.AREA_CLEARED).Multiplier = 1.2;

            // The tap product is 1.1 × 1.3 = 1.43; AREA_CLEARED's 1.2 counts only toward idle.
            Assert.Equal(1.43, AchievementsController.CalculateTapMultiplier(), 1e-6);
            Assert.Equal(1.2, AchievementsController.CalculateIdleMultiplier(), 1e-6);
        }

        [Fact]
        public void DisplaysShowTheNextMedalAndWholePercents()
        {
            BuildingsController.AchievementBuilding.Builded = true;
            // Level 25 reaches silver on the idle upgrade but not gold.
            UpgradeGeneralIdleTo(25);
            AchievementsController.CheckAchievements();

            AchievementDisplay idle = Display(AchievementType.BUILDINGS_IDLE_UPGRADE);
            Assert.Equal(AchievementMedal.SILVER, idle.CurrentMedal);
            Assert.Equal(AchievementMedal.GOLD, idle.NextMedal);
            // Increases are whole percents: silver's 1.2 shows 20, and NextIncrease is the step to
            // gold, 30 − 20 = 10.
            Assert.Equal(20, idle.CurrentIncrease);
            Assert.Equal(10, idle.NextIncrease);
            Assert.Equal("GET ALL PEOPLE TO LVL30", idle.Description);

            UpgradeGeneralIdleTo(30);
            AchievementsController.CheckAchievements();
            Assert.Equal(30, idle.CurrentIncrease);
            // At gold there is no next medal, so NextMedal is NONE.
            Assert.Equal(AchievementMedal.NONE, idle.NextMedal);

            AchievementDisplay prestige = Display(AchievementType.PRESTIGE);
            // With no prestige yet, the next PRESTIGE medal is bronze, worth 100%.
            Assert.Equal(AchievementMedal.BRONZE, prestige.NextMedal);
            Assert.Equal(100, prestige.NextIncrease);
        }

        [Fact]
        public void BonusesMultiplyTheFactorOfEverySource()
        {
            Add<MerchantController>();
            BonusesController bonuses = new BonusesController();
            BuildingsController.AchievementBuilding.Builded = true;
            BuildingsController.ResearchBuilding.Tap.Level = 3;
            BuildingsController.ResearchBuilding.Idle.Level = 2;
            MerchantController.Merchant.MerchantTapBonus.Level = 3;
            PrestigeController.Prestige.CurrentLevel = 2;
            // The palace and the idle merchant factors are computed first, since ALL does not
            // recompute them.
            bonuses.CalculateBonusTapMultiplier(BonusType.PALACE);
            bonuses.CalculateBonusIdleMultiplier(BonusType.PALACE);
            bonuses.CalculateBonusIdleMultiplier(BonusType.MERCHANT);

            bonuses.CalculateBonusTapMultiplier(BonusType.ALL);
            // No palace is built yet, so its factors are 1 and the product comes from the other
            // sources.
            Assert.Equal(1.05 * 1.05 * 1.05 * 1.05 * 2, BonusesController.BonusTapMultiplier, 1e-6);
            bonuses.CalculateBonusIdleMultiplier(BonusType.ALL);
            Assert.Equal(1.05 * 1.05 * 1.05, BonusesController.BonusIdleMultiplier, 1e-6);

            // ALL leaves the palace factor, and the idle ALL the merchant's, as they were.
            BuildingsController.Buildings.Add(new Building(14, "Palace", 0, new Coordinates(), true, BuildingTypes.CASTLE,
                new Skill(2, 10, 1, 2, 1, 1), new Skill(3, 10, 1, 2, 1, 1), new Opponents(0, true, 0)));
            // With the palace added and the merchant's level lowered, the idle ALL still gives the
            // old product, showing neither source was read.
            MerchantController.Merchant.MerchantTapBonus.Level = 1;
            bonuses.CalculateBonusIdleMultiplier(BonusType.ALL);
            Assert.Equal(1.05 * 1.05 * 1.05, BonusesController.BonusIdleMultiplier, 1e-6);

            bonuses.CalculateBonusTapMultiplier(BonusType.PALACE);
            bonuses.CalculateBonusIdleMultiplier(BonusType.PALACE);
            bonuses.CalculateBonusIdleMultiplier(BonusType.MERCHANT);
            // Recomputing the palace adds its tap factor 2; the idle product becomes research's
            // 1.05 times the palace's 4, the merchant at level 1 giving 1.
            Assert.Equal(1.05 * 1.05 * 1.05 * 1.05 * 2 * 2, BonusesController.BonusTapMultiplier, 1e-6);
            Assert.Equal(1.05 * 4, BonusesController.BonusIdleMultiplier, 1e-6);

            BuildingsController.ResearchBuilding.Tap.Level = 1;
            bonuses.CalculateBonusTapMultiplier(BonusType.GENERAL_RESEARCH);
            bonuses.CalculateBonusTapMultiplier(BonusType.MERCHANT);
            PrestigeController.Prestige.CurrentLevel = 3;
            bonuses.CalculateBonusTapMultiplier(BonusType.PRESTIGE);
            // Research and merchant at level 1 give 1, leaving prestige's 3 at level 3 and the
            // palace's 2.
            Assert.Equal(3 * 2, BonusesController.BonusTapMultiplier, 1e-6);

            Find(AchievementType.BUILDINGS_BUILDED).Multiplier = 1.1;
            Find(AchievementType.AREA_CLEARED).Multiplier = 1.2;
            // The prestige factor lives in the achievements' tap product, so recalculating
            // ACHIEVEMENT keeps the 3 and adds BUILDINGS_BUILDED's 1.1.
            bonuses.CalculateBonusTapMultiplier(BonusType.ACHIEVEMENT);
            bonuses.CalculateBonusIdleMultiplier(BonusType.ACHIEVEMENT);
            Assert.Equal(1.1 * 3 * 2, BonusesController.BonusTapMultiplier, 1e-6);
            // AREA_CLEARED's 1.2 enters only the idle product, beside research's 1.05 and the
            // palace's 4.
            Assert.Equal(1.05 * 1.2 * 4, BonusesController.BonusIdleMultiplier, 1e-6);
        }

        [Fact]
        public void BuildingChecksNeedEveryBuilding()
        {
            // The freshly loaded buildings fail every check, including idle level 1 for the
            // general buildings.
            Assert.False(BuildingsController.AllAreaCleared());
            Assert.False(BuildingsController.AllBuildingsBuilded());
            Assert.False(BuildingsController.AllGeneralUpgradedTaptoMax());
            Assert.False(BuildingsController.AllGeneralUpgradedIdleTo(1));

            foreach (Building building in BuildingsController.Buildings)
            {
                building.Opponents.Destroyed = true;
                building.Builded = true;
                if (building.BuildingType == BuildingTypes.GENERAL)
                    building.Tap.Level = building.Tap.MaxLevel;
            }
            // Level 5 on every general building sets up the inclusive bound checked below.
            UpgradeGeneralIdleTo(5);

            Assert.True(BuildingsController.AllAreaCleared());
            Assert.True(BuildingsController.AllBuildingsBuilded());
            Assert.True(BuildingsController.AllGeneralUpgradedTaptoMax());
            Assert.True(BuildingsController.AllGeneralUpgradedIdleTo(5));
            // Level 6 is above every general building's idle level, so the check fails.
            Assert.False(BuildingsController.AllGeneralUpgradedIdleTo(6));
        }
    }
}
