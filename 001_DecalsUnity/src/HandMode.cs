/// <summary>
/// Three hand modes, Rifle, Binocularis and Meteo; Rifle is the zero default.
/// </summary>
public enum HandMode
{
	Rifle,
	Binocularis,
	Meteo
}
