/*
 * Keeps one cached tap and one idle factor per bonus source and multiplies them into
 * BonusTapMultiplier and BonusIdleMultiplier. A caller names the source that changed; only that
 * factor is recomputed from the research building, the merchant or the achievement controller, and
 * then the whole product is rebuilt, so the other factors keep their cached values. All factors
 * are static and start at 1, so a source not yet computed leaves the product unchanged.
 */
namespace ClickerCore
{
    using UnityEngine;

    public partial class BonusesController
    {
        public BonusesController()
        {
        }

        private static double bonusTapMultiplier = 1;
        public static double BonusTapMultiplier
        {
            get
            {
                return bonusTapMultiplier;
            }
        }

        private static double bonusIdleMultiplier = 1;
        public static double BonusIdleMultiplier
        {
            get
            {
                return bonusIdleMultiplier;
            }
        }

        public static double BonusTapX50GoldTreshold
        {
            get;
            set;
        }

        private static double generalTapMultiplier = 1;
        private static double generalIdleMultiplier = 1;
        private static double merchantTapMultiplier = 1;
        private static double merchantIdleMultiplier = 1;
        private static double achievementsTapMultiplier = 1;
        private static double achievementsIdleMultiplier = 1;
        private static double palaceTapMultiplier = 1;
        private static double palaceIdleMultiplier = 1;
        /// <summary>
        /// Integer factor included in both products; at 2 it doubles every bonus.
        /// </summary>
        public static int coinDoublerMultiplier = 1;

        public void CalculateBonusTapMultiplier(BonusType type)
        {
            switch (type)
            {
                case BonusType.GENERAL_RESEARCH:
                    CalculateGeneralTapMultiplier();
                    break;
                case BonusType.MERCHANT:
                    CalculateMerchantTapMultiplier();
                    break;
                case BonusType.ACHIEVEMENT:
                    CalculateAchievementsTapMultiplier();
                    break;
                case BonusType.PALACE:
                    CalculatePalaceTapMultiplier();
                    break;
                case BonusType.PRESTIGE:
                    CalculatePrestigeTapMultiplier();
                    break;
                // ALL recomputes the general, merchant and achievement tap factors; other factors
                // keep their cached values.
                case BonusType.ALL:
                    CalculateAllTapMultipliers();
                    break;
            }
            // Rebuilt even when the type matches no case, so a change to coinDoublerMultiplier
            // takes effect with any type passed in.
            MultiplyAllTapMultipliers();
        }

        public void CalculateBonusIdleMultiplier(BonusType type)
        {
            switch (type)
            {
                case BonusType.GENERAL_RESEARCH:
                    CalculateGeneralIdleMultiplier();
                    break;
                case BonusType.MERCHANT:
                    CalculateMerchantIdleMultiplier();
                    break;
                case BonusType.ACHIEVEMENT:
                    CalculateAchievementsIdleMultiplier();
                    break;
                case BonusType.PALACE:
                    CalculatePalaceIdleMultiplier();
                    break;
                case BonusType.ALL:
                    CalculateAllIdleMultipliers();
                    break;
            }
            MultiplyAllIdleMultipliers();
        }

        private void CalculateGeneralTapMultiplier()
        {
            // Factor derived by SkillHelper from the research building's tap skill level.
            generalTapMultiplier = SkillHelper.CalculateCurrentLevelMultiplier(BuildingsController.ResearchBuilding.Tap);
        }

        private void CalculateGeneralIdleMultiplier()
        {
            generalIdleMultiplier = SkillHelper.CalculateCurrentLevelMultiplier(BuildingsController.ResearchBuilding.Idle);
        }

        private void CalculateMerchantTapMultiplier()
        {
            merchantTapMultiplier = SkillHelper.CalculateCurrentLevelMultiplier(MerchantController.Merchant.MerchantTapBonus);
        }

        private void CalculateAchievementsTapMultiplier()
        {
            // Runs a full achievement check first so medals earned since the last pass are
            // counted; that pass also saves the achievements.
            AchievementsController.CheckAchievements();
            achievementsTapMultiplier = AchievementsController.CalculateTapMultiplier();
        }

        private void CalculateAchievementsIdleMultiplier()
        {
            AchievementsController.CheckAchievements();
            achievementsIdleMultiplier = AchievementsController.CalculateIdleMultiplier();
        }

        private void MultiplyAllIdleMultipliers()
        {
            // Example: coinDoubler 2, general idle 1.5 and the other factors at 1 give 2 × 1.5 =
            // 3.0.
            bonusIdleMultiplier = coinDoublerMultiplier * generalIdleMultiplier * merchantIdleMultiplier * achievementsIdleMultiplier * palaceIdleMultiplier;
        }

        private void MultiplyAllTapMultipliers()
        {
            bonusTapMultiplier = coinDoublerMultiplier * generalTapMultiplier * merchantTapMultiplier * achievementsTapMultiplier * palaceTapMultiplier;
        }

        private void CalculateAllTapMultipliers()
        {
            CalculateGeneralTapMultiplier();
            CalculateMerchantTapMultiplier();
            CalculateAchievementsTapMultiplier();
        }

        private void CalculateAllIdleMultipliers()
        {
            // The ALL case for idle recomputes only the general and achievement factors; the
            // merchant idle factor keeps its cached value.
            CalculateGeneralIdleMultiplier();
            CalculateAchievementsIdleMultiplier();
        }
    }
}
