using UnityEngine;
using System.Collections.Generic;

//Recording and sharing a video of a game. No recorder or sharing service exists here: only the state is kept,
//so the game's buttons and checks behave as they would, and nothing is captured or sent.
public static class VideoSharingManager
{
	//from the server settings ("everyplayEnabled")
	public static bool videoSharingEnabled = GlobalSettings.everyplayEnabled;
	
	public static bool RecordingIsCurrentlyEnabled { get { return videoSharingEnabled && GlobalSettings.GetRecordingEnabled(); } }
	public static bool IsRecording { get; private set; }
	public static bool VideoIsReady { get; private set; }
	
	static Dictionary<string, object> metaData;
	
	public static void Reset()
	{
		IsRecording = false;
		VideoIsReady = false;
		metaData = null;
	}
	
	public static void StartRecording()
	{
		if(!RecordingIsCurrentlyEnabled)
		{
			return;
		}
		IsRecording = true;
		VideoIsReady = false;
		Debug.Log("VideoSharingManager: recording (nothing is captured here)");
	}
	
	//nothing is captured, so a pause changes nothing
	public static void PauseRecording()
	{
	}
	
	public static void ResumeRecording()
	{
	}
	
	public static void StopRecording()
	{
		if(!IsRecording)
		{
			return;
		}
		IsRecording = false;
		VideoIsReady = true;
	}
	
	public static void SetMetaData(Dictionary<string, object> data)
	{
		metaData = new Dictionary<string, object>(data);
	}
	
	public static void ShareRecording()
	{
		if(!VideoIsReady)
		{
			return;
		}
		Debug.Log("VideoSharingManager: no sharing service here, video not shared" + (metaData != null ? " (" + metaData.Count + " meta data values)" : ""));
	}
}
