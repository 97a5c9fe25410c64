/*
 * Base behaviour for platforms, where every virtual hook does nothing or returns false. A platform
 * that overrides none of them never moves the player, never reports lower, lake-terrain or
 * lake-water membership, and never reports a lock.
 */
using UnityEngine;



public class Platform : MonoBehaviour
{
    public enum PlatformType
    {
        PLATFORM_NONE,
        PLATFORM_FALL,
        PLATFORM_UP_DOWN,
        PLATFORM_LEFT_RIGHT,
    };

    /// <summary>
    /// Protected state for subclasses, since the base GetLockedToPlatform ignores it and returns
    /// false.
    /// </summary>
    protected bool lockedToPlatform = false;

    
    // ==============================================
    // Public Virtual Functions
    public virtual void UpdateMovement(Transform thePlayer)
    {
    }

    public virtual bool IsInLowerTerrain(Transform thePlayer, float platformWidth)
    {
        return false;
    }

    public virtual bool IsInLakeTerrain(Transform thePlayer, float platformWidth)
    {
        return false;
    }

    public virtual bool IsInLakeWater(Transform thePlayer, float platformWidth)
    {
        return false;
    }

    // For multiple platforms -
    public virtual void SetLockedToPlatform(bool locked, Transform thePlayer)
    {
    }
    public virtual bool GetLockedToPlatform()
    {
        return false;
    }
}
