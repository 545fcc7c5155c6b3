/*
 * Serializable gem count, starting at 0 when built without an argument.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
	public class Gems
	{
		public Gems()
		{
			this.Quantity = 0;
		}

		public Gems(int quantity)
		{
			this.Quantity = quantity;
		}

		public int Quantity { get; set; }
	}
}
