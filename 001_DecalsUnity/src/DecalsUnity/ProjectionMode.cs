/*
 * Declares six projection options numbered zero to five; Diffuse is the default.
 */
namespace DecalsUnity
{
	public enum ProjectionMode
	{
		Diffuse,
		BumpedDiffuse,
		LightmappedDiffuse,
		LightmappedBumpedDiffuse,
		BumpOfTarget,
		Advanced
	}
}
