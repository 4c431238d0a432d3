// Scene: Game.
using UnityEngine;

public static class SceneGame
{
    public static void build()
    {
    }
}
