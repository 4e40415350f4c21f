/*
 * Declares two atlas options; Builtin is value zero and therefore the default.
 */
namespace DecalsUnity
{
	public enum TextureAtlasType
	{
		Builtin,
		Reference
	}
}
