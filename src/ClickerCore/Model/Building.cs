/*
 * Serializable description of one building: ID, name, purchase cost, scene position, built flag,
 * type, a tap and an idle Skill, and its Opponents. StorageHelper creates the default list and
 * saves it as a whole.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
    public class Building 
    {
		public Building(){}

		public Building(int buildingID, string name, long cost, Coordinates coordinates, bool builded, BuildingTypes buildingType,
			Skill tap, Skill idle, Opponents opponents)
		{
            this.BuildingID = buildingID;
			this.Name = name;
            this.Cost = cost;
			this.Coordinates = coordinates;
			this.Builded = builded;
            this.BuildingType = buildingType;
			this.Tap = tap;
			this.Idle = idle;
			this.Opponents = opponents;
		}

        public int BuildingID { get; set; }
		public Coordinates Coordinates { get; set; }
        public string Name { get; set; }
        public long Cost { get; set; }
        public bool Builded { get; set; }
        public BuildingTypes BuildingType { get; set; }
        /// <summary>
        /// Tap, Idle and Opponents are public fields rather than properties; BinaryFormatter
        /// serializes fields, so they persist along with the properties' backing fields.
        /// </summary>
        public Skill Tap;
        public Skill Idle;
        public Opponents Opponents;
    }
}
