/*
 * Serializable merchant state: a tap-bonus Skill plus the gift times and the count of gifts given
 * today.
 */
using System;
using ClickerCore;

namespace ClickerCore.Model
{
	[Serializable]
	public class Merchant
	{
		public Merchant()
		{
			// Level 1 of 10, base power 1, power multiplier 1.05, and 0 for both upgrade cost
			// values.
			this.MerchantTapBonus = new Skill(1, 10, 1, 1.05, 0, 0 );
            // Set one day before construction, in local time; NextGiftTime stays at
            // DateTime.MinValue.
            this.LastGiftTime = DateTime.Now.AddDays(-1);
            this.TodayGiftCounter = 0;
		}

		public Skill MerchantTapBonus { get; set; }
		public DateTime NextGiftTime { get; set; }
		public DateTime LastGiftTime { get; set; }
		public int TodayGiftCounter { get; set; }
	}
}
