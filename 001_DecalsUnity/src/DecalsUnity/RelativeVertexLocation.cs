/*
 * Uses signed values, with Outside as -1, OnPlane as 0 and Inside as 1, so the default is OnPlane.
 */
namespace DecalsUnity
{
	internal enum RelativeVertexLocation
	{
		Outside = -1,
		OnPlane,
		Inside
	}
}
