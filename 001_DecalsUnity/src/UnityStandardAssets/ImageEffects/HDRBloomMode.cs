namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Declares three options; Auto is value zero and therefore the default.
	/// </summary>
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}
}
