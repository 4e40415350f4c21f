/*
 * Declares two options; Combined is value zero and therefore the default.
 */
namespace DecalsUnity
{
	public enum UVChannelModificationEnum
	{
		Combined,
		Separately
	}
}
