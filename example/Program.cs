/*
 * Builds the title menu, turns the gaze to the option named by the first argument (or away from
 * the menu), runs up to 15 seconds of frames and reports whether the app quit, a scene loaded or
 * neither.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Usage: dotnet run --project example -- OPTION   (BTN1, BTN2, BTN3, 離開 or 關於)
Console.OutputEncoding = System.Text.Encoding.UTF8;
string option = args.Length > 0 ? args[0] : "";
EngineLoop.Reset();
TitleMenu.Gaze(TitleMenu.Build(), option);
TitleMenu.Run(15);
if (EngineLoop.QuitRequested)
{
    Console.WriteLine($"Gaze on {option}: the app quit.");
}
else if (EngineLoop.LoadedScenes.Count > 0)
{
    Console.WriteLine($"Gaze on {option}: build index {SceneManager.GetActiveScene().buildIndex} loaded.");
}
else
{
    Console.WriteLine($"Gaze on '{option}': the gaze rests on no option of the menu, and nothing loaded in 15 s.");
}
