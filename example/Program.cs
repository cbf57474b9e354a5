// The start: loads the home screen and runs it, then the race screen with the same GameManager,
// a few seconds of game time each at 30 frames a second, and exits.
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameObject gameManager = Scenes.NewGameManager();
		Scenes.Home(gameManager);
		Engine.Run(3f, 1f / 30);
		Scenes.Race(gameManager);
		Engine.Run(10f, 1f / 30);
		Debug.Log("Done.");
	}
}
