/*
 * At Start, merges the meshes of every child MeshFilter into one new child object per material. It
 * first collects each distinct non-null shared material from the child MeshRenderers as a
 * dictionary key. It then files every submesh of each filter under the material at the same index,
 * expressed in this object's local space, and disables the source renderer. Finally it combines
 * each material's list into a new mesh on an unshadowed child at identity.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombineScript : MonoBehaviour
{

	void Start ()
	{
		Matrix4x4 meshWorldToLocalMatrix = transform.worldToLocalMatrix;
		
		Dictionary<Material, List<CombineInstance>> combineInstances = new Dictionary<Material, List<CombineInstance>>();

		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer meshRenderer in renderers)
		{
			foreach (Material sharedMaterial in meshRenderer.sharedMaterials) 
			{
				if (sharedMaterial != null && !combineInstances.ContainsKey(sharedMaterial))
				{
					combineInstances.Add(sharedMaterial, new List<CombineInstance>());
				}
			}
		}
		
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		foreach (MeshFilter filter in meshFilters)
        {
			if (filter.sharedMesh == null)
			{
				continue;
			}

			// Each submesh is merged under the material that draws it; a filter without a Renderer
			// throws here.
			Material[] materials = filter.GetComponent<Renderer>().sharedMaterials;
			// Stops at whichever is fewer, submeshes or materials, so extra submeshes are left out
			// of the merge.
			for (int subMesh = 0; subMesh < filter.sharedMesh.subMeshCount && subMesh < materials.Length; subMesh++)
			{
				var instance = new CombineInstance();

				instance.mesh = filter.sharedMesh;
				instance.subMeshIndex = subMesh;
				// This takes the filter from its local space to world space and then into this
				// object's space, which matches the identity-placed combined child.
				instance.transform = meshWorldToLocalMatrix * filter.transform.localToWorldMatrix;

				// A null material at this index has no key, so this lookup throws.
				combineInstances[materials[subMesh]].Add(instance);
			}
			filter.GetComponent<Renderer>().enabled = false;
		}

		foreach (var material in combineInstances.Keys)
		{
			GameObject go = new GameObject("Combined mesh")
			{
				transform =
				{
					parent = transform,
					localPosition = Vector3.zero,
					localRotation = Quaternion.identity,
					localScale = Vector3.one
				}
			};
			
			go.AddComponent<MeshFilter>().mesh.CombineMeshes (combineInstances[material].ToArray());
			MeshRenderer render = go.AddComponent<MeshRenderer>();
			render.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			render.receiveShadows = false;
			render.material = material;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
