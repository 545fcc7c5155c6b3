/*
 * Serializable position and rotation stored as six floats, with constructors for position only or
 * for both.
 */
using System;

namespace ClickerCore.Model
{
	[Serializable]
	public class Coordinates
	{
		public Coordinates()
		{ }

		/// <summary>
		/// Leaves RotX, RotY and RotZ at their default of 0.
		/// </summary>
		public Coordinates(float x, float y, float z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}

		public Coordinates(float x, float y, float z, float rotX, float rotY, float rotZ)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
			this.RotX = rotX;
			this.RotY = rotY;
			this.RotZ = rotZ;
		}
		public float X { get; set; }
		public float Y { get; set; }
		public float Z { get; set; }
		public float RotX { get; set; }
		public float RotY { get; set; }
		public float RotZ { get; set; }

	}
}
