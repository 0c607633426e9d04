using System;

/// <summary>
/// The scenes' names; the game opens on the main menu.
/// </summary>
public class Scenes
{
	public const string MAIN_MENU = "MainMenu";

	public const string THE_FIRST = MAIN_MENU;
}
