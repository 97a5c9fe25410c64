using UnityEngine;

// The city backplane's animator: animates as the foreground's does (ForegroundAnimator has its body)
public class BackgroundAnimator : ForegroundAnimator 
{
}
