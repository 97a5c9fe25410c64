/*
 * Holds a number that can be read as either an int or a float, remembering which one it was built
 * from so that ToString formats it accordingly; both readings are filled in at construction and
 * never change after.
 */
using UnityEngine;

public struct number
{
    const string intFormatDefault = "0";
    const string floatFormatDefault = "0.0";

    floatedInt inted;
    intedFloat floated;

    int intNum;
    float floatNum;

    NumType numType;
    enum NumType
    {
        Int,
        Float
    };

    public number(int value)
    {
        // Zeroes every field first, so the remaining fields and the type property start from
        // defaults before the assignments below.
        this = new number();
        this.intNum = value;
        this.floatNum = value;
        this.numType = NumType.Int;
        this.type = typeof(int);
    }
    public number(float value)
    {
        this = new number();
        // The cast truncates toward zero, so 2.7f gives valInt 2 and -2.7f gives -2, while
        // valFloat keeps the full value.
        this.intNum = (int)value;
        this.floatNum = value;
        this.numType = NumType.Float;
        this.type = typeof(float);
    }

    public bool isInt { get { return numType == NumType.Int; } }
    public bool isFloat { get { return numType == NumType.Float; } }

    public int valInt { get { return intNum; } }
    public float valFloat { get { return floatNum; } }
    /// <summary>
    /// Always the float reading, so a number built from the int 5 returns 5f here.
    /// </summary>
    public float value { get { return valFloat; } }
    public System.Type type { get; private set; }

    public override string ToString()
    {
        switch (numType)
        {
            case NumType.Int: return ToString(intFormatDefault);
            case NumType.Float: return ToString(floatFormatDefault);
            default:
                Debug.LogError(HelpProof.ErrorUnexpected(numType, "Number Type"));
                return ToString(floatFormatDefault);
        }
    }
    /// <summary>
    /// Formats only the stored reading that matches the constructor used, so an int is never
    /// printed with decimals by accident.
    /// </summary>
    public string ToString(string format)
    {
        switch (numType)
        {
            case NumType.Int: return intNum.ToString(format);
            case NumType.Float: return floatNum.ToString(format);
            default:
                Debug.LogError(HelpProof.ErrorUnexpected(numType, "Number Type"));
                return ToString(floatFormatDefault);
        }
    }
}
