/*
 * Serializable price in gold, gems or both; a constructor given only one currency leaves the other
 * null.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
	public class Cost
	{
		public Cost()
		{}

		public Cost (Gold gold)
		{
			this.Gold = gold;
		}

		public Cost (Gems gems)
		{
			this.Gems = gems;
		}

		public Cost (Gold gold, Gems gems)
		{
			this.Gold = gold;
			this.Gems = gems;
		}

		public Gold Gold { get; set; }
		public Gems Gems { get; set; }
	}
}
