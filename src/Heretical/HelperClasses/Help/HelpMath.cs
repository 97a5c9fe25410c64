using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary><para>
/// Several helper functions for numbers: percents, smoothing, waves, rounding, random values and look-ups</para></summary>
public static class HelpMath
{
    #region Pairs and Ranges
    /// <summary><para>
    /// A pair of integers, used as a grid position (x, y) or as a key (x) with a value (y).</para></summary>
    public struct IntPair
    {
        public int x;
        public int y;

        /// <summary><para>
        /// Creates a pair of integers.</para></summary>
        /// <param name="x">X, or the key.</param>
        /// <param name="y">Y, or the value.</param>
        public IntPair(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary><para>
    /// A pair of an integer (key) and a float (value).</para></summary>
    public struct FlintPair
    {
        public int intValue;
        public float floatValue;

        /// <summary><para>
        /// Creates a pair of an integer and a float.</para></summary>
        /// <param name="intValue">Integer value.</param>
        /// <param name="floatValue">Float value.</param>
        public FlintPair(int intValue, float floatValue)
        {
            this.intValue = intValue;
            this.floatValue = floatValue;
        }
    }

    /// <summary><para>
    /// A range of floats from a minimum to a maximum, converting percents to values and back.</para></summary>
    public struct Range
    {
        public float Min { get; private set; }
        public float Max { get; private set; }

        /// <summary><para>
        /// Creates a range from a minimum to a maximum.</para></summary>
        /// <param name="min">Minimum.</param>
        /// <param name="max">Maximum.</param>
        public Range(float min, float max)
        {
            Min = min;
            Max = max;
        }

        /// <summary><para>
        /// Returns the value at a percent (0 to 1) of the range.</para></summary>
        /// <param name="percent">Percent (0 to 1).</param>
        public float FromPercent(float percent)
        {
            return HelpMath.FromPercent(percent, Min, Max);
        }

        /// <summary><para>
        /// Returns where a value lies in the range as a percent, clamped to 0 to 1.</para></summary>
        /// <param name="value">Value.</param>
        public float ToPercent01(float value)
        {
            bool clampedAtMax;
            bool clampedAtMin;
            return ToPercent01(value, out clampedAtMax, out clampedAtMin);
        }
        /// <summary><para>
        /// Returns where a value lies in the range as a percent, clamped to 0 to 1, and whether it was clamped at either end.</para></summary>
        /// <param name="value">Value.</param>
        /// <param name="clampedAtMax">True when the value was at or beyond the maximum.</param>
        /// <param name="clampedAtMin">True when the value was at or beyond the minimum.</param>
        public float ToPercent01(float value, out bool clampedAtMax, out bool clampedAtMin)
        {
            // The flags are read from the unclamped percent, so Min equal to Max reports
            // clampedAtMin.
            float percent = ToPercent(value, Min, Max);
            clampedAtMax = percent >= 1f;
            clampedAtMin = percent <= 0f;
            return Clamp01(percent);
        }
    }

    /// <summary><para>
    /// A pair of ranges (x and y) that start at a 2D value and end at that value multiplied by an amount.</para></summary>
    public struct RangePair
    {
        private Range x;
        private Range y;

        /// <summary><para>
        /// Creates a pair of ranges from a start to the start multiplied by an amount.</para></summary>
        /// <param name="start">Start (x and y).</param>
        /// <param name="amount">Multiplier that gives the end.</param>
        public RangePair(Vector2 start, float amount)
        {
            // An amount of 2 from (3, 4) gives x 3..6 and y 4..8. An amount below 1 makes each
            // range run downward, which FromPercent still handles.
            x = new Range(start.x, start.x * amount);
            y = new Range(start.y, start.y * amount);
        }

        /// <summary><para>
        /// Returns the x and y at a percent (0 to 1) of both ranges.</para></summary>
        /// <param name="percent">Percent (0 to 1).</param>
        public Vector2 FromPercent(float percent)
        {
            return new Vector2(x.FromPercent(percent), y.FromPercent(percent));
        }
    }

    /// <summary><para>
    /// Picks random indices below a count, never the same one twice in a row.</para></summary>
    public class RandomIndex
    {
        private const int noneYet = -1;

        private int count;
        private int last = noneYet;

        /// <summary><para>
        /// Creates a random index below a count.</para></summary>
        /// <param name="count">Count of indices.</param>
        public RandomIndex(int count)
        {
            this.count = count;
        }

        /// <summary><para>
        /// Returns a random index that differs from the last one (when there is more than one index).</para></summary>
        public int GetNext()
        {
            // Counts of 1 or less, including 0, always return 0.
            if (count <= 1)
            {
                last = 0;
                return last;
            }
            // The first pick may be any index below count.
            if (last == noneYet)
            {
                last = UnityEngine.Random.Range(0, count);
                return last;
            }
            // The draw is from count - 1 indices and skips over the last one, so every other index
            // is equally likely. With count 4 and last 2, the draw is 0..2 and a 2 becomes 3,
            // giving 0, 1 or 3.
            int next = UnityEngine.Random.Range(0, count - 1);
            if (next >= last)
            {
                next++;
            }
            last = next;
            return last;
        }

        /// <summary><para>
        /// Makes an index the last one picked, and returns it.</para></summary>
        /// <param name="index">Index.</param>
        public int ForceTo(int index)
        {
            // The next GetNext then avoids this index.
            last = index;
            return last;
        }
    }
    #endregion

    #region Percents
    /// <summary><para>
    /// Returns a percent (0 to 1) of a maximum.</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    /// <param name="max">Maximum.</param>
    public static float FromPercent(this float percent, float max)
    {
        return percent * max;
    }
    /// <summary><para>
    /// Returns the value at a percent (0 to 1) between a minimum and a maximum (not clamped).</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    /// <param name="min">Minimum, at 0.</param>
    /// <param name="max">Maximum, at 1.</param>
    public static float FromPercent(this float percent, float min, float max)
    {
        // Not clamped: percent 1.5 between 10 and 20 gives 25, and -0.5 gives 5.
        return min + (max - min) * percent;
    }

    /// <summary><para>
    /// Returns where a value lies between a minimum (0) and a maximum (1) (not clamped).</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Maximum.</param>
    public static float ToPercent(float value, float min, float max)
    {
        return ToPercent(value, min, max, false);
    }
    /// <summary><para>
    /// Returns where a value lies between a minimum (0) and a maximum (1), or the other way round when reversed (not clamped).</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Maximum.</param>
    /// <param name="reverse">If set to <c>true</c> the maximum gives 0 and the minimum 1.</param>
    public static float ToPercent(float value, float min, float max, bool reverse)
    {
        // Equal min and max give 0 rather than dividing by zero, or 1 when reversed.
        float percent = max == min ? 0f : (value - min) / (max - min);
        return reverse ? 1f - percent : percent;
    }
    /// <summary><para>
    /// Returns where an integer lies between a minimum (0) and a maximum (1), or the other way round when reversed (not clamped).</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="min">Minimum.</param>
    /// <param name="max">Maximum.</param>
    /// <param name="reverse">If set to <c>true</c> the maximum gives 0 and the minimum 1.</param>
    public static float ToPercentInt(int value, int min, int max, bool reverse)
    {
        return ToPercent(value, min, max, reverse);
    }
    #endregion

    #region Smoothing and Waves
    /// <summary><para>
    /// Eases a percent (0 to 1): slow at both ends, or only at the start (in_only) or only at the end (out_only).</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    /// <param name="in_only">If set to <c>true</c> eases only at the start (near 0).</param>
    /// <param name="out_only">If set to <c>true</c> eases only at the end (near 1).</param>
    public static float Smooth(this float percent, bool in_only = false, bool out_only = false)
    {
        // Clamped first so every ease stays within 0 to 1.
        percent = Clamp01(percent);
        // Both flags set, or neither, fall through to the two-ended ease. At 0.5 that gives 0.5,
        // while in_only gives about 0.293 and out_only about 0.707.
        if (in_only && !out_only)
        {
            return 1f - (float)Math.Cos(percent * Math.PI / 2);
        }
        if (out_only && !in_only)
        {
            return (float)Math.Sin(percent * Math.PI / 2);
        }
        return (1f - (float)Math.Cos(percent * Math.PI)) / 2f;
    }

    /// <summary><para>
    /// Returns a smooth wave from 0 up to 1 and back to 0 as the percent goes from 0 to 1.</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    public static float Wave01(float percent)
    {
        // At 0.25 this gives 0.5 and at 0.5 gives 1. Percents outside 0 to 1 keep repeating the
        // wave.
        return (1f - (float)Math.Cos(percent * Math.PI * 2)) / 2f;
    }
    /// <summary><para>
    /// Returns a smooth wave from 0 up to 1, down to -1 and back to 0 as the percent goes from 0 to 1.</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    public static float Wave11(float percent)
    {
        return (float)Math.Sin(percent * Math.PI * 2);
    }
    /// <summary><para>
    /// Returns a 0 to 1 to 0 wave repeated a number of times as the percent goes from 0 to 1.</para></summary>
    /// <param name="percent">Percent (0 to 1).</param>
    /// <param name="steps">Number of waves.</param>
    public static float SteppedWave01(float percent, int steps)
    {
        // With 3 steps, percent 0.5 gives Wave01(1.5), which is 1: the middle of the second wave.
        return Wave01(percent * steps);
    }
    #endregion

    #region Absolutes, Clamping and Rounding
    /// <summary><para>
    /// Returns the absolute value.</para></summary>
    /// <param name="value">Value.</param>
    public static float Abs(float value)
    {
        return value < 0f ? -value : value;
    }
    /// <summary><para>
    /// Returns the absolute value, and whether the value was negative.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="wasNegative">True when the value was below 0.</param>
    public static float Abs(float value, out bool wasNegative)
    {
        // Negative zero is not below 0, so it reports false.
        wasNegative = IsNegative(value);
        return Abs(value);
    }
    /// <summary><para>
    /// Evaluates whether a value is below 0.</para></summary>
    /// <param name="value">Value.</param>
    public static bool IsNegative(float value)
    {
        return value < 0f;
    }

    /// <summary><para>
    /// Clamps a value to 0 to 1.</para></summary>
    /// <param name="value">Value.</param>
    public static float Clamp01(float value)
    {
        return value < 0f ? 0f : value > 1f ? 1f : value;
    }

    /// <summary><para>
    /// Rounds a value to the nearest whole number, or up to the next one.</para></summary>
    /// <param name="value">Value.</param>
    /// <param name="roundUp">If set to <c>true</c> rounds up (ceiling) instead of to the nearest.</param>
    public static float Rounded(float value, bool roundUp)
    {
        // Midpoints round away from zero: 2.5 gives 3 and -2.5 gives -3, where Math.Round's
        // default would give 2 and -2. Ceiling of -1.5 is -1.
        return roundUp ? (float)Math.Ceiling(value) : (float)Math.Round(value, MidpointRounding.AwayFromZero);
    }
    /// <summary><para>
    /// Rounds a value down (floor).</para></summary>
    /// <param name="value">Value.</param>
    public static float RoundedDown(float value)
    {
        return (float)Math.Floor(value);
    }
    #endregion

    #region Random
    /// <summary><para>
    /// Returns a random integer from a minimum to a maximum, both included.</para></summary>
    /// <param name="min">Minimum (included).</param>
    /// <param name="max">Maximum (included).</param>
    public static int RandomInt(int min, int max)
    {
        // Unity's integer Random.Range excludes its maximum, so 1 is added to include max.
        return UnityEngine.Random.Range(min, max + 1);
    }
    /// <summary><para>
    /// Returns true or false at random, evenly.</para></summary>
    public static bool RandomBool()
    {
        // The integer draw is 0 or 1, each half the time.
        return UnityEngine.Random.Range(0, 2) == 0;
    }
    /// <summary><para>
    /// Rolls against a chance (0 to 1): true with that probability.</para></summary>
    /// <param name="chance">Chance (0 to 1).</param>
    public static bool RollAgainst(float chance)
    {
        // Strict less-than: a chance of 0 or below is never true.
        return UnityEngine.Random.value < chance;
    }
    #endregion

    #region Grids and Enums
    /// <summary><para>
    /// Returns the grid position (column x, row y, from 0) of a place counted from 1 in a grid filled row by row: 1 is (0, 0).</para></summary>
    /// <param name="number">Place in the grid, counted from 1.</param>
    /// <param name="perRow">Items per row.</param>
    public static IntPair ToGrid(int number, int perRow)
    {
        // Number must be 1 or more and perRow above 0, or the division throws. Number 7 with 3 per
        // row gives (0, 2), and number 0 gives (-1, 0).
        return new IntPair((number - 1) % perRow, (number - 1) / perRow);
    }

    /// <summary><para>
    /// Converts an integer to an enum value, if the enum defines it.</para></summary>
    /// <param name="value">Integer value.</param>
    /// <param name="result">The enum value, or the default when undefined.</param>
    public static bool ToEnum<T>(int value, out T result) where T : struct, Enum
    {
        // Enum.IsDefined throws when the enum's underlying type is not int. Combined flag values
        // not named in the enum return false.
        if (Enum.IsDefined(typeof(T), value))
        {
            result = (T)Enum.ToObject(typeof(T), value);
            return true;
        }
        result = default(T);
        return false;
    }
    /// <summary><para>
    /// Returns the enum value that follows the current one, wrapping from the last to the first.</para></summary>
    /// <param name="current">Current enum value as an integer.</param>
    public static T NextEnum<T>(int current) where T : struct, Enum
    {
        // GetValues returns the values in the order of their numbers, so "next" follows numeric
        // order, not declaration order.
        T[] values = (T[])Enum.GetValues(typeof(T));
        for (int i = 0; i < values.Length; i++)
        {
            // With duplicate numbers, the first match decides the next value.
            if (Convert.ToInt32(values[i]) == current)
            {
                return values[(i + 1) % values.Length];
            }
        }
        // A value not in the enum also gives the first value.
        return values[0];
    }
    #endregion

    #region Arrays
    /// <summary><para>
    /// Evaluates whether an array contains a value.</para></summary>
    /// <param name="array">Array.</param>
    /// <param name="value">Value.</param>
    public static bool Contains(int[] array, int value)
    {
        // A null array is treated as not containing the value.
        if (array == null)
        {
            return false;
        }
        return Array.IndexOf(array, value) != (-1);
    }
    /// <summary><para>
    /// Evaluates whether an array of pairs contains a key (x), and gives its value (y).</para></summary>
    /// <param name="array">Array of pairs.</param>
    /// <param name="key">Key (x).</param>
    /// <param name="value">The pair's y, or 0 when not found.</param>
    public static bool Contains(IntPair[] array, int key, out int value)
    {
        if (array != null)
        {
            // With duplicate keys, the first pair wins.
            foreach (IntPair pair in array)
            {
                if (pair.x == key)
                {
                    value = pair.y;
                    return true;
                }
            }
        }
        // Not found or a null array gives 0, which cannot be told from a stored 0 without the
        // return value.
        value = 0;
        return false;
    }
    /// <summary><para>
    /// Evaluates whether an array of integer-strings contains a key (the integer), and gives its string.</para></summary>
    /// <param name="array">Array of integer-strings.</param>
    /// <param name="key">Key (the integer).</param>
    /// <param name="value">The string, or null when not found.</param>
    public static bool Contains(intString[] array, int key, out string value)
    {
        if (array != null)
        {
            foreach (intString pair in array)
            {
                if (pair.value == key)
                {
                    value = pair.valueString;
                    return true;
                }
            }
        }
        // Not found or a null array gives null.
        value = null;
        return false;
    }

    /// <summary><para>
    /// Returns the items of a list as an array.</para></summary>
    /// <param name="list">List.</param>
    public static T[] ToArray<T>(List<T> list)
    {
        // A null list gives null, not an empty array.
        return list == null ? null : list.ToArray();
    }
    #endregion
}
