using UnityEngine;

public class Ballistic
{
    public static float BallsiticArc (Vector2 start, Vector2 target, float velocity)
{
    float v = velocity;
    float v2 = v * v;
    float g = Mathf.Abs(Physics.gravity.y);
    float x = target.x - start.x;
    x = Mathf.Abs(x);
    float y = target.y - start.y;
    // Angle to hit the target from start at the given speed, using the higher of the two
    // solutions; if the square root argument is negative no arc reaches the target and the result
    // is NaN. Example: v 10, g 9.81, x 5, y 0 gives about 78.7 degrees.
    float angle = Mathf.Atan (((v2 + Mathf.Sqrt (((v2 * v2) - (g * ((g * (x * x)) + (2 * y * v2)))))) / (g * x)));
    return (angle * Mathf.Rad2Deg);
}
    public static float BallisticArc2(float range, float velocity)
    {
        float g = Mathf.Abs(Physics.gravity.y);
        float tanSinAngle = ((g * range) / (velocity * velocity));
        // Atan of s over sqrt(1 - s²) is asin(s); times 180 over 2π gives half of it in degrees,
        // so a range of 10 at speed 10 with g 9.81 gives about 39.4 degrees.
        float launchAngle = (Mathf.Atan((tanSinAngle) / Mathf.Sqrt(1 - tanSinAngle * tanSinAngle)) * 180) / (2 * Mathf.PI);
        return launchAngle;
    }

    public static float BallisticHeightByDistance(float angle, float velocity, float distance)
    {
        float vx = velocity * Mathf.Cos(angle * Mathf.PI / 180);
        float t = distance / vx;

        float h = 0;
        h = ((velocity * Mathf.Sin(angle * Mathf.PI / 180)) * t) - (0.5f * Mathf.Abs(Physics.gravity.y) * t * t);
        return h;
    }
    public static float BallisticHeightByTime(float angle, float velocity,float time )
    {
        float h = 0;
        h = ((velocity * Mathf.Sin(angle * Mathf.PI / 180)) * time) - (0.5f * Mathf.Abs(Physics.gravity.y) * time * time);
        return h;
    }
    public static float BallisticDistanceByTime(float angle, float velocity, float time)
    {
        float h = 0;
        h = velocity * Mathf.Cos(angle * Mathf.PI / 180);
        h *= time;
        return h;
    }
    public static float BallisticRange (float force)
    {
    float g = Mathf.Abs(Physics.gravity.y);
    // Maximum flat-ground range, reached at 45 degrees: a speed of 10 with g 9.81 gives about
    // 10.2.
    return ((force*force)/g);
}
}
