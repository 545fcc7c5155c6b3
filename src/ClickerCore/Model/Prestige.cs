/*
 * Serializable prestige progression: Prestige holds the ordered level list and the current level,
 * which starts at 1. Each PrestigeLevel holds a gold amount, a gem amount and a multiplier.
 */
using System;
using System.Collections.Generic;

namespace ClickerCore.Model
{
	[Serializable]
	public class Prestige
	{
		public Prestige (List<PrestigeLevel> levels)
		{
			this.Levels = levels;
			this.CurrentLevel = 1;
		}

		public int CurrentLevel {get; set;}

		public List<PrestigeLevel> Levels { get; set; }
	}

	[Serializable]
	public class PrestigeLevel
	{
		public PrestigeLevel (int levelID, long maxGold, int gemsToUpgrade, float multiplier)
		{
			this.LevelID = levelID;
			this.MaxGold = maxGold;
			this.GemsToUpgrade = gemsToUpgrade;
			this.Multiplier = multiplier;
		}

		public int LevelID{ get; set; }

		public long MaxGold { get; set; }

		/// <summary>
		/// Read-only alias that returns MaxGold; MaxGems below likewise returns GemsToUpgrade.
		/// </summary>
		public long GemCost {
			get {
				return MaxGold;
			}
		}
		public int GemsToUpgrade { get; set; }

		public int MaxGems {
			get {
				return GemsToUpgrade;
			}
		}

		public float Multiplier { get; set; }
	}
}
