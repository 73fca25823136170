using System;
using UnityEngine;

// The host: loads SplashScene, then takes one command a line until input ends or the app quits.
Scenes.Register();
Application.LoadLevel("SplashScene");
Console.WriteLine(Scenes.Command("wait 0"));

string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	Console.WriteLine(Scenes.Command(line));
}
