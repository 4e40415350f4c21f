/*
 * Declares two options; Current is value zero and therefore the default.
 */
namespace DecalsUnity
{
	public enum RendererInclusion
	{
		Current,
		CurrentAndChildren
	}
}
