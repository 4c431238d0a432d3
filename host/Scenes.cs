// The scene registry: what Unity's build settings list, 0 Notice, 1 Main, 2 Game, 3 Over, and the
// assets built once under the kept prefab root.
using UnityEngine;

public static class Scenes
{
    public static void register()
    {
        Assets.build();
        Player.registerScene(0, "Notice", SceneNotice.build);
        Player.registerScene(1, "Main", SceneMain.build);
        Player.registerScene(2, "Game", SceneGame.build);
        Player.registerScene(3, "Over", SceneOver.build);
    }
}
