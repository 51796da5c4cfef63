using UnityEngine;

/// <summary>
/// Match sounds. Nothing is played here: the last melody asked for (when sound is on in
/// Settings) and the volume are held, the volume following the match progress.
/// </summary>
public class Sound : MonoBehaviour
{
	public enum Melody
	{
		BALL_FLOOR_HIT,
		BALL_BLOCK,
		BALL_SET,
		BALL_BUMP,
		BALL_SPIKE,
		BALL_SPIKE_SERVE,
		POINT_WON
	}

	public Melody lastMelody;
	public int playCount;
	public float volume;

	public void Play(Sound.Melody m)
	{
		if (!Settings.getPlaySound())
		{
			return;
		}
		lastMelody = m;
		playCount++;
	}

	public void SetVolume(float v)
	{
		volume = Mathf.Clamp01(v);
	}
}
