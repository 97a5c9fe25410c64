/*
 * Runs a stored callback once after a delay. Whoever owns it must call UpdateDelayTimer every
 * frame with the elapsed seconds, and arming it again replaces any pending action.
 */
using System;

public class DelayTimerAction
{
	private Action delayAction;
	private bool delayTimerOn;
	private float delaySecs;
	private float timerSecs;

	public DelayTimerAction ()
	{
	}

	public DelayTimerAction (float delaySeconds)
	{
		delaySecs = delaySeconds;
	}
	
	public void UpdateDelayTimer (float deltaTime)
	{
		if (delayTimerOn) {
			timerSecs += deltaTime;
			
			if (timerSecs >= delaySecs) {
				// Turn off the delay timer and reset the timer
				delayTimerOn = false;
				timerSecs = 0.0f;
				// The action is invoked only after the flag and counter are cleared, so it can
				// rearm itself through RunAction without that being undone.
				delayAction ();
			}
		}
	}

	public void RunAction (Action action)
	{
		RunActionWithDelay (action, delaySecs);
	}

	public void RunActionWithDelay (Action action, float delaySeconds)
	{
		delayAction = action;
		delaySecs = delaySeconds;
		delayTimerOn = true;
	}
}
