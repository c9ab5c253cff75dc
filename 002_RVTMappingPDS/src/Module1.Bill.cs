using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>
    /// Longer parameter names sort first, so a formula's longer names are replaced before a shorter name
    /// that they contain.
    /// </summary>
    public static int ComparisonDim(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
    {
        return y.Key.Length.CompareTo(x.Key.Length);
    }
}
