/*
 * One purchase button in the pack shop. It reads its text, amount, price and best-value flag from
 * PackManager.buttonData at index number. It swaps its background between normal and pressed
 * renderers and its icon between fly and gem. The hidable and sequence wrappers are built in
 * Start, so Show, Press, Reset and Hide must not run before it.
 */
using UnityEngine;

public class PackButton : MonoBehaviour 
{
	public int number;
	
	public TextMesh descriptionTop;
	public TextMesh descriptionBottom;
	public TextMesh ammount;
	public TextMesh price;
	
	public MeshRenderer normalBackground;
	public MeshRenderer pressedBackground;
	public MeshRenderer flyIconRenderer;
	public MeshRenderer gemIconRenderer;
	public MeshRenderer bestValueOverlayRenderer;
	
	sequence background;
	
	hidable self;
	hidable flyIcon;
	hidable gemIcon;
	hidable bestValueOverlay;
	
	/// <summary>
	/// Read on every access, so the button follows the entry's current fly or gem mode; PackManager
	/// must have loaded buttonData first.
	/// </summary>
	private PackManager.ButtonData buttonPackData
	{
		get { return PackManager.buttonData[number]; }
	}
	
	public bool shown
	{
		get { return self.shown; }
	}

	public bool hidden
	{
		get { return self.hidden; }
	}
	
	// Use this for initialization
	void Start () 
	{
		flyIcon = new hidable(true, flyIconRenderer);
		gemIcon = new hidable(true, gemIconRenderer);
		
		background = new sequence(normalBackground, pressedBackground);
		self = new hidable(transform);
		
		bestValueOverlay = new hidable(true, bestValueOverlayRenderer);
	}
	
	public void Show()
	{
		self.Show();
		
		// Part 1 goes to the top line and any other part number to the bottom line, per
		// ButtonData.GetDescription.
		descriptionTop.text = buttonPackData.GetDescription(1);
		descriptionBottom.text = buttonPackData.GetDescription(2);
		ammount.text = buttonPackData.GetAmmountAsString();
		
		//Show Background
		if(background != null)
		{
			background.Show();
		}
		
		DisplayPrice();
		
		if(buttonPackData.InGemMode)
		{
			flyIcon.Hide();
			gemIcon.Show();
		}
		else
		{
			flyIcon.Show();
			gemIcon.Hide();
		}
	}
	
	public void Press()
	{
		background.ShowPressed();
	}
	
	public void Reset()
	{
		background.ShowNormal();
	}
	
	public void DisplayPrice()
	{
		string formattedPrice = buttonPackData.GetFormattedPrice();
		// A null or empty price leaves the previous text in place rather than blanking it.
		if(!string.IsNullOrEmpty(formattedPrice))
		{
			price.text = formattedPrice;
		}
		
		if(buttonPackData.IsBestValue())
		{
			bestValueOverlay.Show();
		}
		else
		{
			bestValueOverlay.Hide();
		}
	}
	
	public void Hide()
	{
		self.Hide();
	}
}
