// Stands in for NGUI's NGUITools: adding a prefab copy under a parent, finding a parent's component.
using UnityEngine;

public static class NGUITools
{
    // Clones the prefab under the parent at local position zero and scale one.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (parent == null)
        {
            return UnityEngine.Object.Instantiate(prefab);
        }
        GameObject go = UnityEngine.Object.Instantiate(prefab, parent.transform);
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        return go;
    }

    // The component on the object itself or on the nearest parent that has one; null when none.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null)
            {
                return c;
            }
        }
        return null;
    }
}
