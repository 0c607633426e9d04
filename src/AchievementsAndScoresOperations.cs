using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Scene-wide singleton; a second copy keeps the first as instance and only logs.
/// </summary>
[Serializable]
public class AchievementsAndScoresOperations : MonoBehaviour
{
	private bool GAMECENTER_ENABLED = true;

	[NonSerialized]
	public static AchievementsAndScoresOperations instance;

	private bool gameCenterAvailable;

	private bool gameCircleReady;

	public virtual void Awake()
	{
		if ((bool)instance)
		{
			global::UnityEngine.MonoBehaviour.print("Only one instance of the AchievementsAndScoresOperations script in a scene is allowed");
		}
		else
		{
			instance = this;
		}
	}

	public virtual bool hasAchievement(string id)
	{
		return false;
	}

	public virtual void reportScore(int points, string leaderBoardId)
	{
	}

	public virtual void reportAchievement(string id, float percent)
	{
	}

	public virtual void openAchievements()
	{
	}

	/// <summary>
	/// Sums the points of every puzzle in PuzzleData.PUZZLES_IDS and reports the total to the
	/// "total" leaderboard; with no puzzles it reports 0.
	/// </summary>
	public virtual void openLeadeboard()
	{
		int total = 0;
		string[] puzzleIds = PuzzleData.PUZZLES_IDS;
		int i = 0;
		for (int count = puzzleIds.Length; i < count; i++)
		{
			total += Configuration.pointsForPuzzle(puzzleIds[i]);
		}
		reportScore(total, "total");
	}

	public virtual void onGameCircleServiceReady()
	{
		gameCircleReady = true;
	}

	public virtual void OnDestroy()
	{
	}

	public virtual void Main()
	{
	}
}
