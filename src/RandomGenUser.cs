using UnityEngine;

/// <summary>
/// An object that draws shared gameplay random numbers. Its fixed seed and its own draw counter
/// pick the numbers, so both devices of a two-player match draw the same ones whatever order the
/// objects draw in.
/// </summary>
public abstract class RandomGenUser : MonoBehaviour
{
	internal int randomIncrement;

	public abstract int getFixedSeed();

	public abstract string randomToString();

	public void ResetRandomIncrement()
	{
		randomIncrement = 0;
	}
}
