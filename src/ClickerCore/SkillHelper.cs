using ClickerCore.Model;
using System;

namespace ClickerCore
{
    public static class SkillHelper
    {
        #region Calculators
        /// <summary>
        /// This Method calculates current level cost
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static long CalculateCost(this Skill skill)
        {
            // The cost grows geometrically from level 0, for example base 10 with multiplier 1.5
            // at level 2 costs ceil(22.5) = 23.
            return (long)Math.Ceiling(skill.BaseUpgradeCost * Math.Pow(skill.UpgradeCostMultiplier, skill.Level));
        }

        /// <summary>
        /// This methode calculates current level power
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static long CalculatePower(this Skill skill)
        {
            if (skill.Level > 0)
                return (long)Math.Ceiling(skill.BasePower * Math.Pow(skill.PowerMultiplier, skill.Level - 1));
            else
                return 0;
        }

        /// <summary>
        /// This method return current power multiplier of Skill
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static double CalculateCurrentLevelMultiplier(this Skill skill)
        { 
            // At level 0 this gives 1 / PowerMultiplier, which differs from CalculatePower's 0.
            return Math.Pow(skill.PowerMultiplier, skill.Level - 1);

        }

        /// <summary>
        /// This metohd returns next level power multiplier of Skill
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static double CalculateNextLevelMultiplier(this Skill skill)
        {

            return Math.Pow(skill.PowerMultiplier, skill.Level);
        }

        /// <summary>
        /// This methode calcualtes next level power of Skill
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static long CalculateNextLevelPower(this Skill skill)
        {
            return (long)Math.Ceiling(skill.BasePower * Math.Pow(skill.PowerMultiplier, skill.Level));

        }

        /// <summary>
        /// This methode calculates growth between current and next level skill multiplier 
        /// </summary>
        /// <param name="skill"></param>
        /// <returns>difference between next multiplier minus current multiplier</returns>
        public static float CalculateNextLevelMultiplierGrowth(this Skill skill)
        {
            return (float)(skill.CalculateNextLevelMultiplier() - skill.CalculateCurrentLevelMultiplier());
        }

        /// <summary>
        /// This methode calculates the difference between current and next level skill power
        /// </summary>
        /// <param name="skill"></param>
        /// <returns>difference between next power minus current power</returns>
        public static long CalculateNextLevelPowerGrowth(this Skill skill)
        {
            return skill.CalculateNextLevelPower() - skill.CalculatePower();
        }
        #endregion

        #region Helper methodes
        public static long Upgrade(this Skill skill)
        {
            // Nothing stops the level at MaxLevel, so callers must compare first.
            skill.Level += 1;
            return skill.CalculatePower();
        }
        #endregion
    }
}
