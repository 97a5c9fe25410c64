/*
 * Eases a smoothed value toward a target value, one step per Update call, which the caller must
 * make every frame. Assigning a new target marks it as moving; once the gap is within equalsMargin
 * it snaps exactly onto the target and stops updating.
 */
using UnityEngine;

public class elastic
{
    const float defaultEqualsMargin = 0.001f;
    const float defaultUpdateSpeed = 1.0f;

    float valueTarget;

    public float updateSpeed;
    public float equalsMargin;

    
    public elastic() { Initialize(defaultUpdateSpeed, defaultEqualsMargin, 0.0f); }
    public elastic(float updateSpeed, float equalMargin) { Initialize(updateSpeed, equalMargin, 0f); }
    public elastic(float updateSpeed, float equalMargin, float startingValue) { Initialize(updateSpeed, equalMargin, startingValue); }

    public float valueSmooth { get; private set; }

    public bool isMoving { get { return !isFinished; } }
    public bool isFinished { get; private set; }

    void Initialize(float updateSpeed, float equalMargin, float startingValue)
    {
        this.updateSpeed = updateSpeed;
        this.equalsMargin = equalMargin;
        this.value = this.valueSmooth = startingValue;

        // Must come after the value assignment, because a non-zero starting value makes the setter
        // mark the elastic as moving.
        this.isFinished = true;
    }

    public float value
    {
        get
        {
            return valueTarget;
        }
        set
        {
            // Assigning the current target again does nothing, so a finished elastic stays
            // finished.
            if (valueTarget != value)
            {
                valueTarget = value;
                this.isFinished = false;
            }
        }
    }
    public void ForceSet(float newValue)
    {
        // The setter may mark it as moving, but the next Update sees a zero gap and finishes at
        // once.
        value = this.valueSmooth = newValue;
    }
    public void Set(float targetValue)
    {
        this.value = targetValue;
    }

    public void Update()
    {
        if (isFinished) return;

        if (HelpMath.Abs(valueTarget - valueSmooth) <= equalsMargin)
        {
            valueSmooth = valueTarget;
            isFinished = true;
            return;
        }

        // With updateSpeed 1 and smoothDeltaTime 0.02 the weight is 0.02, so going from 0 toward
        // 10 moves the value to 0.2.
        valueSmooth = Lerp(valueSmooth, valueTarget, updateSpeed * Time.smoothDeltaTime);
    }

    float Lerp(float first, float second, float weight)
    {
        // A weight of 1 or more jumps straight to the target instead of overshooting it.
        weight = HelpMath.Clamp01(weight);

        return first * (1 - weight) + second * weight; 
    }
}
