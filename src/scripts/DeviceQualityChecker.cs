/*
 * Defines a three-level device quality scale. GetDeviceQuality returns Invalid, so
 * GetDeviceQualityAsInt yields 0, and DebugDeviceStats has no effect.
 */
using UnityEngine;

public class DeviceQualityChecker : MonoBehaviour
{
	private const bool debugEnabled = false;
	private const bool debugQualityCheck = true;

	public enum Quality
	{
		Invalid = 0,
		Low = 1,
		High = 2
	};

	public static int GetDeviceQualityAsInt ()
	{
		return (int)DeviceQualityChecker.GetDeviceQuality ();
	}

	public static Quality GetDeviceQuality ()
	{
		return Quality.Invalid;
	}

	public static void DebugDeviceStats ()
	{
	}
}
