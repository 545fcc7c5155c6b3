/*
 * Serializable data for upgradable skills and for soldier slots. Skill stores a level with its
 * cap, plus the base values and multipliers for power and for upgrade cost. Soldiers stores a
 * current and a maximum count with an array of costs.
 */
using System;

namespace ClickerCore.Model
{
    [Serializable]
    public class Skill
    {
        public Skill(){}
        
        public Skill(int level, int maxLevel, long basePower, double powerMultiplier, long baseUpgradeCost, double upgradeCostMultiplier)
        {
            this.Level = level;
            this.MaxLevel = maxLevel;
            this.BasePower = basePower;
            this.PowerMultiplier = powerMultiplier;
            this.BaseUpgradeCost = baseUpgradeCost;
            this.UpgradeCostMultiplier = upgradeCostMultiplier;
        }

        public int Level { get; set; }
        public int MaxLevel { get; set; }
        public long BasePower { get; set; }
        public double PowerMultiplier { get; set; }
        public long BaseUpgradeCost { get; set; }
        public double UpgradeCostMultiplier { get; set; }
    }

    [Serializable]
    public class Soldiers
    {
        public Soldiers(){}
        
        /// <summary>
        /// Stores the costs array by reference and leaves CurrentQuantity at 0.
        /// </summary>
        public Soldiers(int maxQuantity, long [] costs)
        {
            this.MaxQuantity = maxQuantity;
            this.Costs = costs;
        }

        public int CurrentQuantity { get; set; }
        public int MaxQuantity { get; set; }
        public long[] Costs { get; set; }
    }
}
