using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Gameplay random numbers. A seeded draw is a hash of the match seed, the point number, the
/// user's fixed seed and the user's draw counter, uniform in [min, max] with both ends reachable.
/// The counters restart every point. Draws made for local user input come from the unseeded
/// generator, because only one device makes them.
/// </summary>
public static class RandomGenerator
{
	private static Match match;
	private static int matchSeed;
	private static string logFilePath;
	private static StringBuilder log = new StringBuilder();

	/// <summary>
	/// Multiplayer uses a fixed match seed so both devices agree; a single-player match gets its
	/// own.
	/// </summary>
	public static void Init(Match m)
	{
		match = m;
		matchSeed = GameControl.control.isMultiplayer ? 0 : (int)(UnityEngine.Random.value * int.MaxValue);
		log.Length = 0;
	}

	public static float GetRange(float min, float max, RandomGenUser user)
	{
		return GetRange(min, max, user, false);
	}

	public static float GetRange(float min, float max, RandomGenUser user, bool userInput)
	{
		if (userInput)
		{
			return GetRangeNoSeed(min, max);
		}
		int point = PointNumber();
		int counter = user.randomIncrement++;
		ulong h = Mix(Mix(Mix(Mix((ulong)(uint)matchSeed) ^ (uint)point) ^ (uint)user.getFixedSeed()) ^ (uint)counter);
		double u = (h >> 11) / (double)((1UL << 53) - 1);
		float result = (float)(min + (max - min) * u);
		if (logFilePath != null)
		{
			log.Append(point).Append(';').Append(user.randomToString()).Append(';').Append(counter).Append(';').Append(result).Append('\n');
		}
		return result;
	}

	public static float GetRangeNoSeed(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// Turns on the per-point log of seeded draws, used to find where two devices drift apart.
	/// </summary>
	public static void SetLogFilePath()
	{
		logFilePath = Path.Combine(Application.persistentDataPath, "random_log.txt");
	}

	public static void WritePoenToFile()
	{
		if (logFilePath == null)
		{
			return;
		}
		File.AppendAllText(logFilePath, log.ToString());
		log.Length = 0;
	}

	private static int PointNumber()
	{
		if (match == null || match.matchInfo == null || match.matchInfo.result == null)
		{
			return 0;
		}
		return match.matchInfo.result.totalPoints;
	}

	private static ulong Mix(ulong z)
	{
		z += 0x9E3779B97F4A7C15UL;
		z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
		z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
		return z ^ (z >> 31);
	}
}
