using System;

public class PuzzleData
{
	/// <summary>
	/// Configuration keeps each puzzle's points under "&lt;id&gt;_points".
	/// </summary>
	public static string[] PUZZLES_IDS = new string[] { "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "level10" };
}
