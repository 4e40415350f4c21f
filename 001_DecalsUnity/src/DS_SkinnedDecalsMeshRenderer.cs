/*
 * Concrete SkinnedDecalsMeshRenderer type that DS_SkinnedDecals adds; it declares no members.
 */
using DecalsUnity;
public class DS_SkinnedDecalsMeshRenderer : SkinnedDecalsMeshRenderer { }
