using UnityEngine;

/// <summary>
/// Awards stars to the user for a won match or tournament and saves them. The award grows with
/// the length of the match (points per set times sets needed to win): up to 25 points is short,
/// up to 50 medium, longer is long. A tournament is rated by the length of its matches.
/// </summary>
public class StarManager : MonoBehaviour
{
	public enum AWARD_TYPE
	{
		MATCH_WON,
		TOURNAMENT_WON
	}

	public Match match;

	public void AwardUser(StarManager.AWARD_TYPE type)
	{
		int stars;
		if (type == AWARD_TYPE.MATCH_WON)
		{
			Result result = match.matchInfo.result;
			stars = GetStars(result.nrPoints * result.nrSets, Constants.starsForShortMatchWin, Constants.starsForMediumMatchWin, Constants.starsForLongMatchWin);
		} else
		{
			Tournament tournament = GameControl.control.tournament;
			stars = GetStars(tournament.nrPoints * tournament.nrSets, Constants.starsForShortTournamentWin, Constants.starsForMediumTournamentWin, Constants.starsForLongTournamentWin);
		}
		GameControl.control.unlock.starsCount += stars;
		GameControl.control.SaveUnlockItems();
		Debug.Log("Stars awarded: " + stars + ", total " + GameControl.control.unlock.starsCount);
	}

	private static int GetStars(int length, int shortWin, int mediumWin, int longWin)
	{
		if (length <= 25)
		{
			return shortWin;
		}
		return length <= 50 ? mediumWin : longWin;
	}
}
