/// <summary>
/// Declares seven rifle states; Ready is value zero and therefore the default.
/// </summary>
public enum RifleState
{
	Ready,
	Shot,
	Reload,
	ForReload,
	Misfire,
	Wedge,
	OutOfAmmo
}
