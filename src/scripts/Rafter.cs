using UnityEngine;

// A rafter the frog lands on and rides: MovingPlatform has its body (falling, up-down and left-right rafters)
public class Rafter : MovingPlatform 
{
}
