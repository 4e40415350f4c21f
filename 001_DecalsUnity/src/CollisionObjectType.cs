/// <summary>
/// Twelve object kinds, Ragdoll to WoodWithMessage, numbered from zero in declaration order.
/// </summary>
public enum CollisionObjectType
{
	Ragdoll,
	Terrain,
	Tree,
	SoftBody,
	Metall,
	Stone,
	Tire,
	Rigidbody,
	Wood,
	WoodTarget,
	Empty,
	WoodWithMessage
}
