/*
 * Scales a quaternion to unit length by dividing each component by the square root of the sum of
 * squares; a zero quaternion gives non-finite components.
 */
using UnityEngine;

public static class QuaternionHelper {
	public static Quaternion Normalize(Quaternion q) {
        Quaternion normalized;
        double mag = q.x * q.x;
        mag += q.y * q.y;
        mag += q.z * q.z;
        mag += q.w * q.w;
        double invMagnitude = 1f / Mathf.Sqrt((float)mag);
        normalized.x = (float)((double)q.x * invMagnitude);
        normalized.y = (float)((double)q.y * invMagnitude);
        normalized.z = (float)((double)q.z * invMagnitude);
        normalized.w = (float)((double)q.w * invMagnitude);
        return normalized;
    }
}
