using UnityEngine;

// Something that can be hidden and shown again: a Transform (moved far to the left and back, as Helpers.HideItem does),
// a Renderer or Renderers (disabled and enabled), or a TextMesh (its renderer disabled and enabled)
public class hidable
{
	private const float hideOffset = 999999f;
	private const float hiddenBelowX = -500f;

	private Component[] items;

	public bool hidden { get; private set; }

	public bool shown
	{
		get
		{
			return !hidden;
		}
	}

	// Keeps the transform as it is now (shown, unless it is already moved away)
	public hidable( Transform item )
	{
		items = new Component[] { item };
		hidden = item != null && item.position.x < hiddenBelowX;
	}

	public hidable( bool startHidden, Transform item )
	{
		Configure( startHidden, item );
	}

	public hidable( bool startHidden, Renderer item )
	{
		Configure( startHidden, item );
	}

	public hidable( bool startHidden, params Renderer[] items )
	{
		Configure( startHidden, items );
	}

	public hidable( bool startHidden, TextMesh item )
	{
		Configure( startHidden, item );
	}

	private void Configure( bool startHidden, params Component[] items )
	{
		this.items = items ?? new Component[0];

		if( startHidden )
			Hide();
		else
			Show();
	}

	public void Hide()
	{
		foreach( Component item in items )
			SetShown( item, false );

		hidden = true;
	}

	public void Show()
	{
		foreach( Component item in items )
			SetShown( item, true );

		hidden = false;
	}

	public void Toggle()
	{
		if( hidden )
			Show();
		else
			Hide();
	}

	// Hides or shows one item: renderers (and the renderer of a TextMesh) are disabled or enabled,
	// anything else has its transform moved far to the left or back (only when not already there)
	internal static void SetShown( Component item, bool show )
	{
		if( item == null )
			return;

		Renderer renderer = item as Renderer;
		if( renderer == null && item is TextMesh )
			renderer = item.GetComponent<Renderer>();

		if( renderer != null )
		{
			renderer.enabled = show;
			return;
		}

		Transform transform = item.transform;
		Vector3 position = transform.position;
		if( show && position.x < hiddenBelowX )
			transform.position = new Vector3( position.x + hideOffset, position.y, position.z );
		else if( !show && position.x > hiddenBelowX )
			transform.position = new Vector3( position.x - hideOffset, position.y, position.z );
	}
}
