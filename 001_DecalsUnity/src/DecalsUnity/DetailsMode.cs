/*
 * Declares three options; Disabled is value zero, so it is the default.
 */
namespace DecalsUnity
{
	public enum DetailsMode
	{
		Disabled,
		AffectRenderers,
		ExcludeRenderers
	}
}
