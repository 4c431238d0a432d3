// The start: stands in for the Unity player. Loads scene 0, then runs the typed commands read from
// standard input (see Commands), one line each, until quit or the end of the input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.register();
        Player.loadScene(0);
        string strLine;
        while (!Player.bQuit && (strLine = Console.ReadLine()) != null)
        {
            string strOut = Commands.run(strLine);
            if (strOut.Length > 0)
            {
                Console.WriteLine(strOut);
            }
        }
    }
}
