/*
 * SkinnedDecals subclass whose renderer hook attaches a DS_SkinnedDecalsMeshRenderer to the given
 * object.
 */
using DecalsUnity;
using UnityEngine;
public class DS_SkinnedDecals : SkinnedDecals
{
    protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
    }
}
