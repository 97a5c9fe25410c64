using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary><para>
/// Several helper functions for string manipulation and generation</para></summary>
public class HelpString : MonoBehaviour
{
    private const bool upperInvariantCheck = false;
    /// <summary>
    /// Halves splits this into "[" and "]", used as the opening and closing tags.
    /// </summary>
    private const string tagsDefault = "[]";

    #region AreEqual()
    /// <summary><para>
    /// Evaluates whether a string is equal to a character string.</para></summary>
    /// <param name="text">Text.</param>
    /// <param name="character">Character.</param>
    public static bool AreEqual(string text, char character)
    {
        return AreEqual(text, character.ToString());
    }
    /// <summary><para>
    /// Evaluates whether a character string is equal to a string.</para></summary>
    /// <param name="character">Character.</param>
    /// <param name="text">Text.</param>
    public static bool AreEqual(char character, string text)
    {
        return AreEqual(character.ToString(), text);
    }
    /// <summary><para>
    /// Evaluates whether a character string is equal to a character string.</para></summary>
    /// <param name="character1">Character1.</param>
    /// <param name="character2">Character2.</param>
    public static bool AreEqual(char character1, char character2)
    {
        return AreEqual(character1.ToString(), character2.ToString());
    }

    /// <summary>/// <para>
    /// Evaluates whether a string is equal to an integer string.
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static bool AreEqual(string text, int number)
    {
        return AreEqual(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Evaluates whether a string is equal to a float string.
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static bool AreEqual(string text, float number)
    {
        // float.ToString() follows the current culture, so 1.5 may render as "1,5" and not match
        // "1.5".
        return AreEqual(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Evaluates whether an integer string is equal to a string.
    /// </para></summary>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static bool AreEqual(int number, string text)
    {
        return AreEqual(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Evaluates whether a float string is equal to a string.
    /// </para></summary>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static bool AreEqual(float number, string text)
    {
        return AreEqual(number.ToString(), text);
    }

    /// <summary>/// <para>
    /// Evaluates whether a string is equal to an integer string (rounded).
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    /// <param name="format">Format.</param>
    public static bool AreEqual(string text, int number, string format)
    {
        // The format decides the text compared: AreEqual("007", 7, "000") is true.
        return AreEqual(text, number.ToString(format));
    }
    /// <summary>/// <para>
    /// Evaluates whether a string is equal to a float string (rounded).
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    /// <param name="format">Format.</param>
    public static bool AreEqual(string text, float number, string format)
    {
        return AreEqual(text, number.ToString(format));
    }
    /// <summary>/// <para>
    /// Evaluates whether an integer string (rounded) is equal to a string.
    /// </para></summary>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    /// <param name="format">Format.</param>
    public static bool AreEqual(int number, string text, string format)
    {
        return AreEqual(number.ToString(format), text);
    }
    /// <summary>/// <para>
    /// Evaluates whether a float string (rounded) is equal to a string.
    /// </para></summary>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    /// <param name="format">Format.</param>
    public static bool AreEqual(float number, string text, string format)
    {
        return AreEqual(number.ToString(format), text);
    }
    /// <summary><para>
    /// Evaluates whether a string is equal to another string.</para></summary>
    /// <param name="string1">String1.</param>
    /// <param name="string2">String2.</param>
    public static bool AreEqual(string string1, string string2)
    {
        // Ordinal, case-sensitive comparison. A null string1 throws; a null string2 gives false.
        if (string1.Equals(string2))
        {
            return true;
        }
        return false;
    }
    #endregion
    #region Contains()
    /// <summary>
    /// Evaluates whether a string contains a character.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="character">Character.</param>
    public static bool Contains(char query, char character)
    {
        return (AreEqual(query, character));
    }
    /// <summary>
    /// Evaluates whether a character is stored in a string.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="text">Text.</param>
    public static bool Contains(char query, string text)
    {
        return (Contains(query.ToString(), text));
    }
    /// <summary>
    /// Evaluates whether a number (as a string) is stored in a string.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="text">Text.</param>
    /// <param name="queryFormat">Query format (rounding format).</param>
    public static bool Contains(int query, string text, string queryFormat = "0")
    {
        return (Contains(query.ToString(queryFormat), text));
    }
    /// <summary>
    /// Evaluates whether a number (as a string) is stored in a string.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="text">Text.</param>
    /// <param name="queryFormat">Query format (rounding format).</param>
    public static bool Contains(float query, string text, string queryFormat = "0")
    {
        // With the default "0" the float is rounded to a whole number first, so 2.6 searches for
        // "3".
        return (Contains(query.ToString(queryFormat), text));
    }
    /// <summary>
    /// Evaluates whether a string is stored in a string.
    /// </summary>
    /// <param name="query">Query.</param>
    /// <param name="text">Text.</param>
    public static bool Contains(string query, string text)
    {
        // An empty query or text counts as null and gives false, so "" is never reported as
        // contained.
        if (IsNull(query) || IsNull(text))
        {
            return false;
        }
        if (query.Length > text.Length)
        {
            return false;
        }
        if (AreEqual(query, text))
        {
            return true;
        }
        int matchLength = query.Length;
        // Slides a window of query.Length over every start position. Searching "Heretic" for "ret"
        // checks starts 0 to 4 and matches at 2.
        for (int i = 0; i <= (text.Length - matchLength); i++)
        {
            if (AreEqual(query, Substring(text, i, matchLength)))
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Gets a value indicating whether a strings defaults as null.
    /// </summary>
    /// <param name="queryString">Query string.</param>
    public static bool IsNull(string queryString)
    {
        // Empty strings count as null throughout this class. Most helpers take their null branch
        // for "" as well.
        return (queryString == null || queryString.Equals(null) || queryString.Equals(string.Empty) || queryString.Length == 0);
    }
    public static bool IsntNull(string queryString)
    {
        return !IsNull(queryString);
    }

    #region Substring()
    /// <summary>/// <para>
    /// Returns a string created from indexes extracted from a character string.
    /// </para></summary>
    /// <returns>The substring.</returns>
    /// <param name="text">Text.</param>
    /// <param name="startIndex">Start index.</param>
    /// <param name="length">Length.</param>
    public static string Substring(string text, int startIndex, int length)
    {
        // Empty text counts as null here, so an empty input returns null rather than an empty
        // string. FirstChars, LastChar and the Clip helpers pass that null on.
        if (IsNull(text))
        {
            return null;
        }
        // Out-of-range starts are clamped instead of throwing. -2 becomes 0, and for "Heretic" 9
        // becomes 6, so Substring("Heretic", 9, 3) returns "c".
        if (startIndex < 0)
        {
            startIndex = 0;
        }
        else if (startIndex >= text.Length)
        {
            startIndex = text.Length - 1;
        }
        // A length that runs past the end returns the rest: Substring("Heretic", 4, 10) gives
        // "tic". Substring("Heretic", 7, 0) clamps the start to 6 and returns an empty string;
        // this is how CharsAfter on the last index yields "". When start + length stays inside the
        // text, length must not be negative, or string.Substring throws.
        if (startIndex + length >= text.Length)
        {
            return text.Substring(startIndex);
        }
        return text.Substring(startIndex, length);
    }
    #endregion

    /// <summary>
    /// Converts a text character to it's ASCII equivalent.
    /// </summary>
    /// <returns>The text integer.</returns>
    /// <param name="character">Character.</param>
    public static int ToAscii(char character)
    {
        // Returns the UTF-16 code unit, so characters past 127 give values above the ASCII range.
        return character;
    }
    /// <summary>
    /// Converts a text character to it'd ASCII equivalent.
    /// </summary>
    /// <returns>The ASCII character index.</returns>
    /// <param name="text">Text.</param>
    public static int ToAscii(string text)
    {
        // -1 stands for null or empty text and -2 for a length other than one; neither can be a
        // char value.
        if (IsNull(text))
        {
            return -1;
        }
        if (text.Length != 1)
        {
            return -2;
        }
        return ToAscii(text.ToCharArray()[0]);
    }
    #region Concat()
    #region Simples
    #region String
    /// <summary>/// <para>
    /// Concatenates the first string with the second string. (the first string is directly abutted by the second)
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string Concat(string text1, string text2)
    {
        return (text1 + text2);
    }

    /// <summary>/// <para>
    /// Concatenates the first, second, and third strings in order.
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="text3">Text3.</param>
    public static string Concat(string text1, string text2, string text3)
    {
        return (text1 + text2 + text3);
    }
    /// <summary> /// <para>
    /// Concatenates the first, second, third, and fourth strings in order.
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="text3">Text3.</param>
    /// <param name="text4">Text4.</param>
    public static string Concat(string text1, string text2, string text3, string text4)
    {
        return (text1 + text2 + text3 + text4);
    }

    /// <summary> 
    /// Concatenates ALL the given strings.
    /// </summary>
    /// <returns>The concat.</returns>
    /// <param name="strings">Strings.</param>
    public static string Concat(params string[] strings)
    {
        // String.Concat treats null entries as empty strings.
        return String.Concat(strings);
    }

    /// <summary> /// <para>
    /// Concatenates ALL given strings with a space between each.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="strings">Strings.</param>
    public static string ConcatSpaced(params string[] strings)
    {
        // Goes through ToString, so an empty array gives null and a single entry comes back as is.
        return ToString(strings, " ");
    }
    /// <summary>
    /// Concatenates ALL given strings with a comma between each.
    /// </summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="strings">Strings.</param>
    public static string ConcatCommaed(params string[] strings)
    {
        return ToString(strings, ",");
    }
    /// <summary>
    /// Concatenates ALL given strings with a comma and space between each.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="strings">Strings.</param>
    public static string ConcatListed(params string[] strings)
    {
        return ToString(strings, ", ");
    }
    #endregion
    #region Characters
    /// <summary>/// <para>
    /// Concatenates the first with the second (the first string is directly abutted by the second), then the third.
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="char1">Char1.</param>
    public static string Concat(string text1, string text2, char char1)
    {
        return Concat(text1, text2, char1.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first, then the second, the the third (the second string is directly abutted by the first and last).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="char1">Char1.</param>
    /// <param name="text2">Text2.</param>
    public static string Concat(string text1, char char1, string text2)
    {
        return Concat(text1, char1.ToString(), text2);
    }
    /// <summary>/// <para>
    /// Concatenates the first, the second, then the third (the last string is directly abutted by the previous).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="char1">Char1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string Concat(char char1, string text1, string text2)
    {
        return Concat(char1.ToString(), text1, text2);
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second, then the thrid with the second (the second character is directly abutted by the first and last).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="char1">Char1.</param>
    /// <param name="char2">Char2.</param>
    public static string Concat(string text1, char char1, char char2)
    {
        return Concat(text1, char1.ToString(), char2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first, then the second, then the third (the string is directly abutted by the characters).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="char1">Char1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="char2">Char2.</param>
    public static string Concat(char char1, string text1, char char2)
    {
        return Concat(char1.ToString(), text1, char2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second, then the third (the last character is directly abutted by the string and first character).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="char1">Char1.</param>
    /// <param name="char2">Char2.</param>
    /// <param name="text1">Text1.</param>
    public static string Concat(char char1, char char2, string text1)
    {
        return Concat(char1.ToString(), char2.ToString(), text1);
    }
    /// <summary>/// <para>
    /// Concatenates the first, then the second, then the third (the last character is directly abutted by the previous, the first character abuts the previous).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="char1">Char1.</param>
    /// <param name="char2">Char2.</param>
    /// <param name="char3">Char3.</param>
    public static string Concat(char char1, char char2, char char3)
    {
        return Concat(char1.ToString(), char2.ToString(), char3.ToString());
    }
    #endregion
    #region Mixed
    /// <summary>/// <para>
    /// Concatenates the first with the second (the second character is directly abutted by the string).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text">Text.</param>
    /// <param name="character">Character.</param>
    public static string Concat(string text, char character)
    {
        return Concat(text, character.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last string is directly abutted by the character).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="character">Character.</param>
    /// <param name="text">Text.</param>
    public static string Concat(char character, string text)
    {
        return Concat(character.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last character is directly abutted by the first).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="char1">Char1.</param>
    /// <param name="char2">Char2.</param>
    public static string Concat(char char1, char char2)
    {
        return Concat(char1.ToString(), char2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the integer is directly abutted by the string).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string Concat(string text, int number)
    {
        return Concat(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the float is directly abutted by the string).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string Concat(string text, float number)
    {
        return Concat(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the integer is directly abutted by the string).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string Concat(int number, string text)
    {
        return Concat(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the float is directly abutted by the string).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string Concat(float number, string text)
    {
        return Concat(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last integer is directly abutted by the first).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string Concat(int number1, int number2)
    {
        return Concat(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last float is directly abutted by the first).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string Concat(float number1, float number2)
    {
        return Concat(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last float is directly abutted by the integer).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string Concat(int number1, float number2)
    {
        return Concat(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first with the second (the last integer is directly abutted by the float).
    /// </para></summary>
    /// <returns>The concat.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string Concat(float number1, int number2)
    {
        return Concat(number1.ToString(), number2.ToString());
    }
    #endregion
    #endregion
    #region Spaced
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatSpaced(string text1, string text2)
    {
        return Concat(text1, " ", text2);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatSpaced(string text, int number)
    {
        return ConcatSpaced(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatSpaced(string text, float number)
    {
        return ConcatSpaced(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatSpaced(int number, string text)
    {
        return ConcatSpaced(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatSpaced(float number, string text)
    {
        return ConcatSpaced(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatSpaced(int number1, int number2)
    {
        return ConcatSpaced(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatSpaced(float number1, float number2)
    {
        return ConcatSpaced(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatSpaced(int number1, float number2)
    {
        return ConcatSpaced(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    public static string ConcatSpaced(float number1, int number2)
    {
        return ConcatSpaced(number1.ToString(), number2.ToString());
    }
    #endregion
    #region Commaed
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatCommaed(string text1, string text2)
    {
        return Concat(text1, ",", text2);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatCommaed(string text, int number)
    {
        return ConcatCommaed(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatCommaed(string text, float number)
    {
        return ConcatCommaed(text, number.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatCommaed(int number, string text)
    {
        return ConcatCommaed(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatCommaed(float number, string text)
    {
        return ConcatCommaed(number.ToString(), text);
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatCommaed(int number1, int number2)
    {
        return ConcatCommaed(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatCommaed(float number1, float number2)
    {
        return ConcatCommaed(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatCommaed(int number1, float number2)
    {
        return ConcatCommaed(number1.ToString(), number2.ToString());
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a comma between the two.
    /// </para></summary>
    /// <returns>The concat commaed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatCommaed(float number1, int number2)
    {
        return ConcatCommaed(number1.ToString(), number2.ToString());
    }
    #endregion
    #region Listed
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatListed(string text1, string text2)
    {
        return Concat(text1, ", ", text2);
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatListed(string text, int number)
    {
        return ConcatListed(text, number.ToString());
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string ConcatListed(string text, float number)
    {
        return ConcatListed(text, number.ToString());
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatListed(int number, string text)
    {
        return ConcatListed(number.ToString(), text);
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number">Number.</param>
    /// <param name="text">Text.</param>
    public static string ConcatListed(float number, string text)
    {
        return ConcatListed(number.ToString(), text);
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatListed(int number1, int number2)
    {
        return ConcatListed(number1.ToString(), number2.ToString());
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatListed(float number1, float number2)
    {
        return ConcatListed(number1.ToString(), number2.ToString());
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatListed(int number1, float number2)
    {
        return ConcatListed(number1.ToString(), number2.ToString());
    }
    /// <summary>
    /// Concatenates the first string with the second with a comma and a space between the two.
    /// </summary>
    /// <returns>The concat listed.</returns>
    /// <param name="number1">Number1.</param>
    /// <param name="number2">Number2.</param>
    public static string ConcatListed(float number1, int number2)
    {
        return ConcatListed(number1.ToString(), number2.ToString());
    }
    #endregion
    #region With 3
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="num1">Num1.</param>
    public static string ConcatSpaced(string text1, string text2, int num1)
    {
        // The array goes to the params overload, so ("a", "b", 3) gives "a b 3".
        return ConcatSpaced(new string[] { text1, text2, num1.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="num1">Num1.</param>
    public static string ConcatSpaced(string text1, int num1, string text2)
    {
        return ConcatSpaced(new string[] { text1, num1.ToString(), text2 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatSpaced(int num1, string text1, string text2)
    {
        return ConcatSpaced(new string[] { num1.ToString(), text1, text2 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    public static string ConcatSpaced(string text1, int num1, int num2)
    {
        return ConcatSpaced(new string[] { text1, num1.ToString(), num2.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="num2">Num2.</param>
    public static string ConcatSpaced(int num1, string text1, int num2)
    {
        return ConcatSpaced(new string[] { num1.ToString(), text1, num2.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    /// <param name="text1">Text1.</param>
    public static string ConcatSpaced(int num1, int num2, string text1)
    {
        return ConcatSpaced(new string[] { num1.ToString(), num2.ToString(), text1 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    /// <param name="num3">Num3.</param>
    public static string ConcatSpaced(int num1, int num2, int num3)
    {
        return ConcatSpaced(new string[] { num1.ToString(), num2.ToString(), num3.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    /// <param name="num1">Num1.</param>
    public static string ConcatSpaced(string text1, string text2, float num1)
    {
        return ConcatSpaced(new string[] { text1, text2, num1.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="num1">Num1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatSpaced(string text1, float num1, string text2)
    {
        return ConcatSpaced(new string[] { text1, num1.ToString(), text2 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatSpaced(float num1, string text1, string text2)
    {
        return ConcatSpaced(new string[] { num1.ToString(), text1, text2 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    public static string ConcatSpaced(string text1, float num1, float num2)
    {
        return ConcatSpaced(new string[] { text1, num1.ToString(), num2.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="text1">Text1.</param>
    /// <param name="num2">Num2.</param>
    public static string ConcatSpaced(float num1, string text1, float num2)
    {
        return ConcatSpaced(new string[] { num1.ToString(), text1, num2.ToString() });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    /// <param name="text1">Text1.</param>
    public static string ConcatSpaced(float num1, float num2, string text1)
    {
        return ConcatSpaced(new string[] { num1.ToString(), num2.ToString(), text1 });
    }
    /// <summary>/// <para>
    /// Concatenates the first string with the second with a space between the two, then adds the third.
    /// </para></summary>
    /// <returns>The concat spaced.</returns>
    /// <param name="num1">Num1.</param>
    /// <param name="num2">Num2.</param>
    /// <param name="num3">Num3.</param>
    public static string ConcatSpaced(float num1, float num2, float num3)
    {
        return ConcatSpaced(new string[] { num1.ToString(), num2.ToString(), num3.ToString() });
    }
    #endregion
    #region If Null
    /// <summary>
    /// Concatenates the strings only if the first (base) is not null.
    /// </summary>
    /// <returns>The new.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatNew(string text1, string text2)
    {
        // An empty base counts as null, so ConcatNew("", "x") returns "x" and no separator is ever
        // put in front of the first item.
        return (IsNull(text1) ? text2 : Concat(text1, text2));
    }
    /// <summary>
    /// Concatenates the strings only if the first (base) is not null (spaced).
    /// </summary>
    /// <returns>The new spaced.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatNewSpaced(string text1, string text2)
    {
        // As in ConcatNew, the space is only added once the base holds text; ToFractionString
        // relies on this.
        return (IsNull(text1) ? text2 : ConcatSpaced(text1, text2));
    }
    /// <summary>
    /// Concatenates the strings only if the first (base) is not null (commaed).
    /// </summary>
    /// <returns>The new commaed.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatNewCommaed(string text1, string text2)
    {
        return (IsNull(text1) ? text2 : ConcatCommaed(text1, text2));
    }
    /// <summary>
    /// Concatenates the strings only if the first (base) is not null (listed).
    /// </summary>
    /// <returns>The new listed.</returns>
    /// <param name="text1">Text1.</param>
    /// <param name="text2">Text2.</param>
    public static string ConcatNewListed(string text1, string text2)
    {
        return (IsNull(text1) ? text2 : ConcatListed(text1, text2));
    }
    #endregion
    #endregion

    #region AddWord(), AddChar(), AddLine()
    /// <summary> /// <para>
    /// Adds the string to the current string if neither are null.
    /// </para></summary>
    /// <returns>The word.</returns>
    /// <param name="text">Existing text.</param>
    /// <param name="word">Word.</param>
    public static string AddWord(string text, string word, bool spaced = true)
    {
        // When either side is null or empty the other is returned unchanged, so no stray separator
        // appears; AddWord(null, null) returns null.
        if (IsNull(text))
        {
            return word;
        }
        if (IsNull(word))
        {
            return text;
        }
        if (spaced)
        {
            return ConcatSpaced(text, word);
        }
        return Concat(text, word);
    }
    /// <summary>
    /// Same empty handling as above, with a separator the caller chooses; FromCamelCase relies on
    /// it.
    /// </summary>
    public static string AddWord(string text, string word, char spaceChar)
    {
        if (IsNull(text))
        {
            return word;
        }
        if (IsNull(word))
        {
            return text;
        }
        return Concat(text, spaceChar, word);
    }
    /// <summary>
    /// A null or empty text gives just the character.
    /// </summary>
    public static string AddChar(string text, char character)
    {
        if (IsNull(text))
        {
            return character.ToString();
        }
        return Concat(text, character);
    }
    /// <summary>
    /// A null or empty text returns line as is, even when line is null. With non-null text and a
    /// null line the spacer is still appended; ToWrappedAndWidth adds blank lines this way.
    /// </summary>
    public static string AddLine(string text, string line, string lineSpacer = "\n")
    {
        if (IsNull(text))
        {
            return line;
        }
        return Concat(text, lineSpacer, line);
    }
    public static string AddLine(string text, string line, int newLinesTotal, string lineSpacer = "\n")
    {
        if (IsNull(text))
        {
            return line;
        }
        string finalSpacer = lineSpacer;
        // Writes newLinesTotal to the Unity console on every call that gets this far; print comes
        // from MonoBehaviour.
        print(newLinesTotal);
        // The spacer is used newLinesTotal times in all: 3 with "\n" gives "\n\n\n". A count of 0,
        // 1 or less still gives a single spacer.
        if (newLinesTotal > 1)
        {
            for (int i = 1; i < newLinesTotal; i++)
            {
                finalSpacer = Concat(finalSpacer, lineSpacer);
            }
        }
        return Concat(text, finalSpacer, line);
    }
    #endregion

    #region Quote(), Bracket()
    /// <summary>/// <para>
    /// Quotes the provided text with quote marks.
    /// </para></summary>
    /// <returns>The quote.</returns>
    /// <param name="text">Text.</param>
    public static string Quote(string text, string quoteMarks = ("\""))
    {
        return Concat(quoteMarks, text, quoteMarks);
    }
    /// <summary>/// <para>
    /// Brackets the provided text.
    /// </para></summary>
    /// <returns>The bracket.</returns>
    /// <param name="text">Text.</param>
    public static string Bracket(string text)
    {
        return Concat("(", text, ")");
    }
    #endregion
    #region Plural(), Owner(), An()
    /// <summary> /// <para>
    /// Adds an 's' to the end of the provided string. If the string ends in 'y', it clips the 'y' and replaces it with 'ies'.
    /// </para></summary>
    /// <returns>The plural.</returns>
    /// <param name="text">Text.</param>
    public static string Plural(string text)
    {
        // Case-sensitive: "city" becomes "cities", but a final "Y" is kept and only "s" is added.
        if (EndsWith(text, "y"))
        {
            text = Concat(ClipEnd(text), "ie");
        }
        return Concat(text, "s");
    }
    /// <summary> /// <para>
    /// Returns a singular or plural version of a string based upon the supplied ammount.
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string Plural(string text, int number)
    {
        // Only magnitudes above 1 take the plural, so 0, 1, -1 and 0.5 stay singular, while 2 and
        // 1.5 become plural.
        return (Mathf.Abs(number) > 1 ? Plural(text) : text);
    }
    /// <summary> /// <para>
    /// Returns a singular or plural version of a string based upon the supplied ammount.
    /// </para></summary>
    /// <param name="text">Text.</param>
    /// <param name="number">Number.</param>
    public static string Plural(string text, float number)
    {
        return (Mathf.Abs(number) > 1 ? Plural(text) : text);
    }
    /// <summary>/// <para>
    /// Adds "'s" to the provided text. If the text ends in 'S', only adds the "'"
    /// </para></summary>
    /// <returns>The owner.</returns>
    /// <param name="text">Text.</param>
    public static string Owner(string text)
    {
        // Only a lowercase "s" gets the bare apostrophe: "boss" gives "boss'", "cat" gives
        // "cat's".
        if (EndsWith(text, "s"))
        {
            return Concat(text, "'");
        }

        return Concat(text, "'s");
    }
    /// <summary>
    /// Adds "a" or "an" (when applicable) to a string.
    /// </summary>
    /// <returns>The a n.</returns>
    /// <param name="text">Text.</param>
    public static string An(string text)
    {
        // FirstChars returns null for null or empty text, hence the ?. operator. A null first
        // letter falls through to "a", so null text gives "a ".
        string first = FirstChars(text)?.ToLowerInvariant();
        // Decides by the first letter, lower-cased, not by sound, so "Egg" gives "an Egg".
        switch (first)
        {
            case "a":
            case "e":
            case "i":
            case "o":
            case "u":
                return ConcatSpaced("an", text);
            default:
                return ConcatSpaced("a", text);
        }
    }
    #endregion
    #region ToFractionString(), Pad()
    /// <summary> /// <para>
    /// Converts an integer to a divider-based fraction to preserve part of the original value.
    /// </para></summary>
    /// <returns>The divider fraction.</returns>
    /// <param name="value">Value.</param>
    /// <param name="divider">Divider.</param>
    public static string ToFractionString(int value, int divider)
    {
        // divider must not be zero; the % below would throw DivideByZeroException.
        if (value == 0)
        {
            return 0.ToString();
        }
        string returnString = null;
        // 7 over 3 gives remainder 1 and whole part 2, so "2 1/3". 6 over 3 gives "2", and 2 over
        // 3 gives "2/3" alone.
        int remainder = value % divider;
        int nonFractionalPart = (value - remainder) / divider;

        // Each part is added only when positive, so a negative value yields null. For example, -7
        // over 3 gives remainder -1 and whole part -2.
        if (nonFractionalPart > 0)
        {
            returnString = nonFractionalPart.ToString();
        }
        if (remainder > 0)
        {
            string finalFraction = Concat(remainder.ToString(), "/", divider.ToString());
            // ConcatNewSpaced leaves out the space when there is no whole part.
            returnString = ConcatNewSpaced(returnString, finalFraction);
        }
        return returnString;
    }

    /// <summary>/// <para>
    /// Pads the specified string with a given number of spaces before it.
    /// </para></summary>
    /// <returns>The pad.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Number of spaces.</param>
    public static string Pad(string text, int spaces)
    {
        // Here the number counts spaces; the three-argument Pad treats it as a target length
        // instead.
        return Whitespace(text, spaces);
    }
    /// <summary>/// <para>
    /// Pads the specified string with a given number of spaces after it.
    /// </para></summary>
    /// <returns>The pad after.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Number of spaces.</param>
    public static string PadAfter(string text, int spaces)
    {
        return Whitespace(text, spaces, false);
    }
    /// <summary>/// <para>
    /// Pads the specified string with a given number of spaces before it.
    /// </para></summary>
    /// <returns>The pad before.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Number of spaces.</param>
    public static string PadBefore(string text, int spaces)
    {
        return Whitespace(text, spaces);
    }

    /// <summary>/// <para>
    /// Pads the specified string up to a set length with spaces after or before the string.
    /// </para></summary>
    /// <returns>The padded string.</returns>
    /// <param name="text">Text.</param>
    /// <param name="minLength">Minimum length.</param>
    /// <param name="padAfter">If set to <c>true</c> spaces pad afterwards.</param>
    public static string Pad(string text, int minLength, bool padAfter)
    {
        // text must not be null, since Length is read before any check. A text already at or past
        // minLength is returned unchanged and never cut.
        if (text.Length >= minLength)
        {
            return text;
        }
        // "ab" padded to 5 gets 3 spaces.
        int difference = minLength - text.Length;
        if (padAfter)
        {
            return WhitespaceAfter(text, difference);
        }
        return WhitespaceBefore(text, difference);
    }
    #endregion
    #region Whitespaces
    /// <summary>/// <para>
    /// Pads the string before it with a given number of spaces.
    /// </para></summary>
    /// <returns>The whitespace.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Spaces.</param>
    public static string Whitespace(string text, int spaces)
    {
        return Whitespace(text, spaces, true);
    }
    /// <summary>
    /// Whitespaces the string with spaces after it.
    /// </summary>
    /// <returns>The after.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Spaces.</param>
    public static string WhitespaceAfter(string text, int spaces)
    {
        return Whitespace(text, spaces, false);
    }
    /// <summary>
    /// Whitespaces the string with spaces before it.
    /// </summary>
    /// <returns>The before.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Spaces.</param>
    public static string WhitespaceBefore(string text, int spaces)
    {
        return Whitespace(text, spaces);
    }
    /// <summary>
    /// Whitespaces the string.
    /// </summary>
    /// <returns>The whitespace string.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spaces">Spaces.</param>
    /// <param name="spaceBefore">If set to <c>true</c> spaces are added before the string, <c>false</c> adds them after.</param>
    public static string Whitespace(string text, int spaces, bool spaceBefore)
    {
        string spaceString = string.Empty;
        // A zero or negative count adds nothing.
        for (int i = 0; i < spaces; i++)
        {
            spaceString = Concat(spaceString, " ");
        }
        if (spaceBefore)
        {
            return Concat(spaceString, text);
        }
        return Concat(text, spaceString);
    }
    /// <summary> /// <para>
    /// Whitespaces the specified text with spaces before and after the text.
    /// </para></summary>
    /// <returns>The spaced string.</returns>
    /// <param name="text">Text.</param>
    /// <param name="spacesBefore">Spaces before.</param>
    /// <param name="spacesAfter">Spaces after.</param>
    public static string WhitespaceAround(string text, int spacesBefore, int spacesAfter)
    {
        string paddedText = WhitespaceBefore(text, spacesBefore);
        paddedText = WhitespaceAfter(paddedText, spacesAfter);
        return paddedText;
    }
    /// <summary> /// <para>
    /// Preserves character indexes from a previous string by creating a new string with whitespace in it.
    /// </para></summary>
    /// <returns>The indexed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">First index.</param>
    public static string WhitespaceIndexed(string text, int index)
    {
        return WhitespaceToIndex(text, index);
    }
    /// <summary>/// <para>
    /// Preserves character indexes from a previous string by creating a new string with whitespace in it.
    /// </para></summary>
    /// <returns>The indexed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="secondIndex">Index.</param>
    /// <param name="originalLength">Original length.</param>
    public static string WhitespaceIndexed(string text, int secondIndex, int originalLength)
    {
        return WhitespaceFromIndex(text, secondIndex, originalLength);
    }
    /// <summary>/// <para>
    /// Preserves character indexes from a previous string by creating a new string with whitespace in it.
    /// </para></summary>
    /// <returns>The indexed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="firstIndex">First index.</param>
    /// <param name="secondIndex">Second index.</param>
    /// <param name="originalLength">Original length.</param>
    public static string WhitespaceIndexed(string text, int firstIndex, int secondIndex, int originalLength)
    {
        return WhitespaceToIndexes(text, firstIndex, secondIndex, originalLength);
    }
    /// <summary>/// <para>
    /// Preserves character indexes from a previous string by creating a new string with whitespace in it.
    /// </para></summary>
    /// <returns>The indexed.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">First index.</param>
    public static string WhitespaceToIndex(string text, int index)
    {
        return WhitespaceBefore(text, index);
    }
    /// <summary>
    /// Whitespaces the text after it, from an index up to the original length.
    /// </summary>
    /// <returns>The to index.</returns>
    /// <param name="text">Text.</param>
    /// <param name="secondIndex">Index.</param>
    /// <param name="originalLength">Original length.</param>
    public static string WhitespaceFromIndex(string text, int secondIndex, int originalLength)
    {
        // ("ab", 2, 5) gives "ab" followed by 3 spaces.
        return WhitespaceAfter(text, originalLength - secondIndex);
    }
    /// <summary>
    /// Whitespaces a string so the letters are between two indexes.
    /// </summary>
    /// <returns>The indexes.</returns>
    /// <param name="text">Text.</param>
    /// <param name="firstIndex">First index.</param>
    /// <param name="secondIndex">Second index.</param>
    /// <param name="originalLength">Original length.</param>
    public static string WhitespaceToIndexes(string text, int firstIndex, int secondIndex, int originalLength)
    {
        // firstIndex spaces go before the text and originalLength - secondIndex after it, so
        // ("ret", 2, 5, 7) gives "  ret  ".
        return WhitespaceAround(text, firstIndex, (originalLength - secondIndex));
    }
    #endregion
    #region Char Clip/Reveal
    #region Clipping
    /// <summary>/// <para>
    /// Removes a charactrer from the beginning of a string.
    /// </para></summary>
    /// <returns>The start.</returns>
    /// <param name="text">Text.</param>
    /// <param name="charToClip">Char to clip.</param>
    public static string ClipStart(string text, int charToClip = 1)
    {
        // text must not be null, since Length is read before Substring's null check.
        // ClipStart("Heretic", 2) gives "retic"; a one-character text gives an empty string, and
        // an empty text gives null.
        return (Substring(text, charToClip, (text.Length - charToClip)));
    }
    /// <summary>/// <para>
    /// Removes a character from the end of a string.
    /// </para></summary>
    /// <returns>The end.</returns>
    /// <param name="text">Text.</param>
    /// <param name="charToClip">Char to clip.</param>
    public static string ClipEnd(string text, int charToClip = 1)
    {
        // ClipEnd("city") gives "cit", which Plural then extends with "ies".
        return (Substring(text, 0, (text.Length - charToClip)));
    }
    /// <summary>/// <para>
    /// Removes the first and final characters from a string.
    /// </para></summary>
    /// <returns>The both.</returns>
    /// <param name="text">Text.</param>
    /// <param name="clipStart">Clip start.</param>
    /// <param name="clipEnd">Clip end.</param>
    public static string ClipBoth(string text, int clipStart, int clipEnd)
    {
        // ClipBoth("Heretic", 1, 1) gives "ereti".
        return (Substring(text, clipStart, (text.Length - (clipStart + clipEnd))));
    }
    #endregion
    #region First/Last
    /// <summary> /// <para>
    /// Returns the first character of the provided string.
    /// </para></summary>
    /// <returns>The character.</returns>
    /// <param name="text">Text.</param>
    public static string FirstChar(string text)
    {
        return (Substring(text, 0, 1));
    }
    /// <summary>/// <para>
    /// Returns the first characters of the provided string. Default is 1.
    /// </para></summary>
    /// <returns>The chars.</returns>
    /// <param name="text">Text.</param>
    /// <param name="charToReturn">Char to return.</param>
    public static string FirstChars(string text, int charToReturn = 1)
    {
        return (Substring(text, 0, charToReturn));
    }
    /// <summary>/// <para>
    /// Returns the last character of a string.
    /// </para></summary>
    /// <returns>The char.</returns>
    /// <param name="text">Text.</param>
    public static string LastChar(string text)
    {
        // Empty text returns null, because Substring maps it to null; null text throws on Length.
        return (Substring(text, text.Length - 1, 1));
    }
    /// <summary>/// <para>
    /// Returns the last characters of a string. Default is 1.
    /// </para></summary>
    /// <returns>The chars.</returns>
    /// <param name="text">Text.</param>
    /// <param name="charToReturn">Char to return.</param>
    public static string LastChars(string text, int charToReturn = 1)
    {
        // Asking for more characters than exist clamps the start to 0 and returns the whole
        // string: LastChars("ab", 5) is "ab".
        return (Substring(text, text.Length - charToReturn, charToReturn));
    }
    /// <summary>/// <para>
    /// Returns a character from a specific part of a string ("H" in "Heretical" in the case of charaterIndex 0)
    /// </para></summary>
    /// <returns>The char.</returns>
    /// <param name="text">Text.</param>
    public static string OneChar(string text, int charIndex)
    {
        // Indexes past either end are clamped, so OneChar("Heretic", 20) gives "c" and -1 gives
        // "H".
        return (Substring(text, charIndex, 1));
    }
    #endregion
    #region To/Before/From/After/Spanning/Between
    /// <summary> /// <para>
    /// Returns the characters in a string up to and including a specific index. ("Heret" in "Heretic" in the case of index 4)
    /// </para></summary>
    /// <returns>The to.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string CharsTo(string text, int index)
    {
        return (Substring(text, 0, index + 1));
    }
    /// <summary>/// <para>
    /// Returns the characters in a string up to a specific index. ("Heret" in "Heretic" in the case of index 5)
    /// </para></summary>
    /// <returns>The before.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string CharsBefore(string text, int index)
    {
        return (Substring(text, 0, index));
    }
    /// <summary> /// <para>
    /// Returns the characters in a string including and after a specific index. ("ic" in "Heretic" in the case of index 5)
    /// </para></summary>
    /// <returns>The from.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string CharsFrom(string text, int index)
    {
        return (Substring(text, index, (text.Length - index)));
    }
    /// <summary> /// <para>
    /// Returns the characters in a string after a specific index. ("c" in "Heretic" in the case of index 5)
    /// </para></summary>
    /// <returns>The after.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string CharsAfter(string text, int index)
    {
        // On the last index the start is clamped back with a length of 0, so CharsAfter("Heretic",
        // 6) gives an empty string.
        return (Substring(text, index + 1, (text.Length - (index + 1))));
    }

    /// <summary>/// <para>
    /// Returns the characters in a string from one index to another. 
    /// ("eret" in "Heretic" in the case of startIndex 1, endIndex 4)
    /// </para></summary>
    /// <returns>The spanning.</returns>
    /// <param name="text">Text.</param>
    /// <param name="startIndex">Start index.</param>
    /// <param name="endIndex">End index.</param>
    public static string CharsSpanning(string text, int startIndex, int endIndex)
    {
        return (Substring(text, startIndex, (endIndex + 1) - startIndex));
    }
    /// <summary>/// <para>
    /// Returns the characters in a string between two indexes. 
    /// ("reti" in "Heretic" in the case of startIndex 1, endIndex 6)
    /// </para></summary>
    /// <returns>The between.</returns>
    /// <param name="text">Text.</param>
    /// <param name="startIndex">Start index.</param>
    /// <param name="endIndex">End index.</param>
    public static string CharsBetween(string text, int startIndex, int endIndex)
    {
        // Both end indexes are excluded; only start + 1 through end - 1 are returned.
        return (Substring(text, 1 + startIndex, (endIndex - 1) - startIndex));
    }
    #endregion
    #region Remove
    /// <summary>/// <para>
    /// Removes a char from a string at the given index.
    /// </para></summary>
    /// <returns>The remove.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string Remove(string text, int index)
    {
        // Only the character at index is skipped: Remove("Heretic", 0) gives "eretic".
        return (CharsBefore(text, index) + CharsAfter(text, index));
    }
    /// <summary>/// <para>
    /// Removes a string of characters from a string between two indexes.
    /// </para></summary>
    /// <returns>The remove.</returns>
    /// <param name="text">Text.</param>
    /// <param name="startIndex">Start index.</param>
    /// <param name="endIndex">End index.</param>
    public static string Remove(string text, int startIndex, int endIndex)
    {
        // Both indexes are removed, inclusively: Remove("Heretic", 1, 3) gives "Htic".
        return (CharsBefore(text, startIndex) + CharsAfter(text, endIndex));
    }
    /// <summary>
    /// Removes a string from a string.
    /// </summary>
    /// <returns>The remove.</returns>
    /// <param name="text">Text.</param>
    /// <param name="removeString">Remove string.</param>
    public static string Remove(string text, string removeString)
    {
        // After each cut the search starts again from the beginning, so matches formed by a cut
        // are removed too: removing "ab" from "aabb" leaves "ab", then "".
        while (true)
        {
            int index = text.IndexOf(removeString);
            if (index == -1)
            {
                return text;
            }
            // The end index is inclusive, hence the - 1.
            text = Remove(text, index, index + removeString.Length - 1);
        }
    }
    #endregion
    #region Halves
    /// <summary>/// <para>
    /// Returns the first half of the chars in a string, rounding the length down.
    /// </para></summary>
    /// <returns>The half.</returns>
    /// <param name="text">Text.</param>
    public static string FirstHalf(string text)
    {
        // Takes the first Length / 2 characters. For odd lengths the extra character goes to
        // SecondHalf, so "Heretic" splits into "Her" and "etic".
        return CharsTo(text, (text.Length / 2) - 1);
    }
    /// <summary>
    /// Returns the second half of the chars in a string, rounding the length down.
    /// </summary>
    /// <returns>The half.</returns>
    /// <param name="text">Text.</param>
    public static string SecondHalf(string text)
    {
        return CharsAfter(text, (text.Length / 2) - 1);
    }
    /// <summary>/// <para>
    /// Returns the first and second halves of a string in the form of a string key value pair.
    /// </para></summary>
    /// <returns>The halves.</returns>
    /// <param name="text">Text.</param>
    public static stringPair Halves(string text)
    {
        // For a tag pair such as "[]" this yields "[" and "]", which ExtractTagged uses as the
        // opening and closing tags.
        return new stringPair(FirstHalf(text), SecondHalf(text));
    }
    #endregion

    #region StartsWith()/EndsWith()
    /// <summary>
    /// Determines whether the strings starts with the specified text.
    /// </summary>
    /// <returns><c>true</c> if starts with the specified text else, <c>false</c>.</returns>
    /// <param name="text">Text.</param>
    /// <param name="checkText">Check text.</param>
    public static bool StartsWith(string text, string checkText)
    {
        // Both arguments must be non-null. The comparison is ordinal and case-sensitive.
        if (checkText.Length > text.Length)
        {
            return false;
        }
        return AreEqual(checkText, FirstChars(text, checkText.Length));
    }
    /// <summary>
    /// Determines whether the strings ends with the specified text.
    /// </summary>
    /// <returns><c>true</c> if ends with the specified text; else, <c>false</c>.</returns>
    /// <param name="text">Text.</param>
    /// <param name="checkText">Check text.</param>
    public static bool EndsWith(string text, string checkText)
    {
        // Both arguments must be non-null. The comparison is ordinal and case-sensitive, so Plural
        // and Owner treat "Y" and "S" as different from "y" and "s".
        if (checkText.Length > text.Length)
        {
            return false;
        }
        return AreEqual(checkText, LastChars(text, checkText.Length));
    }
    #endregion
    /// <summary> /// <para>
    /// Returns the character in a string at the specified index and surrounds the string with whitespace to preserve indexes.
    /// </para></summary>
    /// <returns>The char.</returns>
    /// <param name="text">Text.</param>
    /// <param name="index">Index.</param>
    public static string RevealChar(string text, int index)
    {
        return Reveal(text, index, index);
    }
    /// <summary> /// <para>
    /// Returns the characters in a string up to and including a specific index, and surrounds the string with whitespace to preserve indexes.
    /// </para></summary>
    /// <returns>The to.</returns>
    /// <param name="text">Text.</param>
    /// <param name="endIndex">End index.</param>
    public static string RevealTo(string text, int endIndex)
    {
        return Reveal(text, 0, endIndex);
    }
    /// <summary> /// <para>
    /// Returns the characters in a string from one index to another, and surrounds the string with whitespace to preserve indexes.
    /// </para></summary>
    /// <returns>The reveal.</returns>
    /// <param name="text">Text.</param>
    /// <param name="startIndex">Start index.</param>
    /// <param name="endIndex">End index.</param>
    public static string Reveal(string text, int startIndex, int endIndex)
    {
        // The revealed span keeps its original indexes: Reveal("Heretic", 2, 4) gives "  ret  ",
        // seven characters like the input.
        return (WhitespaceAround(CharsSpanning(text, startIndex, endIndex), startIndex, (text.Length - (endIndex + 1))));
    }
    #endregion
    #region Repeating Strings/Characters
    /// <summary>/// <para>
    /// Repeats a character a given string for a number of times to form a new string.
    /// </para></summary>
    /// <returns>The char.</returns>
    /// <param name="charToRepeat">Char to repeat.</param>
    /// <param name="length">Length.</param>
    public static string RepeatChar(char charToRepeat, int length)
    {
        return RepeatChar(charToRepeat.ToString(), length);
    }
    /// <summary>
    /// Repeats a string for a number of times to form a new string.
    /// </summary>
    /// <returns>The char.</returns>
    /// <param name="charToRepeat">Char to repeat.</param>
    /// <param name="length">Length.</param>
    public static string RepeatChar(string charToRepeat, int length)
    {
        // A zero or negative count yields null, not an empty string.
        if (length <= 0)
        {
            return null;
        }
        if (length == 1)
        {
            return charToRepeat;
        }

        string finalString = charToRepeat;

        // The first copy is already in place, so ("ab", 3) appends twice more to give "ababab".
        for (int i = 1; i < length; i++)
        {
            finalString = Concat(finalString, charToRepeat);
        }

        return finalString;
    }
    #endregion
    #region World Wrapping, Camel-casing
    /// <summary>/// <para>
    /// Returns a string and inserts line breaks at spaces after a specific length of characters.
    /// </para></summary>
    /// <returns>The world wrapping.</returns>
    /// <param name="text">Text.</param>
    /// <param name="lineLength">Line length.</param>
    public static string ToWrapped(string text, int lineLength = 90, string newLineTag = "~")
    {
        // Keeps only the wrapped text and drops the width that ToWrappedAndWidth computes.
        return ToWrappedAndWidth(text, lineLength, newLineTag).valueString;
    }
    /// <summary>/// <para>
    /// Returns a string and inserts line breaks at spaces after a specific length of characters, and the maximum number of characters ON a line.
    /// </para></summary>
    /// <returns>The world wrapping.</returns>
    /// <param name="text">Text.</param>
    /// <param name="lineLength">Line length.</param>
    public static intString ToWrappedAndWidth(string text, int lineLength = 90, string newLineTag = "~")
    {
        // Short text with no tag is returned as is, and its own length is reported as the width;
        // null or empty text reports width 0. Text of exactly lineLength characters still goes
        // through the loop below.
        if (IsNull(text) || (text.Length < lineLength && text.IndexOf(newLineTag) == (-1)))
        {
            return new intString(text, IsNull(text) ? 0 : text.Length);
        }

        string returnString = null;
        string separateLine = null;

        // Splits on single spaces only. Two spaces in a row give an empty word, which AddWord
        // drops, so runs of spaces collapse to one. Tabs and line breaks stay inside words.
        string[] words = text.Split(' ');
        runningInt longestCharLine = new runningInt(false);

        for (int i = 0; i < words.Length; i++)
        {
            string nextWord = words[i];

            int indexOfTag = nextWord.IndexOf(newLineTag);

            if (indexOfTag != (-1))
            {
                // Counts every character in the word that equals the tag, not only the run at
                // indexOfTag. Each char is compared as a one-character string, so a match is only
                // possible when newLineTag is a single character. The split below assumes the
                // counted tags sit together at indexOfTag.
                int tagLength = 0;
                for (int j = 0; j < nextWord.Length; j++)
                {
                    if (AreEqual(nextWord[j], newLineTag))
                    {
                        tagLength++;
                    }
                }

                string firstHalf = CharsBefore(nextWord, indexOfTag);
                // Skips the whole run of tags. With "end~~next", indexOfTag 3 and tagLength 2 give
                // CharsAfter(word, 4) = "next". A tag at the end of the word leaves an empty
                // string, which AddWord later replaces with the next word.
                string secondHalf = CharsAfter(nextWord, (indexOfTag + (newLineTag.Length * tagLength) - 1));

                // Tries to append the text before the tag to the current line. The line is flushed
                // either way, because a tag always ends it.
                bool wordAdded = WordAdded(ref separateLine, firstHalf, lineLength);

                // separateLine is non-null here: WordAdded either fills it from null, or returns
                // false only when it already held text.
                longestCharLine.CheckAgainst(separateLine.Length);
                returnString = AddLine(returnString, separateLine);

                // The text before the tag did not fit, so it goes out as a line of its own after
                // the current line.
                if (!wordAdded)
                {
                    longestCharLine.CheckAgainst(firstHalf.Length);
                    returnString = AddLine(returnString, firstHalf);
                }

                // Each pass adds tagLength - 1 separators here and the next AddLine adds one more,
                // so a run of n tags gives n - 1 empty lines. "end~~next" yields "end", one blank
                // line, then a line starting with "next".
                if (tagLength > 1) // yes it's 1, don't question it, it's the way it works
                {
                    // Writes the whole input to the Unity console each time a word holds more than
                    // one tag.
                    print(text);
                    returnString = AddLine(returnString, null, tagLength - 1);
                }

                separateLine = secondHalf;
            }
            else if (separateLine != null && separateLine.Length + nextWord.Length > lineLength)
            {
                // The check leaves out the joining space, so a line may reach lineLength + 1
                // characters. A single word longer than lineLength is never split; it stands on
                // its own line and its full length reaches longestCharLine.
                longestCharLine.CheckAgainst(separateLine.Length);
                returnString = AddLine(returnString, separateLine);
                separateLine = nextWord;
            }
            else
            {
                // First word of a line, or a word that fits. AddWord starts the line when
                // separateLine is null or empty.
                separateLine = AddWord(separateLine, nextWord);
            }
        }
        // Flushes the last line. After a trailing tag that line is empty, and AddLine then ends
        // the result with a line break.
        if (separateLine != null)
        {
            longestCharLine.CheckAgainst(separateLine.Length);
            returnString = AddLine(returnString, separateLine);
        }
        // The width is what longestCharLine gathered through CheckAgainst, which is called once
        // for every line written out.
        return new intString(returnString, longestCharLine.result);
    }
    private static bool WordAdded(ref string existingLine, string newWord, int maxLineLength)
    {
        // Returns false and leaves existingLine untouched when appending would pass maxLineLength;
        // the joining space is not counted. A null existingLine always accepts the word.
        if (existingLine != null && existingLine.Length + newWord.Length > maxLineLength)
        {
            return false;
        }
        else
        {
            existingLine = AddWord(existingLine, newWord);
            return true;
        }
    }
    /// <summary>
    /// Returns the provided string as a camel-cased string.
    /// </summary>
    /// <returns>The camel case.</returns>
    /// <param name="inputString">Input string.</param>
    public static string CamelCase(string inputString)
    {
        return CamelCase(inputString, ' ');
    }
    public static string CamelCase(string inputString, char space)
    {
        // lowerFirst defaults to true here, so "Hello World" becomes "helloWorld".
        return CamelCase(inputString, space, true);
    }
    public static string CamelCase(string inputString, bool lowerFirst)
    {
        return CamelCase(inputString, ' ', lowerFirst);
    }
    /// <summary>/// <para>
    /// Returns the provided string as a camel-cased string. Converts instances of a specified character(i.e., ' ') between words into camel case instances.
    /// </para></summary>
    /// <returns>Inputted string as camel-cased string.</returns>
    /// <param name="inputString">String to convert to camel-cace.</param>
    /// <param name="space">Characters to convert to camel-cases towards, discarding.</param>
    /// <param name="lowerFirst">If set to <c>true</c> lower the first letter of the returned string.</param>
    public static string CamelCase(string inputString, char space, bool lowerFirst)
    {
        if (IsNull(inputString))
        {
            return null;
        }
        string[] stringWords = inputString.Split(space);

        // A single word with lowerFirst false only raises its first character and keeps the rest,
        // so "hELLO" gives "HELLO". With lowerFirst true, a single word goes through the loop and
        // is lower-cased whole.
        if (stringWords.Length <= 1 && !lowerFirst)
        {
            return Concat(char.ToUpper(inputString[0]), ClipStart(inputString));
        }

        string final = null;
        bool first = true;

        for (int i = 0; i < stringWords.Length; i++)
        {
            // Each word is lower-cased before its first letter is raised, so "NASA rocket" becomes
            // "nasaRocket".
            string nextWord = stringWords[i].ToLower();
            // Runs of the separator give empty words, which are skipped.
            if (IsNull(nextWord) || nextWord == string.Empty)
            {
                continue;
            }
            // Apostrophes are removed, so "don't stop" becomes "dontStop".
            nextWord = Remove(nextWord, "'");

            // first turns false only after a kept word, so leading separators do not shift which
            // word stays lowered.
            if (!lowerFirst || !first)
            {
                nextWord = Concat(char.ToUpper(nextWord[0]), ClipStart(nextWord));
            }
            first = false;
            // Joined with no separator; a null final takes the first word as is.
            final = AddWord(final, nextWord, false);
        }
        return final;
    }

    /// <summary>
    /// Converts a camel-cased string into a spaced string.
    /// </summary>
    /// <returns>The from camel case.</returns>
    /// <param name="inputString">Input string.</param>
    public static string FromCamelCase(string inputString)
    {
        return FromCamelCase(inputString, ' ');
    }
    /// <summary>/// <para>
    /// Converts a camel-cased string into a spaced string, with a choice of spacer between words.
    /// </para></summary>
    /// <returns>The from camel case.</returns>
    /// <param name="inputString">Camelled string.</param>
    /// <param name="space">Space.</param>
    public static string FromCamelCase(string inputString, char space)
    {
        // toLowercase defaults to true here.
        return FromCamelCase(inputString, space, true);
    }
    public static string FromCamelCase(string inputString, bool toLowercase)
    {
        return FromCamelCase(inputString, ' ', toLowercase);
    }
    /// <summary>/// <para>
    /// Converts a camel-cased string into a spaced string, with a choice of spacer between words.
    /// </para></summary>
    /// <returns>The from camel case.</returns>
    /// <param name="camelledString">Camelled string.</param>
    /// <param name="space">Space.</param>
    /// <param name="toLowercase">If set to <c>true</c> convert the rest of the string to lower case.</param>
    public static string FromCamelCase(string camelledString, char space, bool toLowercase)
    {
        if (IsNull(camelledString))
        {
            return null;
        }

        string final = null;
        string nextWord = null;

        for (int i = 0; i < camelledString.Length; i++)
        {
            char nextChar = camelledString[i];
            // Every uppercase character starts a new word, so runs of capitals split letter by
            // letter: "myHTTP" gives "my h t t p" when lower-casing. Digits and other characters
            // stay in the current word.
            bool upper = char.IsUpper(nextChar);
            if (toLowercase && upper)
            {
                nextChar = char.ToLower(nextChar);
            }
            if (upper)
            {
                // At index 0 an uppercase character finds nextWord null, and AddWord returns final
                // unchanged, so no leading separator appears.
                final = AddWord(final, nextWord, space);
                nextWord = null;
            }
            nextWord = AddChar(nextWord, nextChar);
        }
        // Flushes the last word, which has no uppercase character after it to trigger the flush.
        final = AddWord(final, nextWord, space);

        return final;
    }
    #endregion

    #region Tagging
    public static string ExtractTagged(string text, out string tagged)
    {
        return ExtractTagged(text, out tagged, tagsDefault);
    }
    public static string ExtractTagged(string text, out string tagged, string tags)
    {
        return ExtractTagged(text, out tagged, tags, false);
    }
    public static string ExtractTagged(string text, out string tagged, bool autoPad)
    {
        return ExtractTagged(text, out tagged, tagsDefault, autoPad);
    }
    /// <summary> /// <para>
    /// Extracts the text between 'tag' symbols.
    /// </para></summary>
    /// <returns>The tagged.</returns>
    /// <param name="text">Text.</param>
    /// <param name="tagged">Tagged.</param>
    /// <param name="tags">Tags.</param>
    /// <param name="autoPad">If set to <c>true</c> pads out the extracted text to match the offset caused by removing the tags and 
    /// extracted word from the original text.</param>
    public static string ExtractTagged(string text, out string tagged, string tags, bool autoPad)
    {
        // Extraction requires there to be an even number of tags in the string, as it uses the first and last separately.
        if (tags.Length % 2 == 0)
        {
            stringPair tagHalves = Halves(tags);
            // Pairs the first opening tag with the last closing tag, so repeated tags end up
            // inside the extracted text: "a [b] [c]" gives "b] [c".
            int firstTagIndex = text.IndexOf(tagHalves.first);
            int lastTagIndex = text.LastIndexOf(tagHalves.last);

            if (firstTagIndex != (-1) && lastTagIndex != (-1))
            {
                // Worked through "a [b] c": the opening tag is at 2 and the closing tag at 4.
                // before is "a ", tagged is "b" and after is " c", so the returned text is "a b
                // c". It keeps the tagged word and drops only the tags.
                string beforeString = CharsBefore(text, firstTagIndex);
                // The - 1 points at the last character of the opening tag, since CharsBetween
                // excludes both ends.
                string taggedString = CharsBetween(text, firstTagIndex + tagHalves.first.Length - 1, lastTagIndex);
                string afterString = CharsAfter(text, lastTagIndex + tagHalves.last.Length - 1);

                string finalString = Concat(beforeString, taggedString, afterString);

                if (autoPad)
                {
                    // text.Length - 2 takes off one character per tag, matching one-character
                    // halves such as "[]". For "a [b] c" the tagged word gets two leading spaces,
                    // which puts "b" at index 2, as in the returned text.
                    taggedString = WhitespaceIndexed(taggedString, firstTagIndex, lastTagIndex, (text.Length - 2));
                }

                tagged = taggedString;
                return finalString;
            }
        }
        else
        {
            // A tag string of odd length cannot be halved. The text comes back unchanged and
            // tagged is set to null, the same as when either tag is missing.
            Debug.Log(HelpProof.ErrorUneven(tags.Length, "extract-tag Length"));
        }
        // Also reached when a tag is not found; callers tell failure apart by tagged being null.
        tagged = null;
        return text;
    }
    #endregion

    #region ToNumber Functions
    /// <summary>
    /// Converts a character into a floating-point number and stores it in an out variable.
    /// </summary>
    /// <returns><c>true</c>, if float was converted, <c>false</c> if not.</returns>
    /// <param name="convertChar">Character.</param>
    /// <param name="returnValue">Return value.</param>
	public static bool ToFloat(char convertChar, out float returnValue)
	{
        return (ToFloat(convertChar.ToString(), out returnValue));
	}
    /// <summary>
    /// Converts a string into a floating-point number and stores it in an out variable.
    /// </summary>
    /// <returns><c>true</c>, if float was converted, <c>false</c> if not.</returns>
    /// <param name="convertString">Text.</param>
    /// <param name="returnValue">Return value.</param>
	public static bool ToFloat(string convertString, out float returnValue)
	{
		float floatCheck;

		// float.TryParse follows the current culture, so "1.5" may fail where the decimal
		// separator is a comma.
		if(float.TryParse (convertString, out floatCheck))
		{
			returnValue = floatCheck;
			return true;
		}
		// -1 is also a valid parse result, so callers must test the return value.
		returnValue = -1;
		return false;
	}
    /// <summary>
    /// Converts a character into an integer and stores it in an out variable.
    /// </summary>
    /// <returns><c>true</c>, if integer was converted, <c>false</c> if not.</returns>
    /// <param name="convertChar">Character.</param>
    /// <param name="returnValue">Return value.</param>
    public static bool ToInt(char convertChar, out int returnValue)
    {
        return ToInt(convertChar.ToString(), out returnValue);
    }
    /// <summary>
    /// Converts a string into a interegr and stores it in an out variable.
    /// </summary>
    /// <returns><c>true</c>, if integer was converted, <c>false</c> if not.</returns>
    /// <param name="convertString">Text.</param>
    /// <param name="returnValue">Return value.</param>
    public static bool ToInt(string convertString, out int returnValue)
    {
        int intCheck;
        long longCheck;
        short shortCheck;

        // Every value in Int16 range also fits Int32, so this step only returns earlier; it does
        // not change the result.
        if (Int16.TryParse(convertString, out shortCheck))
        {
            returnValue = shortCheck;
            return true;
        }
        if (Int32.TryParse(convertString, out intCheck))
        {
            returnValue = intCheck;
            return true;
        }
        // Reached only for text outside int range but inside long range. The cast then wraps, the
        // comparison fails, and false comes back with the wrapped value left in returnValue.
        if (Int64.TryParse(convertString, out longCheck))
        {
            returnValue = (int)longCheck;
            return longCheck == returnValue;
        }

        // -1 is also a valid parse result, so callers must test the return value.
        returnValue = -1;
        return false;
    }
    #endregion
    #region ToTime(), ToPrice()
    /// <summary>
    /// One rung of the ToTime ladder; inNext converts this unit into the next one.
    /// </summary>
    private struct timeUnit
    {
        public int level;
        public string name;
        public float inNext;
        private int decimalPlaces;
        private string decimalFormat;

        public timeUnit(int level, string name, float inNext, int decimalPlaces = 1)
        {
            this.level = level;
            this.name = name;
            this.inNext = inNext;
            this.decimalPlaces = decimalPlaces;
            // The format starts with one decimal place and gains a zero for each place above one.
            // 2 gives "0.00"; 0 and 1 both keep "0.0".
            decimalFormat = "0.0";
            if (decimalPlaces > 1)
            {
                for (int i = 1; i < decimalPlaces; i++)
                {
                    decimalFormat = Concat(decimalFormat, "0");
                }
            }
        }

        public string ToString(float amount)
        {
            // Singular up to a magnitude of 1, so "1.0 minute" and "0.5 minute", but "1.5
            // minutes". Plural turns "century" into "centuries".
            string final = Mathf.Abs(amount) <= 1 ? name : Plural(name);

            return ConcatSpaced(amount.ToString(decimalFormat), final);
        }
    }

    /// <summary>
    /// Keys must run from 0 to Count - 1 with no gaps, since ToTime looks them up by loop index.
    /// Each inNext is how many of that unit make one of the next row's unit.
    /// </summary>
    static Dictionary<int, timeUnit> timeUnits = new Dictionary<int, timeUnit>()
    {
        { 0, new timeUnit (1, "second", 60f, 2) },
        { 1, new timeUnit (1, "minute", 60f) },
        { 2, new timeUnit (1, "hour", 24f) },
        { 3, new timeUnit (1, "day", 7f) },
        { 4, new timeUnit (1, "week", 52f) },
        { 5, new timeUnit (1, "year", 10f) },
        { 6, new timeUnit (1, "decade", 10f) },
        { 7, new timeUnit (1, "century", 10f) },
        { 8, new timeUnit (1, "millenium", 10f) },
        { 9, new timeUnit (1, "eternity", 100000f) }
    };

    public static string ToTime(float seconds)
    {
        float timeCalc = seconds;

        for (int i = 0; i < timeUnits.Count; i++)
        {
            // The last row takes whatever size remains. 90 is not under 60, so it becomes 1.5
            // minutes and prints as "1.5 minutes"; 45 prints as "45.00 seconds". Negative input
            // stays in seconds.
            if (timeCalc < timeUnits[i].inNext || i == timeUnits.Count - 1)
            {
                return timeUnits[i].ToString(timeCalc);
            }
            timeCalc = timeCalc / timeUnits[i].inNext;
        }
        // Reachable only if timeUnits were empty.
        Debug.Log(HelpProof.ErrorImpossible());
        return null;
    }
    /// <summary>
    /// Converts a float to a price.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="price">Price.</param>
    public static string ToPrice(float price)
    {
        return ToPrice(price, false, false);
    }
    /// <summary>
    /// Converts a value into a price in term of dollars or cents, depending on the value and setting provided.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="price">Price.</param>
    /// <param name="cents">If set to <c>true</c> then returned values less than $1 are shown in cents.</param>
    public static string ToPrice(float price, bool cents)
    {
        return ToPrice(price, cents, false);
    }
    /// <summary>
    /// Converts a value into a price in term of dollars or cents, depending on the value and setting provided.
    /// </summary>
    /// <returns>The price.</returns>
    /// <param name="price">Price.</param>
    /// <param name="cents">If set to <c>true</c> then returned values less than $1 are shown in cents.</param>
    public static string ToPrice(float price, bool cents, bool spaced)
    {
        // Only an exact zero is free; 0.001 with cents on prints "0c".
        if (price == 0)
        {
            return "FREE";
        }
        if (cents && Mathf.Abs(price) < 1)
        {
            // Rounded to whole cents: 0.256 gives "26c" and 0.999 gives "100c". Negatives keep the
            // sign, as in "-50c".
            float centsVal = Mathf.Round(price * 100);

            if (spaced)
            {
                return ConcatSpaced(centsVal.ToString(), "c");
            }
            return Concat(centsVal.ToString(), "c");
        }
        if (spaced)
        {
            // Always two decimals: 3.5 gives "$3.50", or "$ 3.50" when spaced. Below 1 without
            // cents, 0.25 gives "$0.25".
            return ConcatSpaced("$", price.ToString("0.00"));
        }
        return Concat("$", price.ToString("0.00"));
    }
    #endregion
    #region RangeString()
    public static string RangeString(float rangeMax, bool bracketed = true)
    {
        // The one-argument form starts the range at 0.
        return RangeString(0, rangeMax, -1, bracketed);
    }
    public static string RangeString(float rangeMin, float rangeMax, bool bracketed = true)
    {
        return RangeString(rangeMin, rangeMax, -1, bracketed);
    }
    public static string RangeString(float rangeMin, float rangeMax, float length, bool bracketed = true)
    {
        string final = ConcatSpaced(rangeMin.ToString(), "to", rangeMax.ToString());

        // -1 is the "no length" marker, so a real length of -1 is never shown. (2, 5, 3) gives
        // "range: (2 to 5, length: 3)", and (2, 5) gives "range: (2 to 5)".
        if (length != (-1))
        {
            final = Concat(final, ", length: ", length.ToString());
        }
        if (bracketed)
        {
            final = Bracket(final);
        }

        return ConcatSpaced("range:", final);
    }
    #endregion
    #region TypeString()
    public static string TypeString<VarType>(VarType variable, bool bracket = true)
    {
        // Only the compile-time type argument is used and the value is ignored, so an object held
        // in a base-type variable reports the base type.
        return TypeString<VarType>(bracket);
    }
    public static string TypeString<VarType>(bool bracket = true)
    {
        // The label already ends in a space and ConcatSpaced adds another, so for int the
        // bracketed result is "(variable type:  System.Int32)".
        string final = ConcatSpaced("variable type: ", typeof(VarType).ToString());
        if (bracket)
        {
            return Bracket(final);
        }
        return final;
    }
    #endregion
    #region ToString()
    public static string ToString<VarType>(List<VarType> list, string divider = ", ")
    {
        // list must not be null.
        return ToString<VarType>(list.ToArray(), divider);
    }
    public static string ToString<VarType>(VarType[] array, string divider = ", ")
    {
        // One element is returned directly, and an empty array returns null. Elements must be
        // non-null, since each one is converted with ToString().
        if (array.Length == 1)
        {
            return array[0].ToString();
        }

        string final = null;

        for(int i = 0; i < array.Length; i++)
        {
            // While final is still empty no divider is written, so leading elements that render as
            // "" are dropped: { "", "b" } gives "b".
            if (IsNull(final))
            {
                final = array[i].ToString();
                continue;
            }
            final = final + divider + array[i].ToString();
        }

        return final;
    }
    #endregion
    #region ToEnum()
    public static bool ToEnum<EnumType>(string enumString, out EnumType returnEnum)
    {
        returnEnum = default(EnumType);

        try
        {
            // Matches names ignoring case, and Enum.Parse also accepts numeric strings. Any
            // exception, from a null or unmatched string or a type that is not an enum, leaves the
            // default value and returns false.
            returnEnum = (EnumType)Enum.Parse(typeof(EnumType), enumString, true);

            return true;
        }
        catch
        {
            return false;
        }
    }
    #endregion
    #region ToGender(), ToZodiac()
    static string[][] genderCodes;
    public static Gender ToGender(string text)
    {
        if (genderCodes == null)
        {
            // The row index i is what HelpMath.ToEnum converts, so the order of rows carries the
            // meaning. The table is built once, on the first call.
            genderCodes = new string[][] {
                new string[] { "UN", "U" }, // Unknown
				new string[] { "XX", "FE", "X", "F" }, // Female
				new string[] { "XY", "MA", "ML", "Y", "M" }, // Male
				new string[] { "BG", "BI", "IN", "IS", "I", "B" }, // Both
				new string[] { "BF", "BX", "IF", "IX" }, // Both:Female
				new string[] { "BM", "BY", "IM", "IY" }, // Both:Male
				new string[] { "AG", "G" }, // Agender
				new string[] { "AN", "AD", "AG", "A" }, // Androgene
				new string[] { "NU", "NL", "GN", "Z", "N" }, // Neutrois
				new string[] { "GQ", "NB", "OT", @"\", @"/", "*" },	// Genderqueer
				new string[] { "DF", "HF", "DX" }, // Demifemale
				new string[] { "DM", "HM", "DY" }, // Demimale
				new string[] { "FL", "FU", "~~", "~" }, // Fluid
				new string[] { "WY", "??", "YY", "Y?", "?" }, // Questioning
				new string[] { "WA", "?!", "!!", "Y!", "!" }, // All
				new string[] { "AL", "FI", "PR", "AA", "P", "1" }, // Agellow
				new string[] { "OM", "LS", "LA", "UL", "L", "O", "0" }, // Omnigen
				new string[] { "RE", "IF", "ET", "EV", "FE", "FV", "AK", "CY", "C", "E", "8" }, // Ice-Fire
				new string[] { "RO", "10", "11", "00", "[]", "R" }, // Roy-Cel
            };
        }

        Gender returnGender;

        // Texts of up to two characters are matched only against the codes; longer texts go to the
        // enum-name parse. text must not be null. Empty text matches no code and gives Unknown.
        if (text.Length <= 2)
        {
            string upperText = text.ToUpperInvariant();

            for (int i = 0; i < genderCodes.Length; i++)
            {
                // Rows are scanned in order and the first match wins. Codes listed twice resolve
                // to the earlier row: "AG" to the Agender row, "FE" to the Female row, "IF" to the
                // Both:Female row.
                for (int j = 0; j < genderCodes[i].Length; j++)
                {
                    if (AreEqual(upperText, genderCodes[i][j]))
                    {
                        // When HelpMath.ToEnum fails for this row, the scan continues with later
                        // rows.
                        if (HelpMath.ToEnum(i, out returnGender))
                        {
                            return returnGender;
                        }
                    }
                }
            }
        }
        else
        {
            if (ToEnum(text, out returnGender))
            {
                return returnGender;
            }
        }

        return Gender.Unknown;
    }
    static string[][] zodiacCodes;
    public static Zodiac ToZodiac(string text)
    {
        if (zodiacCodes == null)
        {
            zodiacCodes = new string[][] {
                new string[] { "UN", "??" }, // Unknown
				new string[] { "CP", "CR" }, // Capricorn
				new string[] { "AQ", "AU", "AS" }, // Aquarius
				new string[] { "PI", "PA", "PS", "PC" }, // Pisces
				new string[] { "AR", "AE", "AI" }, // Aries
				new string[] { "TA", "TU", "TR", "TS" }, // Taurus
				new string[] { "GE", "GM", "GN", "GI" }, // Gemini
				new string[] { "CA", "CN", "CR" }, // Cancer
				new string[] { "LE", "LO" }, // Leo
				new string[] { "VI", "VR", "VG", "VO" }, // Virgo
				new string[] { "LI", "LB", "LR", "LA" }, // Libra
				new string[] { "SC", "SO", "SP" }, // Scorpio
				new string[] { "OP", "OF", "OC" }, // Ophiuchus
				new string[] { "SA", "SG", "ST", "SR" }, // Sagittarius
            };
        }

        Zodiac returnZodiac;

        // Only texts of exactly two characters are looked up as codes. One-character texts go to
        // ToEnum, which also accepts numeric strings.
        if (text.Length == 2)
        {
            string upperText = text.ToUpperInvariant();

            for (int i = 0; i < zodiacCodes.Length; i++)
            {
                // "CR" is listed under both Capricorn and Cancer; the earlier Capricorn row wins.
                for (int j = 0; j < zodiacCodes[i].Length; j++)
                {
                    if (AreEqual(upperText, zodiacCodes[i][j]))
                    {
                        if (HelpMath.ToEnum(i, out returnZodiac))
                        {
                            return returnZodiac;
                        }
                    }
                }
            }
        }
        else
        {
            if (ToEnum(text, out returnZodiac))
            {
                return returnZodiac;
            }
        }

        return Zodiac.Unknown;
    }
    #endregion
    #region ToPercent()
    public static string ToPercent(float value, float maximum)
    {
        return ToPercent(value, 0, maximum, false, false);
    }
    public static string ToPercent(float value, float maximum, bool reverse)
    {
        return ToPercent(value, 0, maximum, reverse, false);
    }
    public static string ToPercent(float value, float maximum, bool reverse, bool roundUp)
    {
        return ToPercent(value, 0, maximum, reverse, roundUp);
    }
    public static string ToPercent(float value, float minimum, float maximum)
    {
        return ToPercent(value, minimum, maximum, false, false);
    }
    public static string ToPercent(float value, float minimum, float maximum, bool reverse)
    {
        return ToPercent(value, minimum, maximum, reverse, false);
    }
    public static string ToPercent(float value, float minimum, float maximum, bool reverse, bool roundUp)
    {
        float percent = HelpMath.ToPercent(value, minimum, maximum, reverse);
        // The HelpMath result is scaled by 100 and printed with no decimals, so 0.25 becomes
        // "25%".
        percent = percent * 100;
        percent = HelpMath.Rounded(percent, roundUp);
        return HelpString.Concat(percent.ToString("0"), "%");
    }

    public static string ToPercentInt(int value, int maximum)
    {
        return ToPercentInt(value, 0, maximum, false, false);
    }
    public static string ToPercentInt(int value, int maximum, bool reverse)
    {
        return ToPercentInt(value, 0, maximum, reverse, false);
    }
    public static string ToPercentInt(int value, int maximum, bool reverse, bool roundUp)
    {
        return ToPercentInt(value, 0, maximum, reverse, roundUp);
    }
    public static string ToPercentInt(int value, int minimum, int maximum)
    {
        return ToPercentInt(value, minimum, maximum, false, false);
    }
    public static string ToPercentInt(int value, int minimum, int maximum, bool reverse)
    {
        return ToPercentInt(value, minimum, maximum, reverse, false);
    }
    public static string ToPercentInt(int value, int minimum, int maximum, bool reverse, bool roundUp)
    {
        float percent = HelpMath.ToPercentInt(value, minimum, maximum, reverse);
        // Same scaling as the float version: 0.25 becomes "25%".
        percent = percent * 100;
        percent = HelpMath.Rounded(percent, roundUp);
        return HelpString.Concat(percent.ToString("0"), "%");
    }
    #endregion
}
