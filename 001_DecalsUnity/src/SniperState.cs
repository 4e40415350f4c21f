/// <summary>
/// Declares three stances; Walk is value zero and therefore the default.
/// </summary>
public enum SniperState
{
	Walk,
	Crouch,
	Lay
}
