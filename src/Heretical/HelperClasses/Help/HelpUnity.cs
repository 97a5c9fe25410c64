using UnityEngine;

/// <summary><para>
/// Several helper functions for Unity objects: placing, moving, aligning, duplicating and finding transforms</para></summary>
public static class HelpUnity
{
    #region SetX(), SetY(), SetXY()
    /// <summary><para>
    /// Sets the x position of a transform, in its parent's space (local) or in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="x">X.</param>
    /// <param name="local">If set to <c>true</c> sets the local position, otherwise the world position.</param>
    public static void SetX(Transform item, float x, bool local = true)
    {
        Vector3 position = local ? item.localPosition : item.position;
        position.x = x;
        SetPosition(item, position, local);
    }
    /// <summary><para>
    /// Sets the y position of a transform, in its parent's space (local) or in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="y">Y.</param>
    /// <param name="doInLocalSpace">If set to <c>true</c> sets the local position, otherwise the world position.</param>
    public static void SetY(Transform item, float y, bool doInLocalSpace = true)
    {
        Vector3 position = doInLocalSpace ? item.localPosition : item.position;
        position.y = y;
        SetPosition(item, position, doInLocalSpace);
    }
    /// <summary><para>
    /// Sets the x and y position of a transform (keeping its z), in its parent's space (local) or in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="xy">X and y.</param>
    /// <param name="local">If set to <c>true</c> sets the local position, otherwise the world position.</param>
    public static void SetXY(Transform item, Vector2 xy, bool local = true)
    {
        SetXY(item, xy.x, xy.y, local);
    }
    /// <summary><para>
    /// Sets the x and y position of a transform (keeping its z), in its parent's space (local) or in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="x">X.</param>
    /// <param name="y">Y.</param>
    /// <param name="local">If set to <c>true</c> sets the local position, otherwise the world position.</param>
    public static void SetXY(Transform item, float x, float y, bool local = true)
    {
        Vector3 position = local ? item.localPosition : item.position;
        position.x = x;
        position.y = y;
        SetPosition(item, position, local);
    }
    private static void SetPosition(Transform item, Vector3 position, bool local)
    {
        if (local)
        {
            item.localPosition = position;
        }
        else
        {
            item.position = position;
        }
    }
    #endregion

    #region MoveY(), SpeedX(), SpeedXY()
    /// <summary><para>
    /// Moves a transform up (or down, when negative) by an amount, in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="amount">Amount.</param>
    public static void MoveY(Transform item, float amount)
    {
        item.position = item.position + new Vector3(0f, amount, 0f);
    }
    /// <summary><para>
    /// Moves a transform along x at a speed (units per second) for this frame.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="speed">Speed (units per second).</param>
    /// <param name="local">If set to <c>true</c> moves in its parent's space, otherwise in world space.</param>
    public static void SpeedX(Transform item, float speed, bool local = false)
    {
        Vector3 position = local ? item.localPosition : item.position;
        position.x += speed * Time.smoothDeltaTime;
        SetPosition(item, position, local);
    }
    /// <summary><para>
    /// Moves a transform along x and y at speeds (units per second) for this frame, in world space.</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="speedX">Speed along x.</param>
    /// <param name="speedY">Speed along y.</param>
    public static void SpeedXY(Transform item, float speedX, float speedY)
    {
        item.position = item.position + new Vector3(speedX, speedY, 0f) * Time.smoothDeltaTime;
    }
    #endregion

    #region Align()
    /// <summary><para>
    /// Moves a transform to another's world position along the axes that are set (e.g. Vector3.up aligns only y).</para></summary>
    /// <param name="item">Item to move.</param>
    /// <param name="to">Transform to align to.</param>
    /// <param name="axis">Axes to align (non-zero components).</param>
    public static void Align(Transform item, Transform to, Vector3 axis)
    {
        Vector3 position = item.position;
        Vector3 target = to.position;
        if (axis.x != 0f)
        {
            position.x = target.x;
        }
        if (axis.y != 0f)
        {
            position.y = target.y;
        }
        if (axis.z != 0f)
        {
            position.z = target.z;
        }
        item.position = position;
    }
    #endregion

    #region InstantiateObject(), Duplicate()
    /// <summary><para>
    /// Instantiates a copy of an object (GameObject or Component) as a sibling of the original, at the same local place.</para></summary>
    /// <param name="original">Original.</param>
    public static T InstantiateObject<T>(T original) where T : Object
    {
        T copy = Object.Instantiate(original);
        Transform originalTransform = ToTransform(original);
        Transform copyTransform = ToTransform(copy);
        if (originalTransform != null && copyTransform != null)
        {
            copyTransform.SetParent(originalTransform.parent, false);
            copyTransform.localPosition = originalTransform.localPosition;
            copyTransform.localRotation = originalTransform.localRotation;
            copyTransform.localScale = originalTransform.localScale;
        }
        return copy;
    }
    /// <summary><para>
    /// Duplicates a transform (and its object) as a sibling of the original, at the same local place.</para></summary>
    /// <param name="original">Original.</param>
    public static Transform Duplicate(Transform original)
    {
        return InstantiateObject(original);
    }
    private static Transform ToTransform(Object item)
    {
        GameObject gameObject = item as GameObject;
        if (gameObject != null)
        {
            return gameObject.transform;
        }
        Component component = item as Component;
        return component != null ? component.transform : null;
    }
    #endregion

    #region GetChildren(), IsContainedIn()
    /// <summary><para>
    /// Returns the direct children of a transform, or null when the transform is null or has none.</para></summary>
    /// <param name="parent">Parent.</param>
    public static Transform[] GetChildren(Transform parent)
    {
        if (parent == null || parent.childCount == 0)
        {
            return null;
        }
        Transform[] children = new Transform[parent.childCount];
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = parent.GetChild(i);
        }
        return children;
    }

    /// <summary><para>
    /// Evaluates whether a transform is in an array, and gives its index (-1 when not found).</para></summary>
    /// <param name="item">Item.</param>
    /// <param name="array">Array.</param>
    /// <param name="index">Index of the item in the array, or -1.</param>
    public static bool IsContainedIn(Transform item, Transform[] array, out int index)
    {
        index = -1;
        if (item == null || array == null)
        {
            return false;
        }
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == item)
            {
                index = i;
                return true;
            }
        }
        return false;
    }
    #endregion
}
