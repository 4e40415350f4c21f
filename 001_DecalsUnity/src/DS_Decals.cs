/*
 * Decals subclass whose renderer hook attaches a DS_DecalsMeshRenderer to the given object.
 */
using DecalsUnity;
using UnityEngine;
public class DS_Decals : Decals
{
    protected override DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        return a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
    }
}
