/*
 * Loads the saved achievements, derives one display entry per achievement, and then grades each
 * achievement against progress read from the buildings and prestige controllers. All state is
 * static and shared, so the constructor must run before any static method: it fills the
 * achievement list, builds the displays that SetAchievementDisplay looks up, and only then runs
 * the first check. Each check either raises the medal and multiplier through UpgradeAchievement,
 * which saves and re-runs every check, or writes the next goal into the matching display. After a
 * pass the tap and idle multipliers are rebuilt as products over the achievements of each skill
 * type, and the list is saved.
 */
namespace ClickerCore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using ClickerCore.Model;

    public class AchievementsController
    {
        
        /// <summary>
        /// Set by the constructor; every static method here reads it, so calling them before the
        /// constructor has run dereferences null.
        /// </summary>
        private static List<Achievement> achievements;
        public static List<Achievement> Achievements
        {
            get
            {
                return achievements;
            }
        }

        /// <summary>
        /// Starts at 1, the neutral factor, and keeps its last value until a check pass runs with
        /// the achievement building built.
        /// </summary>
        private static double achievementsTapMultiplier = 1;
        public static double AchievementsTapMultiplier
        {
            get
            {
                return achievementsTapMultiplier;
            }
        }

        private static double achievementsIdleMultiplier = 1;
        public static double AchievementsIdleMultiplier
        {
            get
            {
                return achievementsIdleMultiplier;
            }
        }

        /// <summary>
        /// One entry per loaded achievement, matched back to achievements by AchievementType rather
        /// than by ID.
        /// </summary>
        private static List<AchievementDisplay> achievementDisplays;
        public static List<AchievementDisplay> AchievementDisplays
        {
            get
            {
                return achievementDisplays;
            }
        }

        public AchievementsController()
        {
            achievements = StorageHelper.LoadAchievements();
            // Displays must exist before the check, because SetAchievementDisplay searches
            // achievementDisplays and that list is null until CreateAchievementDisplays fills it.
            CreateAchievementDisplays();
            CheckAchievements();
        }

        public static void Save()
        {
            StorageHelper.SaveAchievements(achievements);
        }

        public static void CheckAchievements()
        {
            // Grading and the multiplier refresh depend on the achievement building being built;
            // without it medals and cached multipliers keep their last values, but the list is
            // still saved below.
            if (BuildingsController.AchievementBuilding != null && BuildingsController.AchievementBuilding.Builded)
            {
                CheckAreaClearedAchievement();
                CheckBuildingsBuildedAchievement();
                CheckSoldiersUpgradeAchievement();
                CheckGeneralResearchUpgradeAchievement();
                CheckPrestigeAchievement();
                CheckBuildingsTapUpgradeAchievement();
                CheckBuildingsIdleUpgradeAchievement();
                CheckQuestAchievement();

                // Recomputed after all checks so upgrades made during this pass, including those
                // from nested passes, are reflected.
                achievementsTapMultiplier = CalculateTapMultiplier();
                achievementsIdleMultiplier = CalculateIdleMultiplier();
            }
            // Saves on every call, even when nothing changed or the achievement building is
            // missing.
            Save();
        }

        public static double CalculateTapMultiplier()
        {
            // Product over every TAP achievement starting from 1: multipliers of 1.1 and 1.2 give
            // 1.32, and a list with no TAP achievement gives 1.
            double multiplier = 1;
            foreach(Achievement achievement in Achievements)
            {
                if(achievement.SkillType == SkillType.TAP)
                {
                    multiplier = multiplier * achievement.Multiplier;
                }
            }
            return multiplier;
        }

        public static double CalculateIdleMultiplier()
        {
            double multiplier = 1;
            foreach (Achievement achievement in Achievements)
            {
                if (achievement.SkillType == SkillType.IDLE)
                {
                    multiplier = multiplier * achievement.Multiplier;
                }
            }
            return multiplier;
        }

        private static void CheckAreaClearedAchievement()
        {
            // FirstOrDefault takes the first achievement of this type, so a second entry of the
            // same type is never graded; a missing one is logged and skipped without stopping the
            // other checks.
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.AREA_CLEARED);
            if(achievement == null)
            {
                Debug.LogError("Can not find Cleared Achievement");
                return;
            }

            // Single-step achievement: it goes straight to GOLD once every area is cleared, and a
            // held GOLD shows no next medal.
            if(achievement.Medal == AchievementMedal.GOLD)
            {
                SetAchievementDisplay(achievement, AchievementMedal.NONE, 0,string.Empty);
            }
            else 
            {
                if(BuildingsController.AllAreaCleared())
                {
                    UpgradeAchievement(achievement, 1.1f, AchievementMedal.GOLD);
                }
                else
                {
                    SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.1f, "FIGHT ALL ZOMBIES");
                }
            }
        }

        private static void CheckBuildingsBuildedAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.BUILDINGS_BUILDED);
            if (achievement == null)
            {
                Debug.LogError("Can not find Buildings Builded Achievement");
                return;
            }

            if (achievement.Medal == AchievementMedal.GOLD)
            {
                SetAchievementDisplay(achievement, AchievementMedal.NONE, 0, string.Empty);
            }
            else
            {
                // Same one-step pattern as the area check, keyed on every building being built.
                if (BuildingsController.AllBuildingsBuilded())
                {
                    UpgradeAchievement(achievement, 1.1f, AchievementMedal.GOLD);
                }
                else
                {
                    SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.1f, "BUILD ALL BUILDINGS");
                }
            }
        }

        /// <summary>
        /// The thresholds are inclusive, so a level of exactly 30 earns bronze; both the tap level
        /// and the idle level must reach them.
        /// </summary>
        private static void CheckSoldiersUpgradeAchievement()
        {
            // Three tiers: from NONE, BRONZE and SILVER the next medal needs tap and idle at 30,
            // 40 and 50 and sets the multiplier to 1.1, 1.2 and 1.3; each upgrade replaces the
            // multiplier rather than compounding it.
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.SOLDIERS_UPGRADE);
            if (achievement == null)
            {
                Debug.LogError("Can not find Soldiers Achievement");
                return;
            }

            switch (achievement.Medal)
            {
                case AchievementMedal.NONE:
                    {
                        if (BuildingsController.SoldiersBuilding.Tap.Level >= 30 && BuildingsController.SoldiersBuilding.Idle.Level >= 30)
                        {
                            UpgradeAchievement(achievement, 1.1f, AchievementMedal.BRONZE);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.BRONZE, 1.1f, "INCREASE TAP AND COP ATTACK TO LVL30");
                        }
                        break;
                    }
                case AchievementMedal.BRONZE:
                    {
                        if (BuildingsController.SoldiersBuilding.Tap.Level >= 40 && BuildingsController.SoldiersBuilding.Idle.Level >= 40)
                        {
                            UpgradeAchievement(achievement, 1.2f, AchievementMedal.SILVER);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.SILVER, 1.2f, "INCREASE TAP AND COP ATTACK TO LVL40");
                        }           
                        break;
                    }
                case AchievementMedal.SILVER:
                    {
                        if (BuildingsController.SoldiersBuilding.Tap.Level >= 50 && BuildingsController.SoldiersBuilding.Idle.Level >= 50)
                        {
                            UpgradeAchievement(achievement, 1.3f, AchievementMedal.GOLD);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.3f, "INCREASE TAP AND COP ATTACK TO LVL50");
                        }            
                        break;
                    }
                case AchievementMedal.GOLD:
                    {
                        SetAchievementDisplay(achievement, AchievementMedal.NONE, 0, string.Empty);
                        break;
                    }
                default:
                    break;
            }
        }

        private static void CheckGeneralResearchUpgradeAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.GENERAL_UPGRADE);
            if (achievement == null)
            {
                Debug.LogError("Can not find General Research Achievement");
                return;
            }

            // Same tiered layout as the soldiers check, applied to the research building with
            // thresholds 10, 20 and 30 and the same 1.1, 1.2 and 1.3 multipliers.
            switch (achievement.Medal)
            {
                case AchievementMedal.NONE:
                    {
                        if (BuildingsController.ResearchBuilding.Tap.Level >= 10 && BuildingsController.ResearchBuilding.Idle.Level >= 10)
                        {
                            UpgradeAchievement(achievement, 1.1f, AchievementMedal.BRONZE);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.BRONZE, 1.1f, "INCREASE GYM'S TAP AND IDLE TO LVL10");
                        }
                        break;
                    }
                case AchievementMedal.BRONZE:
                    {
                        if (BuildingsController.ResearchBuilding.Tap.Level >= 20 && BuildingsController.ResearchBuilding.Idle.Level >= 20)
                        {
                            UpgradeAchievement(achievement, 1.2f, AchievementMedal.SILVER);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.SILVER, 1.2f, "INCREASE GYM'S TAP AND IDLE TO LVL20");
                        }
                        break;
                    }
                case AchievementMedal.SILVER:
                    {
                        if (BuildingsController.ResearchBuilding.Tap.Level >= 30 && BuildingsController.ResearchBuilding.Idle.Level >= 30)
                        {
                            UpgradeAchievement(achievement, 1.3f, AchievementMedal.GOLD);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.3f, "INCREASE GYM'S TAP AND IDLE TO LVL30");
                        }
                        break;
                    }
                case AchievementMedal.GOLD:
                    {
                        SetAchievementDisplay(achievement, AchievementMedal.NONE, 0, string.Empty);
                        break;
                    }
                default:
                    break;
            }
        }

        private static void CheckPrestigeAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.PRESTIGE);

            if (achievement == null)
            {
                Debug.LogError("Can not find General Research Achievement");
                return;
            }

            // Overwritten from the prestige level on every pass, before the medal switch, so this
            // achievement's factor follows prestige instead of staying at the value set at its
            // last upgrade.
            achievement.Multiplier = PrestigeController.PrestigeMultiplier;

            switch (achievement.Medal)
            {
                case AchievementMedal.NONE:
                    {
                        // Strictly greater than, so prestige level 2 is the first that earns
                        // BRONZE; SILVER needs 3 and GOLD needs 4.
                        if (PrestigeController.Prestige.CurrentLevel > 1)
                        {
                            // UpgradeAchievement stores NextPrestigeMultiplier, but the nested
                            // pass it starts reaches the assignment above again, so the value left
                            // after the pass is PrestigeMultiplier.
                            UpgradeAchievement(achievement, PrestigeController.NextPrestigeMultiplier, AchievementMedal.BRONZE);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.BRONZE, PrestigeController.NextPrestigeMultiplier, "UPGRADE PRESTIGE TO LVL2");
                        }
                        break;
                    }
                case AchievementMedal.BRONZE:
                    {
                        if (PrestigeController.Prestige.CurrentLevel > 2)
                        {
                            UpgradeAchievement(achievement, PrestigeController.NextPrestigeMultiplier, AchievementMedal.SILVER);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.SILVER, PrestigeController.NextPrestigeMultiplier, "UPGRADE PRESTIGE TO LVL3");
                        }
                        break;
                    }
                case AchievementMedal.SILVER:
                    {
                        if (PrestigeController.Prestige.CurrentLevel > 3)
                        {
                            UpgradeAchievement(achievement, PrestigeController.NextPrestigeMultiplier, AchievementMedal.GOLD);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.GOLD, PrestigeController.NextPrestigeMultiplier, "UPGRADE PRESTIGE TO LVL4");
                        }
                        break;
                    }
                case AchievementMedal.GOLD:
                    {
                        // Unlike the other achievements, a held GOLD here still shows a goal, with
                        // OTHER as the next medal, because prestige levels keep rising past the
                        // last tier.
                        SetAchievementDisplay(achievement, AchievementMedal.OTHER, PrestigeController.NextPrestigeMultiplier, "KEEP UPGRADING PRESTIGE!");
                        break;
                    }
                default:
                    break;
            }
        }

        private static void CheckBuildingsTapUpgradeAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.BUILDINGS_TAP_UPGRADE);
            if (achievement == null)
            {
                Debug.LogError("Can not find Buildings Tap Upgrade Achievement");
                return;
            }

            // One-step to GOLD once every general building's tap skill is at its maximum.
            if (achievement.Medal == AchievementMedal.GOLD)
            {
                SetAchievementDisplay(achievement, AchievementMedal.NONE, 0, string.Empty);
            }
            else
            {
                if (BuildingsController.AllGeneralUpgradedTaptoMax())
                {
                    UpgradeAchievement(achievement, 1.1f, AchievementMedal.GOLD);
                }
                else
                {
                    SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.1f, "GET ALL BUILDINGS TO MAX LEVEL");
                }
            }
        }

        private static void CheckBuildingsIdleUpgradeAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.BUILDINGS_IDLE_UPGRADE);
            if (achievement == null)
            {
                Debug.LogError("Can not find Buildings Idle Upgrade Achievement");
                return;
            }

            // Tiered on every general building's idle skill reaching 20, 25 and 30, with
            // multipliers 1.1, 1.2 and 1.3.
            switch (achievement.Medal)
            {
                case AchievementMedal.NONE:
                    {
                        if (BuildingsController.AllGeneralUpgradedIdleTo(20))
                        {
                            UpgradeAchievement(achievement, 1.1f, AchievementMedal.BRONZE);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.BRONZE, 1.1f, "GET ALL PEOPLE TO LVL20");
                        }
                        break;
                    }
                case AchievementMedal.BRONZE:
                    {
                        if (BuildingsController.AllGeneralUpgradedIdleTo(25))
                        {
                            UpgradeAchievement(achievement, 1.2f, AchievementMedal.SILVER);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.SILVER, 1.2f, "GET ALL PEOPLE TO LVL25");
                        }
                        break;
                    }
                case AchievementMedal.SILVER:
                    {
                        if (BuildingsController.AllGeneralUpgradedIdleTo(30))
                        {
                            UpgradeAchievement(achievement, 1.3f, AchievementMedal.GOLD);
                        }
                        else
                        {
                            SetAchievementDisplay(achievement, AchievementMedal.GOLD, 1.3f, "GET ALL PEOPLE TO LVL30");
                        }
                        break;
                    }
                case AchievementMedal.GOLD:
                    {
                        SetAchievementDisplay(achievement, AchievementMedal.NONE, 0, string.Empty);
                        break;
                    }
                default:
                    break;
            }
        }

        private static void CheckQuestAchievement()
        {
            Achievement achievement = achievements.FirstOrDefault(a => a.AchievementType == AchievementType.QUESTS);
            if (achievement == null)
            {
                Debug.LogError("Can not find Quests Achievement");
                return;
            }

            // Never upgrades; it only refreshes the display with OTHER as the next medal and this
            // description.
            SetAchievementDisplay(achievement, AchievementMedal.OTHER, 0, "Quests are coming.. Stay Tuned!");
        }

        private static void SetAchievementDisplay(Achievement achievement, AchievementMedal nextMedal, double nextMultiplier, string description)
        {
            // The display is found by type, so it must come from the same achievement list; a
            // missing one is logged and nothing is written.
            AchievementDisplay achievementDisplay = achievementDisplays.FirstOrDefault(ad => ad.Type == achievement.AchievementType);
            if (achievementDisplay == null)
            {
                Debug.LogError("Can not find Achievement Display of type: " + achievement.AchievementType);
                return;
            }

            // CurrentMedal and CurrentIncrease are read from the stored achievement, so they
            // include upgrades already made in this pass.
            achievementDisplay.CurrentMedal = achievement.Medal;
            achievementDisplay.NextMedal = nextMedal;
            achievementDisplay.CurrentIncrease = MultiplierToIncrease(achievement.Multiplier);
            // Example: a stored 1.1f and a next multiplier of 1.2f give CurrentIncrease 10 and
            // NextIncrease 20 − 10 = 10.
            achievementDisplay.NextIncrease = IncreaseBetweenMultipliers(nextMultiplier, achievementDisplay.CurrentIncrease);
            achievementDisplay.Description = description;
        }

        private static void UpgradeAchievement(Achievement achievement, double multiplier, AchievementMedal medal)
        {
            // Every upgrade path here moves to a higher medal, so each nested CheckAchievements
            // finds fewer possible upgrades and the recursion ends once no condition is met.
            achievement.Medal = medal;
            achievement.Multiplier = multiplier;
            // Persisted at once so the new medal is stored before the outer pass finishes; the
            // nested pass saves again.
            StorageHelper.SaveAchievements(achievements);
            // Re-running every check lets an achievement climb several medals in one call when
            // progress already meets later thresholds, and refreshes all displays and both
            // multipliers.
            CheckAchievements();
        }

        /// <summary>
        /// Converts a multiplier into the nearest whole percent: 1.3 becomes 30.
        /// </summary>
        private static int MultiplierToIncrease(double multiplier)
        {
            // Rounding rather than truncating matters because tier values arrive as floats: 1.1f
            // widens to about 1.1000000238, giving 10.0000024, which rounds to 10.
            return (int)Math.Round((multiplier - 1) * 100);
        }
        private static int IncreaseBetweenMultipliers(double nextMultiplier, int currentIncrease)
        {
            // Subtracts the current whole percent from the next multiplier's whole percent:
            // nextMultiplier 1.3 with currentIncrease 20 gives 30 − 20 = 10.
            return MultiplierToIncrease(nextMultiplier) - currentIncrease;
        } 

        private void CreateAchievementDisplays()
        {
            // A new list on each construction, so constructing the controller again replaces the
            // displays that static callers see.
            achievementDisplays = new List<AchievementDisplay>();

            foreach (Achievement achievement in achievements)
            {
                // NextMedal and NextIncrease start at NONE and 0 and are filled in by the first
                // check pass that runs with the achievement building built.
                achievementDisplays.Add(new AchievementDisplay(achievement.ID, achievement.AchievementType, achievement.Medal, AchievementMedal.NONE, achievement.Name, MultiplierToIncrease(achievement.Multiplier), 0, achievement.SkillType, achievement.Description));
            }
        }
    }
}
