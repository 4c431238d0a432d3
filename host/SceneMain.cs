// Scene: Main.
using UnityEngine;

public static class SceneMain
{
    public static void build()
    {
    }
}
