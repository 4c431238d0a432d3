// Stands in for NGUI's UIGrid: lays its active children out in a row or a column of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    private void Start()
    {
        Reposition();
    }

    // Child n (counting active ones only, in child order) goes to x = n * cellWidth in a row,
    // y = -n * cellHeight in a column.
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
            if (arrangement == Arrangement.Horizontal)
            {
                child.localPosition = new Vector3(cellWidth * n, 0f, z);
            }
            else
            {
                child.localPosition = new Vector3(0f, -cellHeight * n, z);
            }
            n++;
        }
    }
}
