/*
 * Declares three options; Never is value zero, the value of any unassigned field.
 */
namespace DecalsUnity
{
	public enum MeshMinimizerMode
	{
		Never,
		Always,
		OnOptimize
	}
}
