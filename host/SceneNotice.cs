// Scene: Notice.
using UnityEngine;

public static class SceneNotice
{
    public static void build()
    {
    }
}
