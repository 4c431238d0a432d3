// The assets: what Unity's prefabs, clips and text assets hold, built once under the kept prefab
// root. Each part is built in its own file.
using System.IO;
using UnityEngine;

public static partial class Assets
{
    public static TextAsset textWave;

    static partial void buildChampions();
    static partial void buildMain();
    static partial void buildGame();

    public static void build()
    {
        textWave = new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Wave.txt")));
        buildChampions();
        buildMain();
        buildGame();
    }
}
