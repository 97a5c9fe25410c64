/*
 * Animates nine copies of a master fly sliding in from x = 7.5, starting one more fly every 0.1
 * seconds of accumulated time. An outside caller must call UpdateAnimation each frame after Start
 * has built the copies and hidden the master. HasFinishedAnimating turns true once all nine have
 * started and the last one has finished.
 */
using UnityEngine;

public class FlyDoublingAnimator : MonoBehaviour 
{
	const float offScreenDistance = 7.5f;
	const float flyAnimationStartInterval = 0.1f;
	const float flyAnimationTime = 1.0f;

	public Transform flyMaster;
	
	private int totalFlies;
	private Fly[] flies;
	
	private int fliesAnimatingNow;
	private float animationTime;
	
	public bool HasFinishedAnimating { get; private set; }
	public bool HasNotFinishedAnimating { get { return !HasFinishedAnimating; } }

	void Start() 
	{
		totalFlies = 9;
		flies = new Fly[totalFlies];
		
		for (int i = 0; i < totalFlies; i++)
		{
			flies[i] = new Fly(flyMaster);
		}

		Helpers.HideItem(flyMaster.transform);
		fliesAnimatingNow = 0;
		animationTime = 0;
		
	}
	
	public void UpdateAnimation() 
	{
		if (fliesAnimatingNow < totalFlies) 
		{
			animationTime += Time.smoothDeltaTime;
			// The count of started flies is floor(time / 0.1), capped at nine: at 0.25 s the first
			// two are moving.
			fliesAnimatingNow = Mathf.Min((int)(animationTime / flyAnimationStartInterval), totalFlies);
		}
		
		if (fliesAnimatingNow > 0)
		{
			for (int i = 0; i < fliesAnimatingNow; i++) 
			{
				flies[i].UpdateAnimation();
			}
			HasFinishedAnimating = fliesAnimatingNow == totalFlies && flies[totalFlies - 1].finished;
		}
	}
	
	private class Fly 
	{
		private Transform flyTransform;
		
		private float flyAnimationTimer;
		
		private State state;
		private enum State { Ready, Moving, Finished }
		public bool finished { get { return state == State.Finished; } }
		
		public Fly(Transform masterTransform)
		{
			flyTransform = HelpUnity.Duplicate(masterTransform);

			flyAnimationTimer = 0;
			
			Reset();
		}
		
		public void UpdateAnimation()
		{
			if (state == State.Ready)
			{
				state = State.Moving;
			}

			if (state == State.Moving)
			{
				flyAnimationTimer -= Time.smoothDeltaTime;
				
				if (flyAnimationTimer <= 0)
				{
					Reset();
					state = State.Finished;
				}
				else
				{
					// x is the smoothed share of the remaining second times 7.5, so position
					// follows the countdown rather than elapsed time.
					float animationPercent = HelpMath.Smooth(flyAnimationTimer / flyAnimationTime, 
					                                         out_only: true);
					float x = animationPercent * offScreenDistance;
					
					HelpUnity.SetX(flyTransform, x);
				}
			}
		}
		
		private void Reset()
		{
			HelpUnity.SetX(flyTransform, offScreenDistance);
			// Adds one second rather than assigning it, so a fresh fly whose timer is 0 counts
			// down from 1.
			flyAnimationTimer++;
			state = State.Ready;
		}
	}
}
