/*
 * Concrete DecalProjectorComponent subclass that declares no members of its own.
 */
using DecalsUnity;
public class DS_DecalProjector : DecalProjectorComponent { }
