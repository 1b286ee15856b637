/// <summary>
/// Small math helpers for the game's values.
/// </summary>
public static class MathFunctions
{
    /// <summary>
    /// A y rotation (degrees) as the end rotation of a path: within 0 (included) and 360
    /// (excluded), since a negative end rotation means "keep the rotation".
    /// </summary>
    public static float MapEndRotationOfY(float rotationY)
    {
        float rotation = rotationY % 360f;
        if (rotation < 0f)
        {
            rotation += 360f;
        }
        return rotation >= 360f ? 0f : rotation;
    }

    /// <summary>
    /// Where value lies between min (0) and max (1), kept within 0..1; 0 when the range is empty.
    /// </summary>
    public static float Map0To1(float value, float min, float max)
    {
        if (max <= min)
        {
            return 0f;
        }
        float mapped = (value - min) / (max - min);
        return mapped < 0f ? 0f : (mapped > 1f ? 1f : mapped);
    }
}
