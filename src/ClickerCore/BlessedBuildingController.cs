/*
 * Every interval this component picks a random general building, different from its previous pick,
 * publishes its name and ID through static fields and raises OnBlessBuilding with that ID. Update
 * compares the static deadline with Time.time each frame, and BlessNextBuilding moves the deadline
 * forward. While the blessed building held by BuildingsController is not built, the ID becomes -1
 * and the event carries -1. CalculateBlessedTapPower separately turns that building's tap level
 * into an upgrade cost and a tap power, stored with short display strings.
 */
using System;
using UnityEngine;
using ClickerCore.Model;

namespace ClickerCore
{
    public class BlessedBuildingController : MonoBehaviour
    {
        /// <summary>
        /// -1 stands for no blessed building.
        /// </summary>
        public static int BlessedBuildingID = -1;

        public static long TapPower = 0;
        public static string TapPowerString = string.Empty;

        public static long UpgradeCost = 0;
        public static string UpgradeCostString = string.Empty;

        private static float blessBuildingTime = 45;
        /// <summary>
        /// Starts at 0, so the first Update blesses a building.
        /// </summary>
        private static float nextBlessedChangeTime;

        public static string currentBlessedBuildingName = string.Empty;
        private Building currentBlessedBuilding;

        
        public static event BlessBuilding OnBlessBuilding;
        public delegate void BlessBuilding(int buildingID);
        public System.Random rnd = new System.Random();

        void Awake()
        {
        }

        void Update()
        {
            if (nextBlessedChangeTime < Time.time)
            {
                Bless();
            }
        }

        public static int GetTimeLeft()
        {
            // Truncates toward zero and goes negative once the deadline has passed but Update has
            // not yet run.
            return (int)(nextBlessedChangeTime - Time.time);
        }

        public static string GetBlessedBuildingName()
        {
            return currentBlessedBuildingName;
        }

        public static long GetBlessedTapPower()
        {
            return TapPower;
        }

        public static string GetBlessedTapPowerString()
        {
            return TapPowerString;
        }

        public static long GetUpgradeCost()
        {
            return UpgradeCost;
        }

        public static string GetUpgradeCostString()
        {
            return UpgradeCostString;
        }

        public void Bless()
        {
            BlessNextBuilding();
        }

        public void UpgradeBlessedBuilding()
        {
            BuildingsController.BlessedBuilding.Tap.Level++;
            CalculateBlessedTapPower();
        }

        public void CalculateBlessedTapPower()
        {
            if (BuildingsController.BlessedBuilding.Builded)
            {
                UpgradeCost = SkillHelper.CalculateCost(BuildingsController.BlessedBuilding.Tap);
                UpgradeCostString = UpgradeCost.ToShortString();

                // Power from the tap skill times BonusesController.BonusTapMultiplier, cast to
                // long, which drops the fraction: 1234.9 becomes 1234.
                TapPower = (long)(SkillHelper.CalculatePower(BuildingsController.BlessedBuilding.Tap) * BonusesController.BonusTapMultiplier);
                print("TapPower: " + TapPower + ", BlessedClaculatedPower: " + SkillHelper.CalculatePower(BuildingsController.BlessedBuilding.Tap) + ", Tap Multiplier: " + BonusesController.BonusTapMultiplier.ToString("F2"));

                TapPowerString = TapPower.ToShortString();
            }
            else
            {
                // Only the numbers are reset; the display strings keep their previous text.
                UpgradeCost = 0;
                TapPower = 0;
            }
        }

        private void BlessNextBuilding()
        {
            //Stop blessed if ASC is not yet built
            if (BuildingsController.BlessedBuilding.Builded)
            {
                Building randomBuilding;
                do
                {
                    randomBuilding = GetRandomGeneralBuilding();
                } while (randomBuilding == currentBlessedBuilding);

                currentBlessedBuilding = randomBuilding;

                currentBlessedBuildingName = currentBlessedBuilding.Name;

                BlessedBuildingID = currentBlessedBuilding.BuildingID;
                ActionOnBlessBuilding(currentBlessedBuilding.BuildingID);

                print("I AM BLESSING YOU " + currentBlessedBuilding.Name);
            }
            else
            {
                BlessedBuildingID = -1;
                ActionOnBlessBuilding(BlessedBuildingID);
            }

            // Adds to the old deadline rather than to Time.time, so blessings stay on a fixed
            // 45-second grid.
            nextBlessedChangeTime += blessBuildingTime;
        }

        private Building GetRandomGeneralBuilding()
        {
            Building building;
            do
            {
                building = GetRandomBuilding();
            } while (building.BuildingType != BuildingTypes.GENERAL);

            return building;
        }

        private Building GetRandomBuilding()
        {
            return BuildingsController.Buildings[rnd.Next(BuildingsController.Buildings.Count)];
        }

        private void ActionOnBlessBuilding(int buildingID)
        {
            OnBlessBuilding(buildingID);
        }
    }
}
