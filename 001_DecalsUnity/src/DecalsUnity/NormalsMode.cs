/*
 * Declares two options; None is value zero and therefore the default.
 */
namespace DecalsUnity
{
	public enum NormalsMode
	{
		None,
		Target
	}
}
