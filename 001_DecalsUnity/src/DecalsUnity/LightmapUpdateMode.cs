/*
 * Declares two update options; Always is value zero and so the default.
 */
namespace DecalsUnity
{
	public enum LightmapUpdateMode
	{
		Always,
		OnOptimize
	}
}
