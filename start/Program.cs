using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start program: does Unity's part for the game. It builds the scene, runs Awake and Start,
/// then takes one command a line from standard input and prints what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene scene = new GameScene();
        Rect rect = scene.Get<Camera>("Camera").rect;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Camera rect: x {0:0.###}, y {1:0.###}, width {2:0.###}, height {3:0.###}", rect.x, rect.y, rect.width, rect.height));
        Console.WriteLine(scene.Status());
        string line;
        while ((line = Console.ReadLine()) != null && scene.Run(line))
        {
            Console.WriteLine(scene.Status());
        }
    }
}
