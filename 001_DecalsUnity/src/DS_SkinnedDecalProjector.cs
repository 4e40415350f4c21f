/*
 * Concrete SkinnedDecalProjectorComponent subclass that declares no members of its own.
 */
using DecalsUnity;
public class DS_SkinnedDecalProjector : SkinnedDecalProjectorComponent { }
