/*
 * Crossfades the world-select background to match where the world panel is springing to. Start
 * looks up the two background sprites and the panel's SpringPanel. Each Update maps the spring
 * target's x to a world index. When that index differs from the image on show, it puts the new
 * texture on the sprite that is not currently shown and fades only the first sprite's alpha, then
 * flips which sprite counts as displayed.
 */
using UnityEngine;

public class WorldSelectBGController: MonoBehaviour
{
	GameObject background;
	GameObject background2;

	UITexture backgroundTexture;
	UITexture backgroundTexture2;

	public Texture2D woodsTex;
	public Texture2D canyonTex; 
	public Texture2D ranchTex;
	public Texture2D peakTex;

	SpringPanel springPanel;

	/// <summary>
	/// displayedPanel is 1 while the first sprite is opaque and 2 after it has faded out;
	/// displayedImage is the world whose texture is currently visible.
	/// </summary>
	int displayedPanel = 1;
	int currentTarget = 1;
	int displayedImage = 1;


	void Start()
	{
		background = GameObject.Find ("Background Sprite");
		background2 = GameObject.Find ("Background Sprite 2");

		backgroundTexture = background.GetComponent<UITexture> ();
		backgroundTexture2 = background2.GetComponent<UITexture> ();

		springPanel = GameObject.Find("World Panel").GetComponent<SpringPanel>();
	}

	void Update ()
	{
		UpdateTarget ();

		// The four branches are the same swap with different textures: on panel 1 the first sprite
		// fades to 0 to show the second, and on panel 2 it fades back to 1 over it.
		if (currentTarget == 1 && displayedImage != 1) 
		{
			if (displayedPanel == 1) 
			{
				// from and to are set after Begin, so each fade runs the full range instead of
				// starting from the current alpha.
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 0);
				tA.from = 1;
				tA.to = 0;
				backgroundTexture2.mainTexture = woodsTex;
				displayedImage = 1;
				displayedPanel = 2;
			} 
			else if (displayedPanel == 2) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 1);
				tA.from = 0;
				tA.to = 1;
				backgroundTexture.mainTexture = woodsTex;
				displayedImage = 1;
				displayedPanel = 1;
			}
		} 
		else if (currentTarget == 2 && displayedImage != 2) 
		{
			if (displayedPanel == 1) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 0);
				tA.from = 1;
				tA.to = 0;
				backgroundTexture2.mainTexture = canyonTex;
				displayedImage = 2;
				displayedPanel = 2;
			} 
			else if (displayedPanel == 2) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 1);
				tA.from = 0;
				tA.to = 1;
				backgroundTexture.mainTexture = canyonTex;
				displayedImage = 2;
				displayedPanel = 1;
			}
		}
		else if (currentTarget == 3 && displayedImage != 3) 
		{
			if (displayedPanel == 1) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 0);
				tA.from = 1;
				tA.to = 0;
				backgroundTexture2.mainTexture = ranchTex;
				displayedImage = 3;
				displayedPanel = 2;
			} 
			else if (displayedPanel == 2) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 1);
				tA.from = 0;
				tA.to = 1;
				backgroundTexture.mainTexture = ranchTex;
				displayedImage = 3;
				displayedPanel = 1;
			}
		} 
		else if (currentTarget == 4 && displayedImage != 4) 
		{
			if (displayedPanel == 1) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 0);
				tA.from = 1;
				tA.to = 0;
				backgroundTexture2.mainTexture = peakTex;
				displayedImage = 4;
				displayedPanel = 2;
			} 
			else if (displayedPanel == 2) 
			{
				TweenAlpha tA = TweenAlpha.Begin (background, 0.5f, 1);
				tA.from = 0;
				tA.to = 1;
				backgroundTexture.mainTexture = peakTex;
				displayedImage = 4;
				displayedPanel = 1;
			}
		}
	}

	void UpdateTarget()
	{
		// Thresholds are checked from right to left. A target x of -600 fails > -1 and > -560 but
		// passes > -1150, giving 3. At -1700 or below nothing matches and the previous target
		// stays.
		if (springPanel.target.x > -1f)
			currentTarget = 1;
		else if (springPanel.target.x > -560f)
			currentTarget = 2;
		else if (springPanel.target.x > -1150f)
			currentTarget = 3;
		else if (springPanel.target.x > -1700f)
			currentTarget = 4;
	}
}
