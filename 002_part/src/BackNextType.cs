/// <summary>
/// The page a Back or Next button opens.
/// </summary>
public enum BackNextType
{
	Help,
	Wiki,
	Wiki1,
	Control1,
	Control2,
	Control3,
	Control4
}
