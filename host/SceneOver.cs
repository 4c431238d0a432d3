// Scene: Over.
using UnityEngine;

public static class SceneOver
{
    public static void build()
    {
    }
}
