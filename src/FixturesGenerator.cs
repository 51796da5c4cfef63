using UnityEngine;

/// <summary>
/// Circle-method round robin: team n-1 stays fixed while the others rotate one place per round.
/// </summary>
public class FixturesGenerator {

	// generate an array of matches
	// the matches are an array of strings where first number is the home player and last is the away player
	// example : ["1 v 2", "2 v 1"]
	public static string[][] generate(int count)
	{
		int n = count;

		// if its an odd number of players we add a dummy player to make the number even.
		// this is not useful in this application as there is an even number of teams
		bool oddAdded = false;
		if (n % 2 == 1)
		{
			n++;
			oddAdded = true;
		}

		// the number of rounds is always n-1
		int roundNo = n - 1;

		// the number of matches per round is always n/2
		int matchesNo = n / 2;

		string[][] fixtures = new string[roundNo][];

		// for the array we dont know the number of match per round so we loop trough the rounds and initialise
		// each round to an array with matchesNo positions
		for (int i = 0; i < roundNo; i++)
		{
			fixtures[i] = new string[matchesNo];
		}

		for (int i = 0; i < roundNo; i++)
		{
			for (int j = 0; j < matchesNo; j++)
			{
				// creates and assigns the match for round i and position j
				// ex: if we have 4 players the first round will be
				// home   away
				// 1  v   4
				// 2  v   3
				int home = (i + j) % (n - 1);
				// For n = 4, round 0 gives home 0 and 1, away 0 then 2, so position 0 is
				// overwritten to the fixed team: "1 v 4", "2 v 3".
				int away = (n - 1 - j + i) % (n - 1);
				if (j == 0)
				{
					away = n - 1;
				}

				fixtures[i][j] = (home + 1) + " v " + (away + 1);
			}
		}

		// reorder the rounds by alternating rounds from the first half and the second half
		// and flip home and away of the first match in every second round
		string[][] newfix = new string[roundNo][];
		int xhome = 0;
		// Second-half rounds start at matchesNo; for n = 4 the order becomes rounds 0, 2, 1.
		int xaway = matchesNo;


		for (int i = 0; i < fixtures.Length; i++)
		{
			if (i % 2 == 0)
			{
				newfix[i] = fixtures[xhome++];
			}
			else
			{
				newfix[i] = fixtures[xaway++];
			}
		}
		fixtures = newfix;

		for (int i = 0; i < fixtures.Length; i++)
		{
			if (i % 2 == 1)
			{
				// Only the first match carries the fixed team, so flipping it in every second
				// round stops that team always playing at home or always away.
				fixtures[i][0] = flip(fixtures[i][0]);
			}
		}

		return fixtures;
	}

	private static string flip(string match)
	{
		// Splits on the letter 'v', so a returned half may keep its surrounding spaces; callers
		// Trim before parsing.
		string[] parts = match.Split('v');
		return parts[1] + " v " + parts[0];
	}


}
