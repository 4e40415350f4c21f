/*
 * Concrete DecalsMeshRenderer type that DS_Decals adds; it declares no members.
 */
using DecalsUnity;
public class DS_DecalsMeshRenderer : DecalsMeshRenderer { }
