/*
 * Declares four options; the numbering differs from UV2Mode, where the leading None moves each
 * shared option up by one.
 */
namespace DecalsUnity
{
	public enum UVMode
	{
		Project,
		TargetUV,
		TargetUV2,
		ProjectWrapped
	}
}
