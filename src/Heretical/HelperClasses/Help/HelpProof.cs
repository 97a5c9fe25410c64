using UnityEngine;

/// <summary><para>
/// Several helper functions for proofing: checks, and error messages to log</para></summary>
public static class HelpProof
{
    #region Checks
    /// <summary><para>
    /// Evaluates whether an index is valid for a length (0 to length - 1).</para></summary>
    /// <param name="index">Index.</param>
    /// <param name="length">Length.</param>
    public static bool VerifyIndex(int index, int length)
    {
        return index >= 0 && index < length;
    }
    #endregion

    #region Error Messages
    /// <summary><para>
    /// Returns an error message for a value that was not expected.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="name">Name of what holds the value.</param>
    public static string ErrorUnexpected<T>(T value, string name)
    {
        return string.Format("ERROR: Unexpected {0}: {1}", name, value);
    }
    /// <summary><para>
    /// Returns an error message for a value that is not handled in a place.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="name">Name of what holds the value.</param>
    /// <param name="where">Where it is not handled.</param>
    public static string ErrorUnhandled<T>(T value, string name, string where)
    {
        return string.Format("ERROR: Unhandled {0}: {1} in {2}", name, value, where);
    }

    /// <summary><para>
    /// Returns an error message for something that is null.</para></summary>
    /// <param name="item">What is null (or what lacks the null part).</param>
    /// <param name="name">Name of what is null.</param>
    public static string ErrorNull(object item, string name)
    {
        return string.Format("ERROR: {0} is null", name);
    }
    /// <summary><para>
    /// Returns an error message for something that is null, and whose it is.</para></summary>
    /// <param name="item">What is null (or what lacks the null part).</param>
    /// <param name="name">Name of what is null.</param>
    /// <param name="owner">Name of its owner.</param>
    public static string ErrorNull(object item, string name, string owner)
    {
        return string.Format("ERROR: {0} is null (in {1})", name, owner);
    }

    /// <summary><para>
    /// Returns an error message for a value outside the range 0 to a maximum.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="name">Name of the value.</param>
    /// <param name="max">Maximum (included).</param>
    public static string ErrorRange(int value, string name, int max)
    {
        return string.Format("ERROR: {0} is out of range: {1} (should be 0 to {2})", name, value, max);
    }
    /// <summary><para>
    /// Returns an error message for two values that should be equal.</para></summary>
    /// <param name="value1">First value.</param>
    /// <param name="value2">Second value.</param>
    /// <param name="name1">Name of the first value.</param>
    /// <param name="name2">Name of the second value.</param>
    public static string ErrorUnequal(int value1, int value2, string name1, string name2)
    {
        return string.Format("ERROR: {0} ({1}) does not equal {2} ({3})", name1, value1, name2, value2);
    }
    /// <summary><para>
    /// Returns an error message for a value that should be even.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="name">Name of the value.</param>
    public static string ErrorUneven(int value, string name)
    {
        return string.Format("ERROR: {0} should be even: {1}", name, value);
    }
    /// <summary><para>
    /// Returns an error message for a button that is not handled.</para></summary>
    /// <param name="button">Button.</param>
    public static string ErrorButton(Transform button)
    {
        return string.Format("ERROR: Unhandled button: {0}", button == null ? "null" : button.name);
    }
    /// <summary><para>
    /// Returns an error message for code that should never be reached.</para></summary>
    public static string ErrorImpossible()
    {
        return "ERROR: This should be impossible";
    }
    #endregion
}
