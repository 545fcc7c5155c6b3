/*
 * Keeps the loaded buildings in one static list and answers lookups and whole-list checks over it,
 * so the achievements, bonuses and GameController can read it without an instance. Until a
 * BuildingsController is constructed the list is null and every static member here throws.
 * GameController.Awake and the tests construct it before the achievements, which read it.
 */
namespace ClickerCore
{
    using System.Collections.Generic;
    using System.Linq;
    using ClickerCore.Model;

    /// <summary>
    /// Holds the buildings in a static field, so all instances share one list; constructing an
    /// instance reloads it from storage.
    /// </summary>
    public class BuildingsController
    {
        /// <summary>
        /// Null until the first constructor call; Enumerable.All, Where and FirstOrDefault throw
        /// ArgumentNullException on a null source.
        /// </summary>
        private static List<Building> buildings;
        public static List<Building> Buildings
        {
            get
            {
                return buildings;
            }
        }

        /// <summary>
        /// The building of each special type, or null where the list has none.
        /// </summary>
        public static Building SoldiersBuilding
        {
            get
            {
                return GetBuilding(BuildingTypes.SOLDIERS_RESEARCH);
            }
        }

        public static Building ResearchBuilding
        {
            get
            {
                return GetBuilding(BuildingTypes.GENERAL_RESEARCH);
            }
        }

        public static Building AchievementBuilding
        {
            get
            {
                return GetBuilding(BuildingTypes.ACHIEVEMENTS);
            }
        }

        public static Building BlessedBuilding
        {
            get
            {
                return GetBuilding(BuildingTypes.BLESSED);
            }
        }

        /// <summary>
        /// Each construction replaces the list, so a reference taken earlier from Buildings still
        /// points at the old one.
        /// </summary>
        public BuildingsController()
        {
            buildings = StorageHelper.LoadBuildings();
        }

        public static bool AllAreaCleared()
        {
            // All gives true on an empty list, so with no buildings every check here passes.
            return buildings.All(b => b.Opponents.Destroyed);
        }

        public static bool AllBuildingsBuilded()
        {
            return buildings.All(b => b.Builded);
        }

        public static bool AllGeneralUpgradedTaptoMax()
        {
            // Only GENERAL buildings count; with none, this is true.
            return GetGeneralBuildings().All(b => b.Tap.Level >= b.Tap.MaxLevel);
        }

        public static bool AllGeneralUpgradedIdleTo(int level)
        {
            // The bound is inclusive: with all idle levels at 5, level 5 gives true and 6 gives
            // false.
            return GetGeneralBuildings().All(b => b.Idle.Level >= level);
        }

        internal static Building GetBuilding(BuildingTypes buildingType)
        {
            // The first match in list order, or null when no building has that type.
            return buildings.FirstOrDefault(b => b.BuildingType == buildingType);
        }

        internal static IEnumerable<Building> GetGeneralBuildings()
        {
            // Where is lazy, so the filter runs on the current list each time the result is
            // enumerated.
            return buildings.Where(b => b.BuildingType == BuildingTypes.GENERAL);
        }
    }
}
