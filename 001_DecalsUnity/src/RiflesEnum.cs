/// <summary>
/// Declares fourteen members numbered zero to thirteen, with None as the default.
/// </summary>
public enum RiflesEnum
{
	None,
	SVD,
	VSS,
	VSK94,
	VSSK,
	SVU,
	SV98,
	M110SASS,
	SV98338,
	AWM,
	M40A5,
	ORSIS300,
	ORSIS308,
	ORSIS338
}
