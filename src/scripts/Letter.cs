/*
 * Shows one of four letter transforms on this object and hides the rest through Helpers. It can
 * hide the letter while remembering its character, so EnableLetter can show the same one again.
 */
using UnityEngine;

public class Letter : MonoBehaviour 
{
	private bool letterEnabled = true;
	
	public enum LetterChar
	{
		H, O, P, Y
	}
	
	public Transform letter_H;
	public Transform letter_O;
	public Transform letter_P;
	public Transform letter_Y;
	
	private LetterChar currentCharachter;
	private Transform currentLetterTransform;
	
	private void HideAllLetters()
	{
		Helpers.HideItem(letter_H);
		Helpers.HideItem(letter_O);
		Helpers.HideItem(letter_P);
		Helpers.HideItem(letter_Y);
	}
	
	/// <summary>
	/// charPos is not read, so the letter stays where it is. With enabled false, the chosen
	/// character is stored and then hidden at once.
	/// </summary>
	public void InitLetter(Vector3 charPos, LetterChar theCharachter, bool enabled = true)
	{
		HideAllLetters();
		
		currentCharachter = theCharachter;
		letterEnabled = enabled;
		
		switch(currentCharachter)
		{
			case LetterChar.H:
				currentLetterTransform = letter_H;
				Helpers.ShowItem(letter_H);
			break;
			case LetterChar.O:
				currentLetterTransform = letter_O;
				Helpers.ShowItem(letter_O);
			break;
			case LetterChar.P:
				currentLetterTransform = letter_P;
				Helpers.ShowItem(letter_P);
			break;
			case LetterChar.Y:
				currentLetterTransform = letter_Y;
				Helpers.ShowItem(letter_Y);
			break;
		}
		
		if (letterEnabled == false)
		{
			DisableLetter();
		}
	}
	
	public void DisableLetter()
	{
		HideAllLetters();
		letterEnabled = false;
	}
	
	public void EnableLetter()
	{
		HideAllLetters();
		// Re-running InitLetter with its default enabled=true shows the stored character again; it
		// repeats the hide done above.
		InitLetter(transform.position, currentCharachter);
		letterEnabled = true;
	}
	
	public LetterChar GetCurrentCharachter()
	{
		return currentCharachter;
	}
}
