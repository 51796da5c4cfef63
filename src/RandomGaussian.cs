using System;

/// <summary>
/// Normally distributed numbers (Box-Muller) from the unseeded generator.
/// </summary>
public static class RandomGaussian
{
	public static double getGaussian(double mean, double stdDev)
	{
		double u1;
		do
		{
			u1 = 1.0 - RandomGenerator.GetRangeNoSeed(0f, 1f);
		} while (u1 <= 0);
		double u2 = RandomGenerator.GetRangeNoSeed(0f, 1f);
		return mean + stdDev * Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
	}
}
