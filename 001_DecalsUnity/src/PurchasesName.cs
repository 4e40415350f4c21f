/// <summary>
/// Lists seventeen purchase identifiers numbered zero to sixteen in order, so inserting a member
/// shifts the value of every later member.
/// </summary>
public enum PurchasesName
{
	m110_sass,
	binoculars_rangefinder,
	meteostation1,
	meteostation2,
	caliber762_consume,
	caliber86_consume,
	caliber9_consume,
	caliber127_consume,
	awm_rifle,
	binoculars_speed_detector,
	caliber308_consume,
	caliber338_consume,
	m40a5_rifle,
	orsis300,
	caliber300_consume,
	experience_small_consume,
	experience_big_consume
}
