/// <summary>
/// Small maths helpers.
/// </summary>
public static class Misc
{
    public static float Abs(float value)
    {
        return value < 0 ? -value : value;
    }
}
