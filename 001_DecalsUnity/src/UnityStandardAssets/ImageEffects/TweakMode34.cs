namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Declares two options; Basic is value zero and therefore the default.
	/// </summary>
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
