/// <summary>
/// Selects a binocular variant: None, x7, x8_RangeDetector or x8_SpeedDetector.
/// </summary>
public enum BinocularisEnum
{
	None,
	x7,
	x8_RangeDetector,
	x8_SpeedDetector
}
