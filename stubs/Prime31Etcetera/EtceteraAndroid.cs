// Stand-in for the Prime31 Etcetera plugin (Android native alerts): no dialog is drawn.
// showAlert prints the alert and keeps it as the alert on screen; the host's `alert BUTTON` command presses one of its
// buttons through EtceteraAndroidManager.PressAlertButton, which raises alertButtonClickedEvent with that button's text.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		private static List<string> buttons = new List<string>();

		/// <summary> The alert on screen as printed (e.g. "OOPS: Something went wrong! [OK]"), or null if there is none. </summary>
		public static string alertOnScreen { get; private set; }

		public static void showAlert(string title, string message, string positiveButton)
		{
			Show(title, message, positiveButton);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Show(title, message, positiveButton, negativeButton);
		}

		/// <summary> Takes the alert off the screen if it has the button (ignoring case) and returns the button's own text, else null. </summary>
		internal static string TakeButton(string button)
		{
			string pressed = buttons.Find(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
			if (alertOnScreen == null || pressed == null) { return null; }
			alertOnScreen = null;
			buttons.Clear();
			return pressed;
		}

		/// <summary> Takes any alert off the screen without pressing a button (for tests starting afresh). </summary>
		public static void Reset()
		{
			alertOnScreen = null;
			buttons.Clear();
		}

		// a new alert takes the place of the one on screen
		private static void Show(string title, string message, params string[] alertButtons)
		{
			buttons = new List<string>(alertButtons);
			string buttonsText = "";
			foreach (string button in alertButtons)
			{ buttonsText += " [" + button + "]"; }
			alertOnScreen = title + ": " + message + buttonsText;
			UnityEngine.Engine.Print("ALERT: " + alertOnScreen);
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		/// <summary> Called by the host's `alert BUTTON` command (and tests): presses the button of the alert on screen,
		/// which closes it and raises alertButtonClickedEvent with the button's text. Returns false if no alert on screen has that button. </summary>
		public static bool PressAlertButton(string button)
		{
			string pressed = EtceteraAndroid.TakeButton(button);
			if (pressed == null)
			{
				UnityEngine.Engine.Print("ALERT: no alert on screen with the button [" + button + "]");
				return false;
			}
			if (alertButtonClickedEvent != null) { alertButtonClickedEvent(pressed); }
			return true;
		}
	}
}
