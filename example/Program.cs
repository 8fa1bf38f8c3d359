// Starts the game as the host would and plays it from typed commands, one a line.
using System;
using UnityEngine;

Scene scene = Scene.Load();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	scene.Do(line);
	Console.WriteLine(scene.Hud());
}
Engine.Broadcast("OnApplicationQuit");
