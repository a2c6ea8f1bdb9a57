/*
 * Builds every scene the example loads, as its scene file would: each builder makes named
 * GameObjects, parents them, adds components and sets the fields an Inspector would. Register
 * files these builders with Engine by scene name, along with a builder for the GPGS prefab. Make
 * and Widget are the shared helpers. Target, Trick and Challenges produce challenge data, and
 * MakeGameManager puts two levels' challenges on a new GameManager, which the level, the world
 * select and the main menu each begin with. Names and hierarchy matter because Program and the
 * game's scripts find objects by name or path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene as its scene file would: its objects, names, parents, components and inspector values.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Names of the demo rig's parts, in order. MainMenu makes the first two itself as player and
	/// playerWrapper, and puts the rest directly under playerWrapper.
	/// </summary>
	public static readonly string[] RigParts = {
		"player", "playerWrapper", "bike_mdl_p2_Bike", "Bike_geo", "bike_mdl_p2_BikePlacement", "bike_mdl_p2_TrickPivot",
		"bike_mdl_p2_HandelBars", "bike_mdl_p2_HandelBarControl", "bike_mdl_p2_frontTire", "bike_mdl_p2_RearTire",
		"bike_mdl_p2_PetalHub", "bike_mdl_p2_nurbsCircle2", "bike_mdl_p2_nurbsCircle3", "character01_RootControl", "HipControl",
		"Root_Spine", "Left_Hip", "Left_Knee", "Left_KneeEnd", "Right_Hip", "Right_Knee", "Right_KneeEnd", "SpineA", "SpineB",
		"Left_Shoulder", "Left_Elbow", "Left_Hand", "Left_Knuckle", "Left_Thumb", "Left_Finger", "Neck", "Right_Shoulder",
		"Right_Elbow", "Right_Hand", "Right_Knuckle", "Right_Thumb", "Right_Finger"
	};

	public static void Register()
	{
		Engine.RegisterScene("1_1", Level);
		Engine.RegisterScene("World Select", WorldSelect);
		// The loading scene holds only a LevelLoader, whose Start loads
		// GameManager.Instance.levelToLoad.
		Engine.RegisterScene("Loading Scene", () => Make("Loader").AddComponent<LevelLoader>());
		// Level Select is registered with an empty builder, so loading it makes no objects.
		Engine.RegisterScene("Level Select", () => { });
		Engine.RegisterScene("Main Menu", MainMenu);
		// GPGS is a prefab rather than a scene: its builder returns the root object.
		Engine.RegisterPrefab("GPGS", GPGSButtons);
	}

	/// <summary>
	/// layer defaults to 0, and with a null parent the object stays at the root. Level passes 8, 9
	/// and 18 for Ground, Rail and Manual Pad.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, int layer = 0)
	{
		GameObject o = new GameObject(name);
		o.layer = layer;
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// Makes a child of parent and adds a widget of type T to it. With a null parent the widget
	/// sits at the root.
	/// </summary>
	static T Widget<T>(string name, GameObject parent) where T : UIWidget
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Builds a one-segment target. Target(1) is one backflip and no tricks; Target(0,
	/// TrickID.tier1Trick) is no flips and one tier-1 trick. Only numBackflips and tricks are set,
	/// so the other counts stay 0.
	/// </summary>
	static List<TargetTrickSegment> Target(int numBackflips, params TrickID[] tricks)
	{
		return new List<TargetTrickSegment> { new TargetTrickSegment { numBackflips = numBackflips, tricks = new List<TrickID>(tricks) } };
	}

	/// <summary>A trick as the bike reports it done: one segment with its backflips and tricks.</summary>
	public static List<TrickSegment> Trick(int numBackflips, params TrickID[] tricks)
	{
		// Each id is wrapped in its own Trick, so Trick(1) and Target(1) describe the same single
		// backflip from the two sides.
		List<Trick> done = new List<Trick>();
		foreach (TrickID id in tricks)
			done.Add(new Trick { id = id });
		return new List<TrickSegment> { new TrickSegment { numBackflips = numBackflips, tricks = done } };
	}

	static LevelChallenge Challenges(int world, int level, int trickScore, int levelScore, params SkillChallenge[] skills)
	{
		// Every tier is a multiple of the base. Challenges(1, 1, 100, 1000) is named Level 1-1 and
		// gives trick scores 100, 200, 300, 400 and level scores 1000 to 4000. skills must hold at
		// least four: a shorter array throws IndexOutOfRangeException, and any past the fourth are
		// ignored.
		return new LevelChallenge {
			levelName = "Level " + world + "-" + level, levelWorld = world, levelNumber = level,
			trickScore1 = trickScore, trickScore2 = trickScore * 2, trickScore3 = trickScore * 3, trickScore4 = trickScore * 4,
			levelScore1 = levelScore, levelScore2 = levelScore * 2, levelScore3 = levelScore * 3, levelScore4 = levelScore * 4,
			skillChallenge1 = skills[0], skillChallenge2 = skills[1], skillChallenge3 = skills[2], skillChallenge4 = skills[3]
		};
	}

	static void MakeGameManager(bool isTutorialLevel = false)
	{
		// GameManager's Awake keeps the first instance across loads and destroys any later one, so
		// the first scene's levelChallenges are the ones that last.
		GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
		gameManager.isTutorialLevel = isTutorialLevel;
		gameManager.uiColors = new UIColors {
			red = new Color(0.9f, 0.2f, 0.2f), orange = new Color(1f, 0.6f, 0.1f), yellow = new Color(1f, 0.9f, 0.2f),
			green = new Color(0.3f, 0.8f, 0.3f), lightBlue = new Color(0.5f, 0.8f, 1f), grey = new Color(0.5f, 0.5f, 0.5f)
		};
		// Only world 1 levels 1 and 2 are defined, so ReturnChallengesForLevel returns null for
		// any other identifier.
		gameManager.levelChallenges = new List<LevelChallenge> {
			Challenges(1, 1, 100, 1000,
				new SkillChallenge { skillChallenge = SkillChallengeType.targetTrick, skillChallengeText = "Do a backflip", _1_targetTrick = Target(1) },
				new SkillChallenge { skillChallenge = SkillChallengeType.doThisNumberOfJumps, skillChallengeText = "Do 3 jumps", _8_numOfJumps = 3 },
				new SkillChallenge { skillChallenge = SkillChallengeType.doTargetTrickNumTimes, skillChallengeText = "Do a tier 1 trick twice", _1_targetTrick = Target(0, TrickID.tier1Trick), _9_targetTrickNumTimes = 2 },
				new SkillChallenge { skillChallenge = SkillChallengeType.completeLevel, skillChallengeText = "Finish the level" }),
			Challenges(1, 2, 150, 1500,
				new SkillChallenge { skillChallenge = SkillChallengeType.ringTheBell, skillChallengeText = "Ring the bell with a backflip", _1_targetTrick = Target(1) },
				new SkillChallenge { skillChallenge = SkillChallengeType.numOfTricksInLine, skillChallengeText = "3 tricks in a line", _3_numOfTricksInLine = 3 },
				new SkillChallenge { skillChallenge = SkillChallengeType.trickForTime, skillChallengeText = "Hold a trick for 2 seconds", _5_trickTimeChallenge = new TrickForTimeChallenge { timeLengthInSeconds = 2f } },
				new SkillChallenge { skillChallenge = SkillChallengeType.scorePointsWithSetTricks, skillChallengeText = "500 points with backflips only",
					_6_scorePointsWithSetTricks = new ScorePointsWithTheseTricksChallenge { trickList = new[] { TrickID.backflip }, points = 500, selectionIsWhitelist = true } })
		};
	}

	static void Level()
	{
		// Level 1-1 is built as a tutorial level.
		MakeGameManager(true);
		GameObject uiRoot = Make("UI Root");
		UIController ui = uiRoot.AddComponent<UIController>();
		// Both labels are set here because UIController writes to them without a null check.
		ui.challengeLabel = Widget<UILabel>("Challenge Label", uiRoot);
		ui.boostLabel = Widget<UILabel>("Boost Label", uiRoot);

		// challengeController, bikeState and ScoreController share one object, and the wheels are
		// its children so the paths Bike/Front Wheel and Bike/Rear Wheel resolve.
		GameObject bike = Make("Bike");
		bike.AddComponent<challengeController>();
		bike.AddComponent<bikeState>();
		bike.AddComponent<ScoreController>();
		Make("Front Wheel", bike).AddComponent<WheelCollision>();
		Make("Rear Wheel", bike).AddComponent<WheelCollision>();
		// The three colliders differ only by name and layer: 8 for Ground, 9 for Rail, 18 for
		// Manual Pad.
		Make("Ground", null, 8).AddComponent<Collider>();
		Make("Rail", null, 9).AddComponent<Collider>();
		Make("Manual Pad", null, 18).AddComponent<Collider>();

		ambientLightController ambientLight = Make("Ambient Light").AddComponent<ambientLightController>();
		ambientLight.ambientLightColor = new Color(0.4f, 0.45f, 0.5f);
		ambientLight.fogColor = new Color(0.7f, 0.75f, 0.8f);
		ambientLight.fogEnabled = true;
		ambientLight.fogStrength = 0.01f;
	}

	static void WorldSelect()
	{
		MakeGameManager();
		// FadePanel starts fully transparent.
		Widget<UISprite>("FadePanel", null).alpha = 0f;
		Widget<UITexture>("Background Sprite 2", null);
		Make("World Panel").AddComponent<SpringPanel>();
		WorldSelectBGController background = Make("Background Controller").AddComponent<WorldSelectBGController>();
		background.woodsTex = new Texture2D(1, 1) { name = "woods" };
		// Background Sprite starts on the woods texture, while Background Sprite 2 has none.
		Widget<UITexture>("Background Sprite", null).mainTexture = background.woodsTex;
		background.canyonTex = new Texture2D(1, 1) { name = "canyon" };
		background.ranchTex = new Texture2D(1, 1) { name = "ranch" };
		background.peakTex = new Texture2D(1, 1) { name = "peak" };

		// toUnlock[world - 1] is the completed-challenge count each card needs. World 1 needs 0,
		// and worlds 2 to 6 match the 20, 60, 120, 200 and 300 that GameManager's unlockWorld
		// entries require.
		int[] toUnlock = { 0, 20, 60, 120, 200, 300 };
		for (int world = 1; world <= 6; world++)
		{
			GameObject card = Make("World " + world);
			Widget<UILabel>("Bottom Text", card);
			Widget<UILabel>("World Progress", card);
			Widget<UISprite>("World Progress BG", card);
			// The lock starts hidden; Program prints whether the card's controller turned it on.
			Widget<UISprite>("Lock Sprite", card).enabled = false;
			WorldSelectController controller = card.AddComponent<WorldSelectController>();
			controller.world = world;
			controller.numChallengesToUnlockThisWorld = toUnlock[world - 1];
		}
	}

	static void MainMenu()
	{
		MakeGameManager();
		Make("MusicManager").AddComponent<MusicManager>();
		GameObject uiRoot = Make("6. UI Root (2D)");
		uiRoot.AddComponent<mmController>();
		// The chain Camera, Anchor, Main Menu Panel, Menu Buttons follows the scene's hierarchy,
		// and the play and colourway buttons hang under Menu Buttons.
		GameObject menuButtons = Make("Menu Buttons", Make("Main Menu Panel", Make("Anchor", Make("Camera", uiRoot))));
		GameObject playButton = Make("Play Button", menuButtons);
		backgroundSwitch pressed = playButton.AddComponent<backgroundSwitch>();
		pressed.backgroundSprite = Widget<UISprite>("Background", playButton);
		// The sprite starts on upName's value, button_up.
		pressed.backgroundSprite.spriteName = pressed.upName = "button_up";
		pressed.downName = "button_down";

		GameObject rig = Make("Demo Rig");
		GameObject wrapper = Make("playerWrapper", Make("player", rig));
		// Starts at 2 because the first two parts already exist. Every other part is a direct
		// child of playerWrapper, not nested like a skeleton.
		for (int i = 2; i < RigParts.Length; i++)
			Make(RigParts[i], wrapper);
		rig.AddComponent<animationPlayer>().fileNames = new[] { "demo_1" };
		ChangeCharacterAndBikeRandomly swapper = rig.AddComponent<ChangeCharacterAndBikeRandomly>();
		swapper.characterRenderer = Make("character01_mesh", rig).AddComponent<SkinnedMeshRenderer>();
		// With two meshes and two skins, each Random.Range pick in SwapCharacterModelMeshAndSkin
		// is index 0 or 1.
		swapper.characterMeshes = new[] { new Mesh { name = "rider_a" }, new Mesh { name = "rider_b" } };
		swapper.characterSkins = new[] { new Material { name = "skin_a" }, new Material { name = "skin_b" } };

		GameObject bike = Make("Menu Bike");
		BikeColorController colorController = bike.AddComponent<BikeColorController>();
		colorController.bikeMesh = bike.AddComponent<MeshFilter>();
		// Eight vertices, so every index bikeVerts lists, 0 to 7, is within the colour array
		// ApplyColorAndSave builds.
		colorController.bikeMesh.mesh = new Mesh { vertices = new Vector3[8] };
		colorController.bikeVerts = new BikeVerts { tireVerts = new List<int> { 0, 1 }, frameVerts = new List<int> { 2, 3 }, seatVerts = new List<int> { 4 }, miscVerts = new List<int> { 5, 6, 7 } };
		// Only tire, frame and seat colours are set; every other part's colour stays default,
		// clear black.
		BikeColorway[] colorways = {
			new BikeColorway { name = "stock", tireColor = new Color(0.1f, 0.1f, 0.1f), frameColor = new Color(0.8f, 0.1f, 0.1f), seatColor = new Color(0.1f, 0.1f, 0.1f) },
			new BikeColorway { name = "gold", tireColor = new Color(0.2f, 0.2f, 0.2f), frameColor = new Color(0.9f, 0.75f, 0.2f), seatColor = new Color(1f, 1f, 1f) }
		};
		foreach (BikeColorway colorway in colorways)
		{
			// Each button is named Colorway plus the colourway's name, which is how Program finds
			// Colorway gold.
			bikeColorwayButton button = Make("Colorway " + colorway.name, menuButtons).AddComponent<bikeColorwayButton>();
			button.colorway = colorway;
			button.colorController = colorController;
		}
	}

	static GameObject GPGSButtons()
	{
		GameObject root = Make("GPGS");
		// The tween moves the root between Shown at y -250 and Hidden at y -600. Both are children
		// of the root, whose own transform TweenTransform writes.
		TweenTransform tween = root.AddComponent<TweenTransform>();
		tween.from = Make("Shown", root).transform;
		tween.from.localPosition = new Vector3(0, -250, 0);
		tween.to = Make("Hidden", root).transform;
		tween.to.localPosition = new Vector3(0, -600, 0);
		GameObject login = Make("GPGS Login", root);
		login.AddComponent<GPGSHelper>();
		// All three GPGS children get a GPGSHelper, but only GPGS Login has the Sprite that
		// Program reads as the login icon.
		Widget<UISprite>("Sprite", login);
		Make("GPGS Achievements", root).AddComponent<GPGSHelper>();
		Make("GPGS Leaderboards", root).AddComponent<GPGSHelper>();
		return root;
	}
}
