using UnityEngine;
using System.Collections;

public class GiftNotificationHandler : MonoBehaviour
{
    public GiftNotificationHandler() { }
    
    void Start()
    {
        // This keeps the handler alive across scene loads.
        DontDestroyOnLoad(this);
    }

    void OnEnable()
    {
		
    }

    void OnDisable()
    {  
		
    }
    
	private void localNotificationWasReceivedAtLaunchEvent(IDictionary notification) 
	{
		if(GlobalSettings.alertsEnabled) 
		{
			
			// Handle loading as per current scene, in Game we load a script with multiple checks to redirect to gift scene on the condition of not being at a final game popup, we do that with a flag:
			if(Application.loadedLevelName != "SceneMain")
			{
				// The flag picks where LeaveGiftScene returns. It is set outside SceneMain to go
				// to the start scene, and cleared in SceneMain to return there.
				GlobalSettings.redirectToMainMenuAfterGiftScene = true;
			}
			else // In Main we always redirect to Gift scene with no condition
			{
				GlobalSettings.redirectToMainMenuAfterGiftScene = false;
				
			}
			
			GiftRewardScheduler.CheckGiftAvailabilityAndAutoRedirectToGiftScene();
		}
	}
    
}
