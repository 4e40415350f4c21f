namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Declares seven antialiasing options; FXAA2 is value zero and the default.
	/// </summary>
	public enum AAMode
	{
		FXAA2,
		FXAA3Console,
		FXAA1PresetA,
		FXAA1PresetB,
		NFAA,
		SSAA,
		DLAA
	}
}
