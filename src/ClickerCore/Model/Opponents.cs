/*
 * Serializable group of opponents tied to a building: how many there are, whether they are
 * destroyed, and their health.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
	public class Opponents
	{
		public Opponents(){}

		public Opponents(int quantity, bool destroyed, long health)
		{
			this.Quantity = quantity;
			this.Destroyed = destroyed;
			this.Health = health;
		}

		public int Quantity { get; set; }
		public bool Destroyed { get; set; }
		public long Health { get; set; }
	}
}
