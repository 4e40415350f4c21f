/*
 * Keeps a global, capped list of bullet-mark objects alongside a parallel list of push distances.
 * If no manager exists, the first Add creates a GameObject named bmm with a 200-mark cap. Add
 * removes the oldest mark when the list is full, plus any mark lying within the new mark's radius.
 * It then stores a push distance one step above the largest among nearby marks.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletMarkManager : MonoBehaviour {
    public int maxMarks;
    public List<GameObject> marks;
    public List<float> pushDistances;
    public static BulletMarkManager instance;

    public void Start() {
        // The first manager to start becomes the shared instance; later ones leave it in place.
        if (!instance) {
            instance = this;
        }
    }

    public static void Add(GameObject go) {
        if (!instance) {
            instance = new GameObject("bmm").AddComponent(typeof(BulletMarkManager)) as BulletMarkManager;
            instance.marks = new List<GameObject>();
            instance.pushDistances = new List<float>();
            instance.maxMarks = 200;
        }

        GameObject tmpGO;
        Transform tmpTr = go.transform;
        float r = (float) (tmpTr.localScale.x * tmpTr.localScale.x * 0.25f + tmpTr.localScale.y * tmpTr.localScale.y * 0.25 + tmpTr.localScale.z * tmpTr.localScale.z * 0.25f);
        r = Mathf.Sqrt(r);
        // This is half the scale vector's length times 0.2, so a unit scale gives sqrt(0.75) × 0.2
        // ≈ 0.173.
        r *= 0.2f;
        // Evicts only when exactly full.
        if (instance.marks.Count == instance.maxMarks) {
            tmpGO = instance.marks[0];
            Destroy(tmpGO);
            instance.marks.RemoveAt(0);
            instance.pushDistances.RemoveAt(0);
        }

        float dist;
        float pushDistance = 0.0001f;
        // Marks closer than r are destroyed, those within 2r raise the push distance, and entries
        // destroyed elsewhere are pruned; i-- keeps the index on the shifted element.
        for (int i = 0; i < instance.marks.Count; i++) {
            tmpGO = instance.marks[i];
            if (tmpGO != null) {
                dist = (tmpGO.transform.position - tmpTr.position).magnitude;
                if (dist < r) {
                    Destroy(tmpGO);
                    instance.marks.RemoveAt(i);
                    instance.pushDistances.RemoveAt(i);
                    i--;
                } else if (dist < r * 2.0f) {
                    pushDistance = Mathf.Max(pushDistance, instance.pushDistances[i]);
                }
            } else {
                instance.marks.RemoveAt(i);
                instance.pushDistances.RemoveAt(i);
                i--;
            }
        }

        // With no neighbours the result is 0.0006; beside a mark holding 0.0006 it is 0.0011.
        pushDistance += 0.0005f;

        instance.marks.Add(go);
        instance.pushDistances.Add(pushDistance);
    }

    /// <summary>
    /// Throws if no manager exists yet. Clears pushDistances with marks, so both stay in step.
    /// </summary>
    public static void ClearMarks() {
        if (instance.marks.Count > 0) {
            for (int i = 0, nc = instance.marks.Count; i < nc; i++) {
                Destroy(instance.marks[i]);
            }
            instance.marks.Clear();
            instance.pushDistances.Clear();
        }       
    }
}
