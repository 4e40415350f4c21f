/// <summary>
/// Four meteo options; None is the zero default value.
/// </summary>
public enum MeteoEnum
{
	None,
	SimpleMeteo,
	MeteoWithBallisticCalc,
	ZeroMeteo
}
