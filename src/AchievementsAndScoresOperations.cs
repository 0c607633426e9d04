/*
 * Wraps Unity's Social API in a singleton: Awake registers the first instance in the static field,
 * and the report and UI methods pass their arguments straight to Social. hasAchievement asks
 * Social to load the achievements and checks them inside the callback. openLeadeboard adds up
 * Configuration.pointsForPuzzle over every id in PuzzleData.PUZZLES_IDS and reports the total to
 * the leaderboard with id "total".
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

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
		// A second instance only logs a message; it stays alive, and instance keeps pointing at
		// the first one.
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
		bool completed = false;
		global::UnityEngine.Social.LoadAchievements(delegate(IAchievement[] achievements)
		{
			// Array.Exists is true only for an entry that matches the id and is also completed.
			completed = global::System.Array.Exists(achievements, (IAchievement a) => a.id == id && a.completed);
		});
		return completed;
	}

	public virtual void reportScore(int points, string leaderBoardId)
	{
		global::UnityEngine.Social.ReportScore(points, leaderBoardId, null);
	}

	public virtual void reportAchievement(string id, float percent)
	{
		global::UnityEngine.Social.ReportProgress(id, percent, null);
	}

	public virtual void openAchievements()
	{
		global::UnityEngine.Social.ShowAchievementsUI();
	}

	public virtual void openLeadeboard()
	{
		int total = 0;
		// Example: three puzzles worth 10, 0 and 5 points report a total of 15.
		foreach (string puzzleId in PuzzleData.PUZZLES_IDS)
		{
			total += Configuration.pointsForPuzzle(puzzleId);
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
