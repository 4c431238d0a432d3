// Stands in for NGUI's UIGrid: lays its active children out in a row of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    private void Start()
    {
        Reposition();
    }

    // Child n (counting active ones only, in child order) goes to x = n * cellWidth.
    public void Reposition()
    {
        Transform t = transform;
        int n = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float z = child.localPosition.z;
            child.localPosition = new Vector3(cellWidth * n, 0f, z);
            n++;
        }
    }
}
