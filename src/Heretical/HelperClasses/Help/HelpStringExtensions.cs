/// <summary><para>
/// HelpString's string functions as extension methods (HelpString is a MonoBehaviour, so it cannot hold them itself)</para></summary>
public static class HelpStringExtensions
{
    /// <summary><para>
    /// Removes characters from the end of a string (see HelpString.ClipEnd).</para></summary>
    /// <param name="text">Text.</param>
    /// <param name="charToClip">Number of characters to clip.</param>
    public static string ClipEnd(this string text, int charToClip = 1)
    {
        return HelpString.ClipEnd(text, charToClip);
    }

    /// <summary><para>
    /// Converts a string to an integer (see HelpString.ToInt).</para></summary>
    /// <returns><c>true</c>, if integer was converted, <c>false</c> if not.</returns>
    /// <param name="convertString">Text.</param>
    /// <param name="returnValue">Return value.</param>
    public static bool ToInt(this string convertString, out int returnValue)
    {
        return HelpString.ToInt(convertString, out returnValue);
    }
}
