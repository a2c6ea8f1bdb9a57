/*
 * Loads the World Select scene with seeded progress and checks each world card's progress label,
 * colour, bottom text and lock, the click that fades to Level Select, and the background texture
 * swap as the world panel scrolls. Card finds a card by its object name, and Text and
 * ProgressColor read named children of it.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldSelectTests : SceneTest
{
	static Transform Card(int world)
	{
		return GameObject.Find("World " + world).transform;
	}

	static string Text(int world, string child)
	{
		return Card(world).Find(child).GetComponent<UILabel>().text;
	}

	static Color ProgressColor(int world)
	{
		return Card(world).Find("World Progress BG").GetComponent<UISprite>().color;
	}

	[Fact]
	public void CardsShowProgressOrTheLock()
	{
		// Twelve completions fill level 1 of world 1: 12 of 120 is the 10 shown, leaving 108.
		SaveCompleted(1, 12);
		Engine.LoadScene("World Select");
		// The label counts up, so at half a second it has not reached 10 yet.
		Engine.Run(0.5f);
		Assert.NotEqual("10", Text(1, "World Progress"));
		Engine.Run(2f);

		Assert.Equal("10", Text(1, "World Progress"));
		Assert.Equal("108 challenges remaining", Text(1, "Bottom Text"));
		Assert.Equal(GameManager.Instance.uiColors.red, ProgressColor(1));
		Assert.Equal("Complete 8 more challenges to unlock", Text(2, "Bottom Text"));
		Assert.Equal(GameManager.Instance.uiColors.grey, ProgressColor(2));
		Assert.True(Card(2).Find("Lock Sprite").GetComponent<UISprite>().enabled);
		Assert.False(Card(2).Find("World Progress").GetComponent<UILabel>().enabled);
		for (int world = 2; world <= 6; world++)
			Assert.Equal(GameManager.Instance.gameUnlocks.Find(u => u.unlockName == "unlockWorld" + world).challengesRequired, Card(world).GetComponent<WorldSelectController>().numChallengesToUnlockThisWorld);
	}

	[Fact]
	public void CardColourAndTextFollowTheCount()
	{
		// Each count sits at a colour step: 29 is red but 30 orange, and 119 is green but 120
		// light blue.
		int[] completed = { 29, 30, 60, 119, 120 };
		for (int world = 1; world <= 5; world++)
		{
			SaveCompleted(world, completed[world - 1]);
			// World 6 gets no unlock pref, so it keeps showing the unlock text.
			P31Prefs.setInt("unlockWorld" + world, 1);
		}
		Engine.LoadScene("World Select");
		Engine.Run(3f);
		UIColors colors = GameManager.Instance.uiColors;

		Assert.Equal(new[] { colors.red, colors.orange, colors.yellow, colors.green, colors.lightBlue }, new[] { 1, 2, 3, 4, 5 }.Select(ProgressColor));
		Assert.Equal("91 challenges remaining", Text(1, "Bottom Text"));
		Assert.Equal("1 challenge remaining", Text(4, "Bottom Text"));
		Assert.Equal(" All challenges complete", Text(5, "Bottom Text"));
		// The saved 29+30+60+119+120 = 358 completions exceed what world 6 needs, and the
		// difference prints as -58.
		Assert.Equal("Complete -58 more challenges to unlock", Text(6, "Bottom Text"));
	}

	[Fact]
	public void ClickingAnUnlockedWorldFadesAndLoadsLevelSelect()
	{
		Engine.LoadScene("World Select");
		Engine.Frame();
		// With empty prefs world 2 is locked, so clicking it changes neither the scene nor the
		// world number.
		GameObject.Find("World 2").SendMessage("OnClick");
		Engine.Run(0.5f);
		Assert.Equal("World Select", SceneManager.GetActiveScene().name);
		Assert.Equal(0, GameManager.Instance.currentWorldNumber);

		GameObject.Find("World 1").SendMessage("OnClick");
		// At 0.05 seconds the fade has begun; by 0.25 seconds Level Select is active.
		Engine.Run(0.05f);
		Assert.Equal("World Select", SceneManager.GetActiveScene().name);
		Assert.True(Find<UISprite>("FadePanel").alpha > 0f);
		Engine.Run(0.2f);
		Assert.Equal("Level Select", SceneManager.GetActiveScene().name);
		Assert.Equal(1, GameManager.Instance.currentWorldNumber);
	}

	[Theory]
	[InlineData(-0.5f, "woods")]
	[InlineData(-1f, "canyon")]
	[InlineData(-560f, "ranch")]
	[InlineData(-1150f, "peak")]
	public void BackgroundCrossFadesToTheTargetsWorld(float x, string texture)
	{
		Engine.LoadScene("World Select");
		Engine.Frame();
		SpringPanel panel = Find<SpringPanel>("World Panel");
		UITexture front = Find<UITexture>("Background Sprite"), back = Find<UITexture>("Background Sprite 2");

		panel.target = new Vector3(-600f, 0f, 0f);
		Engine.Run(0.6f);
		Assert.Equal(0f, front.alpha);
		Assert.Equal("ranch", back.mainTexture.name);
		panel.target = new Vector3(x, 0f, 0f);
		Engine.Run(0.6f);
		// Whichever sprite is at full alpha is the one on show; -0.5 and -1 land either side of
		// the woods and canyon boundary.
		Assert.Equal(texture, (front.alpha == 1f ? front : back).mainTexture.name);
		panel.target = new Vector3(-1700f, 0f, 0f);
		Engine.Run(0.6f);
		// The texture chosen by the second move must still be on the opaque sprite after the next
		// move.
		Assert.Equal(texture, (front.alpha == 1f ? front : back).mainTexture.name);
	}
}
