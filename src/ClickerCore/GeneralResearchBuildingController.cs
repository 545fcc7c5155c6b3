/*
 * Turns the tap and idle skills of one research building into multipliers by dividing their power
 * by 100, and caches the results in fields that the read-only properties expose. The constructor
 * runs SetUp, so the current multipliers are ready at once. The next-level values stay zero until
 * their own Calculate methods are called, and no value updates by itself after an upgrade.
 */
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;

namespace ClickerCore
{
    public class GeneralResearchBuildingController
    {
        // Accessible properties
        public double BonusTapMultiplier { get { return this.bonusTapMultiplier; } }
        public double BonusIdleMultiplier { get { return this.bonusIdleMultiplier; } }
        public double NextLevelBonusTapMultiplier { get { return nextLevelBonusTapMultiplier; } }
        public double NextLevelBonusIdleMultiplier { get { return nextLevelBonusIdleMultiplier; } }
        public Building GeneralResearchBuilding { get { return this.generalResearchBuilding; } }

        // Backing fields
        private double bonusTapMultiplier;
        private double bonusIdleMultiplier;
        private double nextLevelBonusTapMultiplier;
        private double nextLevelBonusIdleMultiplier;
        private Building generalResearchBuilding;

        // Constructors
        public GeneralResearchBuildingController(Building generalResearchBuilding)
        {
            this.generalResearchBuilding = generalResearchBuilding;
            this.SetUp();
        }

        // Explicit methods
        public void CalculateBonusTapMultiplier()
        {
            // An unbuilt building gives a neutral multiplier of 1; once it is built, a tap power
            // of 150 gives 1.5.
            if (this.generalResearchBuilding.Builded)
                this.bonusTapMultiplier = this.generalResearchBuilding.Tap.CalculatePower() / 100.0;
            else
                this.bonusTapMultiplier = 1;
        }

        public void CalculateBonusIdleMultiplier()
        {
            if (this.generalResearchBuilding.Builded)
                this.bonusIdleMultiplier = this.generalResearchBuilding.Idle.CalculatePower() / 100.0;
            else
                this.bonusIdleMultiplier = 1;
        }

        public void CalculateNextLevelBonusTapMultiplier()
        {
            // Unlike the current values, this does not check Builded, so it previews the next
            // level either way.
            this.nextLevelBonusTapMultiplier = this.generalResearchBuilding.Tap.CalculateNextLevelPower()/ 100.0;
        }

        public void CalculateNextLevelBonusIdleMultiplier()
        {
            this.nextLevelBonusIdleMultiplier = this.generalResearchBuilding.Idle.CalculateNextLevelPower() / 100.0;
        }

        public void SetUp()
        {
            this.CalculateBonusTapMultiplier();
            this.CalculateBonusIdleMultiplier();
        }
    }
}
