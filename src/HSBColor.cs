/*
 * Converts colours between RGB and hue, saturation and brightness. FromColor takes brightness as
 * the largest channel and saturation as the spread over that largest channel, and gets the hue
 * from which channel is largest. ToColor reverses this by picking one of six hue sectors.
 */
using System;
using UnityEngine;

/// <summary>
/// A colour as hue, saturation, brightness and alpha, each 0..1.
/// </summary>
public struct HSBColor {

	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a) {
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public static HSBColor FromColor(Color color) {
		float max = Math.Max(color.r, Math.Max(color.g, color.b));
		float min = Math.Min(color.r, Math.Min(color.g, color.b));
		float delta = max - min;
		float hue = 0;
		// A grey, where all channels are equal, has no hue, so hue stays 0; black also gets
		// saturation 0.
		if (delta > 0) {
			if (max == color.r) {
				hue = (color.g - color.b) / delta;
			} else if (max == color.g) {
				hue = 2 + (color.b - color.r) / delta;
			} else {
				hue = 4 + (color.r - color.g) / delta;
			}
			hue /= 6;
			// For example, (1, 0, 0.5) gives -0.5/6, which wraps to about 0.917.
			if (hue < 0) {
				hue += 1;
			}
		}
		return new HSBColor(hue, max > 0 ? delta / max : 0, max, color.a);
	}

	public static Color ToColor(HSBColor hsb) {
		float v = hsb.b;
		if (hsb.s <= 0) {
			return new Color(v, v, v, hsb.a);
		}
		// Only the fraction of h is used, so h 1 maps to sector 0. For example, h 0.5 with s 1 and
		// b 1 gives sector 3 and the colour (0, 1, 1).
		float sector = (hsb.h - (float)Math.Floor(hsb.h)) * 6;
		int i = (int)sector;
		float f = sector - i;
		float p = v * (1 - hsb.s);
		float q = v * (1 - hsb.s * f);
		float t = v * (1 - hsb.s * (1 - f));
		switch (i) {
			case 0: return new Color(v, t, p, hsb.a);
			case 1: return new Color(q, v, p, hsb.a);
			case 2: return new Color(p, v, t, hsb.a);
			case 3: return new Color(p, q, v, hsb.a);
			case 4: return new Color(t, p, v, hsb.a);
			default: return new Color(v, p, q, hsb.a);
		}
	}
}
