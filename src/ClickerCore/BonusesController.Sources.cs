namespace ClickerCore
{
    using UnityEngine;
    using ClickerCore.Model;

    public partial class BonusesController
    {
        /// <summary>
        /// Prestige acts through the PRESTIGE achievement, whose multiplier CheckAchievements takes
        /// from PrestigeController, so this recalculates the achievements' tap factor.
        /// </summary>
        private void CalculatePrestigeTapMultiplier()
        {
            CalculateAchievementsTapMultiplier();
        }

        private void CalculateMerchantIdleMultiplier()
        {
            merchantIdleMultiplier = SkillHelper.CalculateCurrentLevelMultiplier(MerchantController.Merchant.MerchantTapBonus);
        }

        /// <summary>
        /// The palace is the CASTLE building; until one is built its factors stay 1.
        /// </summary>
        private void CalculatePalaceTapMultiplier()
        {
            Building palace = GetBuildedPalace();
            palaceTapMultiplier = palace != null ? SkillHelper.CalculateCurrentLevelMultiplier(palace.Tap) : 1;
        }

        private void CalculatePalaceIdleMultiplier()
        {
            Building palace = GetBuildedPalace();
            palaceIdleMultiplier = palace != null ? SkillHelper.CalculateCurrentLevelMultiplier(palace.Idle) : 1;
        }

        private static Building GetBuildedPalace()
        {
            Building palace = BuildingsController.GetBuilding(BuildingTypes.CASTLE);
            return palace != null && palace.Builded ? palace : null;
        }
    }
}
