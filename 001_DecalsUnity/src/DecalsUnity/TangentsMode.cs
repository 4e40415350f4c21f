/*
 * Declares three options; None is value zero and therefore the default.
 */
namespace DecalsUnity
{
	public enum TangentsMode
	{
		None,
		Project,
		Target
	}
}
