// Starts the game scene as the engine would, then plays it from typed commands, one a line, printing
// the screen after each. It ends at the end of input, or once the game loads another level.
using System;
using UnityEngine;

GameScene scene = new GameScene(args);
Console.WriteLine(scene.Screen());
string line;
while (Application.loadedLevelName == "game" && (line = Console.ReadLine()) != null)
{
    scene.Command(line);
    Console.WriteLine(scene.Screen());
}
