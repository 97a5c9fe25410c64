using UnityEngine;

public class PartyAnimator : MonoBehaviour {

    private const float windowTransitionTime = 0.25f;
    private const float halfFadeValue = 0.25f;
    private const float offScaleAmnt = 1.1f;
    private const float partyWindowsScaleAmnt = 1.1f;
	private const float partySpeed = 2.0f;
	private const float partyHeightAndroid = -0.485f;

	static Color windowOffColorStatic;
    bool hasPartyWindows = false;
    bool partyStarted = false;
    int partyWindowsTotal = 0;            
	int partyColorsTotal = 0;
	Material partyMaterial = null;             
	float partyTime = 0;
	int partyColorIndex = 0;
	Color partyColor;
	Transform[] partyWindows;
    HelpMath.RangePair partyWindowsScale;
    bool scalePartyWindows = false;
    Transform partyParent = null;
    float partyStartingPosition = 0;

    float backplaneWidth = 0;

    bool initialized = false;

    public Color[] partyWindowColors = new Color[3];
	public Color windowOnColor;
	public Color windowOffColor;
	public Transform partyWindowsGroup = null;

    void Start()
    {
        partyParent = transform;
        partyStartingPosition = partyParent.localPosition.x;
#if !NO_PARTY_WINDOWS
		hasPartyWindows = partyWindowsGroup != null;

		if (hasPartyWindows)
		{
			windowOffColorStatic = windowOffColor;

            Renderer[] windowRenderers = partyWindowsGroup.GetComponentsInChildren<Renderer>();
			partyWindowsTotal = windowRenderers.Length;
			hasPartyWindows = partyWindowsTotal > 0;

            if (hasPartyWindows)
            {
				partyMaterial = windowRenderers [0].sharedMaterial;
				partyColorsTotal = partyWindowColors.Length;


                partyWindows = new Transform[partyWindowsTotal];
                for (int i = 0; i < partyWindowsTotal; i++)
				{
					partyWindows[i] = windowRenderers[i].transform;
				}

                scalePartyWindows = true;

                if (scalePartyWindows)
                {
                    Vector2 startScaleOffState = partyWindows[0].localScale; 
                    partyWindowsScale = new HelpMath.RangePair(startScaleOffState, partyWindowsScaleAmnt);
                }
            }
		
            HelpUnity.SetY(partyParent, partyHeightAndroid);

            Helpers.HideItem(partyWindowsGroup);
        }
#endif
        initialized = true;
    }

    public void SetBackplaneWidth(float backplaneWidth)
    {
        this.backplaneWidth = backplaneWidth;
    }

    public void UpdatePositionAndAnimation(float scrollAmmount)
    {
        if (initialized)
        {
            float partyCurrentX = partyStartingPosition - scrollAmmount;
            if (partyCurrentX <= -backplaneWidth)
            {
                partyCurrentX += backplaneWidth;
                partyStartingPosition += backplaneWidth;
            }
            HelpUnity.SetX(partyParent, partyCurrentX);

#if !NO_PARTY_WINDOWS
			if (partyStarted)
			{
				partyTime += Time.smoothDeltaTime * partySpeed;

				if (partyTime > 1)
				{
					partyTime %= 1;
					partyColorIndex ++;
					if (partyColorIndex >= partyColorsTotal)
					{
						partyColorIndex %= partyColorsTotal;
					}
					partyColor = partyWindowColors[partyColorIndex];
				}


				float percent = HelpMath.Wave01(partyTime);

                partyMaterial.color = Color.Lerp(windowOffColorStatic, partyColor, percent);

                if (scalePartyWindows)
                {
                    for (int i = 0; i < partyWindowsTotal; i++)
					{
						Vector3 newScale = partyWindowsScale.FromPercent(percent);
                        partyWindows[i].localScale = newScale;
					}
                }
			}
#endif
        }
    }

    public void StartTheParty()
    {
#if !NO_PARTY_WINDOWS
        if (initialized && hasPartyWindows)
		{
			partyStarted = true;

			partyTime = 0;
			partyColorIndex = 0;
			partyColor = partyWindowColors[0];

			partyMaterial.color = windowOffColorStatic;
			Helpers.ShowItem(partyWindowsGroup);
		}
#endif
    }

    public void StopTheParty()
    {
        if (initialized)
        {            
#if !NO_PARTY_WINDOWS
            partyStarted = false;
			Helpers.HideItem(partyWindowsGroup);
#endif
        }
    }
}
