/*
 * Serializable gold balance that Add caps at PrestigeController.MaxCoins and that Reset zeroes and
 * saves.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
	public class Gold
	{
		private long quantity;
		public Gold()
		{
			this.quantity = 0;
		}

		public Gold(long quantity)
		{
			this.quantity = quantity;
		}

		public delegate void MaxCoins();
		public static event MaxCoins OnMaxCoins;

		public long Quantity
		{
			get
			{
				return quantity;
			}
		}

		/// <summary>
		/// Below the cap, Add adds and clamps: with a cap of 100 and 90 held, Add(20) gives 100
		/// without raising OnMaxCoins; only a later Add, made when already at the cap, raises the
		/// static event.
		/// </summary>
		public void Add(long quantity)
		{
			if(this.quantity < PrestigeController.MaxCoins)
				this.quantity = Math.Min(this.quantity + quantity, PrestigeController.MaxCoins);
			else
			{
				this.quantity = PrestigeController.MaxCoins;
				if (OnMaxCoins != null)
					OnMaxCoins();
			}
		}

		public void Substract(long quantity)
		{
			this.quantity -= quantity;
		}
        
        public void Reset()
        {
            this.quantity = 0;
            StorageHelper.SaveGold(this);
        }
	}
}
