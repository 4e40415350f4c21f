/// <summary>
/// Selects one of three decal modes; MESH_COLLIDER is the zero default value.
/// </summary>
public enum DecalMode
{
	MESH_COLLIDER,
	MESH_FILTER,
	RAGDOLL_MESH
}
