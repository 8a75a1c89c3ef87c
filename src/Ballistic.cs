/*
 * Static projectile-motion helpers that use the magnitude of Physics.gravity.y. They give launch
 * angles from a target offset or a range, height and horizontal distance along a flight, and the
 * maximum range v²/g. All angles go in and come out in degrees.
 */
using UnityEngine;

public class Ballistic
{
    public static float BallsiticArc (Vector2 start, Vector2 target, float velocity)
{
    float v2 = velocity * velocity;
    float g = Mathf.Abs(Physics.gravity.y);
    float x = target.x - start.x;
    x = Mathf.Abs(x);
    float y = target.y - start.y;
    // Takes the steeper of the two launch-angle roots, since the square root is added. If the
    // target is out of reach at this speed, the root's argument is negative and Mathf.Sqrt returns
    // NaN.
    float angle = Mathf.Atan (((v2 + Mathf.Sqrt (((v2 * v2) - (g * ((g * (x * x)) + (2 * y * v2)))))) / (g * x)));
    return (angle * Mathf.Rad2Deg);
}
    public static float BallisticArc2(float range, float velocity)
    {
        float g = Mathf.Abs(Physics.gravity.y);
        float tanSinAngle = ((g * range) / (velocity * velocity));
        // Atan of s over sqrt(1 - s²) is asin(s); half of it in degrees is the launch angle, so a
        // range of 10 at speed 10 with g 9.81 gives about 39.4 degrees.
        return Mathf.Atan((tanSinAngle) / Mathf.Sqrt(1 - tanSinAngle * tanSinAngle)) * Mathf.Rad2Deg / 2;
    }

    public static float BallisticHeightByDistance(float angle, float velocity, float distance)
    {
        float vx = velocity * Mathf.Cos(angle * Mathf.Deg2Rad);
        // t is the time needed to cover the horizontal distance. The height formula below uses
        // that time.
        float t = distance / vx;

        return ((velocity * Mathf.Sin(angle * Mathf.Deg2Rad)) * t) - (0.5f * Mathf.Abs(Physics.gravity.y) * t * t);
    }
    public static float BallisticHeightByTime(float angle, float velocity,float time )
    {
        return ((velocity * Mathf.Sin(angle * Mathf.Deg2Rad)) * time) - (0.5f * Mathf.Abs(Physics.gravity.y) * time * time);
    }
    public static float BallisticDistanceByTime(float angle, float velocity, float time)
    {
        return velocity * Mathf.Cos(angle * Mathf.Deg2Rad) * time;
    }
    public static float BallisticRange (float force)
    {
    float g = Mathf.Abs(Physics.gravity.y);
    return ((force*force)/g);
}
}
