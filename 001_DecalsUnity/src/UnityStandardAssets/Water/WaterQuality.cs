namespace UnityStandardAssets.Water
{
	/// <summary>
	/// Gives explicit values from Low 0 to High 2, so numeric comparisons follow quality order.
	/// </summary>
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0
	}
}
