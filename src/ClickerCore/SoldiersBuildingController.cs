/*
 * Caches the tap and idle power of one soldiers building's skills for the read-only properties.
 * The constructor computes nothing, so both values stay zero until SetUpSoldiers or a single
 * Calculate method runs, and they must be rerun after a level change.
 */
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;

namespace ClickerCore
{
    public class SoldiersBuildingController
    {
        // Accessible properties
        public long SoldiersTapPower { get { return this.soldiersTapPower; } }
        public long SoldiersIdlePower { get { return this.soldiersIdlePower; } }

        // Backing fields
        private long soldiersTapPower;
        private long soldiersIdlePower;
        private Building soldiersBuilding;

        // Constructors
        public SoldiersBuildingController(Building soldiersBuilding)
        {
            this.soldiersBuilding = soldiersBuilding;
        }

        // Explicit methods
        public void CalculateSoldiersTapPower()
        {
            // Builded is not checked here; a skill at level 0 yields power 0.
            this.soldiersTapPower = soldiersBuilding.Tap.CalculatePower();
        }

        public void CalculateSoldiersIdlePower()
        {
            this.soldiersIdlePower = soldiersBuilding.Idle.CalculatePower();

        }

        public void SetUpSoldiers()
        {
            this.CalculateSoldiersTapPower();
            this.CalculateSoldiersIdlePower();
        }
    }
}
