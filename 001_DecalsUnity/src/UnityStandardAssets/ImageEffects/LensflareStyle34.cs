namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Declares three styles; Ghosting is value zero and therefore the default.
	/// </summary>
	public enum LensflareStyle34
	{
		Ghosting,
		Anamorphic,
		Combined
	}
}
