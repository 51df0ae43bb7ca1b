/// <summary>
/// Linearly maps value from from1..to1 onto from2..to2; e.g. 5 in 0..10 gives 50 in 0..100.
/// </summary>
public static class ExtensionMethods
{
    public static float unityRemap(this float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
