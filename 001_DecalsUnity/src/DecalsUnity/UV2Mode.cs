/*
 * Declares six options numbered zero to five; None is the default.
 */
namespace DecalsUnity
{
	public enum UV2Mode
	{
		None,
		Project,
		TargetUV,
		TargetUV2,
		Lightmapping,
		ProjectWrapped
	}
}
