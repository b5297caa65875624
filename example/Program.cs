using System;
using UnityEngine;

// Loads the first scene, "main", as Unity would, runs five seconds of frames and prints what the menu shows.
Scenes.Register();
Application.LoadLevel("main");
EngineHost.Frames(150, 1f / 30);
foreach (tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
	Console.WriteLine(text.name + ": " + text.shownText);
Application.Quit();
