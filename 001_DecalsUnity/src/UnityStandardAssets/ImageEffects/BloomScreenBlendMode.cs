namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Declares two blend options; Screen is value zero and the default.
	/// </summary>
	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	}
}
