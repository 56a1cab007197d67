// The scenes, built as the Unity editor would have saved them: each has "Main Camera" and
// "iGUI Root" with the one shared skin and the scene's iGUICode_*, with an element for each of
// its fields.
using System;
using System.Reflection;
using iGUI;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Layer numbers used both for the objects' layer fields below and for the collision pairs that
	/// Register switches off, so a change here changes both at once.
	/// </summary>
	private const int WalkerLayer = 10;
	private const int FloorTouchedLayer = 8;
	private const int NetLayer = 9;

	/// <summary>
	/// Register sets this once, and Gui hands it to every root it builds. A scene built before
	/// Register runs would get a null skin.
	/// </summary>
	private static GUISkin _skin;

	public static void Register()
	{
		_skin = new GUISkin();
		_skin.customStyles = new GUIStyle[]
		{
			Style("MainMenu_EndlessSuicideButton", 0f, 0f),
			Style("MainMenu_SuddenSuicideButton", 0f, 0f),
			Style("MainMenu_label1", 0f, 0f),
			Style("SlidePanelSelected", 120f, 40f),
			Style("SlidePanelNonSelected", 100f, 30f)
		};

		// The project's physics settings.
		Physics.IgnoreLayerCollision(WalkerLayer, WalkerLayer);
		// Each call switches off one pair of layers in both directions. Walkers pass through each
		// other and through layer 8, and layer 8 passes through the net layer. Walkers against the
		// net layer is never switched off, so walkers still hit the net.
		Physics.IgnoreLayerCollision(WalkerLayer, FloorTouchedLayer);
		Physics.IgnoreLayerCollision(FloorTouchedLayer, FloorTouchedLayer);
		Physics.IgnoreLayerCollision(FloorTouchedLayer, NetLayer);

		// Engine.BuildScene takes Application.loadedLevel from the position of the name in this
		// list. Init is 0, SkunkLogo 1, MainMenu 2, and so on. Reordering these lines changes the
		// level number sent with OnLevelWasLoaded.
		Engine.RegisterScene("Init", Init);
		Engine.RegisterScene("SkunkLogo", SkunkLogo);
		Engine.RegisterScene("MainMenu", MainMenuScene);
		Engine.RegisterScene("Ingame", Ingame);
		Engine.RegisterScene("LocalHighscore", LocalHighscore);
		Engine.RegisterScene("Credits", Credits);
		Engine.RegisterScene("HowToPlay", HowToPlay);
		Engine.RegisterScene("test", Test);
	}

	/// <summary>
	/// In Unity's GUIStyle, a fixed width or height of 0 leaves that side unfixed, so only the
	/// slide-panel styles get a size.
	/// </summary>
	private static GUIStyle Style(string name, float width, float height)
	{
		GUIStyle style = new GUIStyle();
		style.name = name;
		style.fixedWidth = width;
		style.fixedHeight = height;
		return style;
	}

	private static GameObject Obj(string name, float x, float y, float z = 0f, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// The position is set after parenting, so x, y and z are world coordinates, not offsets
		// from the parent.
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Adds T, and gives it a width × height × 1 box only when it turns out to be a collider or a
	/// renderer. Any other component comes back as added.
	/// </summary>
	private static T Box<T>(GameObject go, float width, float height) where T : Component, new()
	{
		T component = go.AddComponent<T>();
		Collider collider = component as Collider;
		if (collider != null)
		{
			collider.size = new Vector3(width, height, 1f);
		}
		Renderer renderer = component as Renderer;
		if (renderer != null)
		{
			renderer.size = new Vector3(width, height, 1f);
		}
		return component;
	}

	/// <summary>
	/// Clips by name and length in seconds; a length of 0 loops. The first clip plays.
	/// </summary>
	private static tk2dAnimatedSprite Clips(GameObject go, params object[] namesAndLengths)
	{
		// Arguments are read as name/length pairs, and the integer division drops an odd trailing
		// item. For example, ("Walk", 0f, "Jump", 0.5f) gives two clips: Walk, which loops, and
		// Jump, which lasts half a second. Convert.ToSingle accepts lengths boxed as int or float.
		tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
		sprite.clips = new tk2dSpriteAnimationClip[namesAndLengths.Length / 2];
		for (int i = 0; i < sprite.clips.Length; i++)
		{
			float length = Convert.ToSingle(namesAndLengths[i * 2 + 1]);
			sprite.clips[i] = new tk2dSpriteAnimationClip((string)namesAndLengths[i * 2], length, length <= 0f);
		}
		sprite.Play();
		return sprite;
	}

	private static void MainCamera()
	{
		// The camera sits 10 units in front of the z = 0 plane. An orthographic size of 10 is the
		// half-height, so the view is 20 units tall.
		GameObject go = Obj("Main Camera", 0f, 0f, -10f);
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = 10f;
	}

	/// <summary>
	/// "iGUI Root" with the code-behind T and an element for each of its fields. The layout
	/// "Container: child child; Other: child" puts elements into their containers.
	/// </summary>
	private static iGUIRoot Gui<T>(string layout) where T : MonoBehaviour, new()
	{
		// Every scene built through Gui gets its camera here, so a scene builder must not add
		// another.
		MainCamera();
		GameObject rootGO = new GameObject("iGUI Root");
		iGUIRoot root = rootGO.AddComponent<iGUIRoot>();
		root.variableName = "root1";
		root.guiSkin = _skin;
		// The root is sized to the screen at the moment the scene is built.
		root.positionAndSize = new Rect(0f, 0f, Screen.width, Screen.height);
		// T is added before its elements exist. This works because BuildScene holds every Awake
		// until the builder returns, so T's Awake finds every element and parent already in place.
		rootGO.AddComponent<T>();
		// GetFields without flags lists only public fields. Each iGUIElement-typed field gets an
		// element named after the field, so the layout strings and FindElement calls must use
		// field names. A field of type iGUIRoot is skipped because the root already exists.
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (typeof(iGUIElement).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(iGUIRoot))
			{
				Element(root, field.FieldType, field.Name);
			}
		}
		// A layout such as "SharedContainer: PauseButton; container1: ContinueButton" splits on
		// ';', then on ':'. The container name is trimmed, and children are split on spaces.
		// Elements are reparented in order, so a nested container can be listed before or after
		// its own parent. A group without a colon makes parts[1] fail.
		foreach (string group in layout.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = group.Split(':');
			Transform container = root.FindElement(parts[0].Trim()).transform;
			foreach (string child in parts[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				root.FindElement(child).transform.parent = container;
			}
		}
		return root;
	}

	private static iGUIElement Element(iGUIRoot root, Type kind, string name)
	{
		GameObject go = new GameObject(name);
		// Elements start directly under the root, and the layout in Gui moves them later. Test
		// also uses this method for an element that is not a field.
		go.transform.parent = root.transform;
		iGUIElement element = (iGUIElement)go.AddComponent(kind);
		element.variableName = name;
		return element;
	}

	private static void Init()
	{
		Gui<iGUICode_Init>(string.Empty);
		GameObject managers = Obj("Managers", 0f, 0f);
		managers.AddComponent<GlobalData>();
		managers.AddComponent<SocialPlatformController>();
		managers.AddComponent<AdManager>();
		FontsManager fonts = managers.AddComponent<FontsManager>();
		// The sizes and fonts are paired by index. This gives fonts named Font10 to Font60, which
		// the tests look for, for example Font18 and Font30.
		fonts.InspectorFontsSizes = new int[] { 10, 12, 15, 18, 20, 24, 30, 36, 45, 60 };
		fonts.InspectorFonts = new Font[fonts.InspectorFontsSizes.Length];
		for (int i = 0; i < fonts.InspectorFonts.Length; i++)
		{
			fonts.InspectorFonts[i] = new Font("Font" + fonts.InspectorFontsSizes[i]);
		}
		managers.AddComponent<DontDestroyOnLoad>();
		Obj("Init", 0f, 0f).AddComponent<Init>();
	}

	private static void SkunkLogo()
	{
		Gui<iGUICode_SkunkLogo>(string.Empty);
		Obj("SkunkLogo", 0f, 0f).AddComponent<SkunkLogo>();
	}

	private static void MainMenuScene()
	{
		iGUIRoot root = Gui<iGUICode_MainMenu>(
			"container1: EndlessSuicideButton SuddenSuicideButton LocalHighscoreButton HowToPlayButton CreditsButton MoreGamesButton"
			+ " GCLeaderboardsButton GCAchievementsButton PlayerNameTextField label1 container2 container3;"
			+ " RateItPanel: RateItHeadlineLabel RateItTextLabel RateItRateButton RateItRateLaterButton RateItNeverRateButton");
		// The rate prompt starts disabled. Its set-passive action targets container1, which the
		// layout above fills with every menu button and the name field.
		iGUIElement rateItPanel = root.FindElement("RateItPanel");
		rateItPanel.enabled = false;
		iGUIActionSetPassive setPassive = rateItPanel.gameObject.AddComponent<iGUIActionSetPassive>();
		setPassive.ShouldBePassive = true;
		setPassive.targets = new iGUIElement[] { root.FindElement("container1") };
		foreach (string button in new string[] { "EndlessSuicideButton", "SuddenSuicideButton" })
		{
			GameObject go = root.FindElement(button).gameObject;
			go.AddComponent<iGUIButtonStyleChanger>();
			go.AddComponent<iGUIButtonFontSizeAdjuster>().FontSizeFactor = 1.25f;
		}
		GameObject label = root.FindElement("label1").gameObject;
		label.AddComponent<iGUILabelStyleChanger>();
		label.AddComponent<iGUILabelFontSizeAdjuster>().FontSizeFactor = 0.8f;
		// LogoImage is not in the layout, so it stays directly under the root. The rect (40, 20,
		// 400, 100) is the base that the adjusters scale. The tests expect (80, 40, 800, 200) at
		// 960x640, which is twice the 480x320 default.
		GameObject logo = root.FindElement("LogoImage").gameObject;
		logo.GetComponent<iGUIElement>().positionAndSize = new Rect(40f, 20f, 400f, 100f);
		logo.AddComponent<iGUIElementAbsolutePositionToResolutionAdjuster>();
		logo.AddComponent<iGUIElementAbsoluteSizeToResolutionAdjuster>();

		GameObject menu = Obj("MainMenu", 0f, 0f);
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.StartPos = Obj("StartPos", -17f, -7.25f, 0f, menu).transform;
		mainMenu.EndPos = Obj("EndPos", 17f, -7.25f, 0f, menu).transform;
		// Three walkers at x = -17, -9 and -1, on the same y of -7.25 as StartPos and EndPos.
		for (int i = 0; i < 3; i++)
		{
			Jumper(-17f + i * 8f, -7.25f);
		}
		Clouds();
		tk2dSprite news = Obj("News", 0f, 3f).AddComponent<tk2dSprite>();
		news.collection.names = new string[] { "News_1", "News_2", "News_3" };
		news.gameObject.AddComponent<News>();
	}

	private static GameObject Jumper(float x, float y)
	{
		// The same builder gives the menu walkers and the Ingame prefab. Walk plays first. Walk,
		// Idle and Fall loop, and the other clips have fixed lengths.
		GameObject go = Obj("Jumper", x, y);
		go.layer = WalkerLayer;
		Jumper jumper = go.AddComponent<Jumper>();
		jumper.MinJumpForce = new Vector2(2f, 2f);
		jumper.MaxJumpForce = new Vector2(4f, 5f);
		jumper.MinMovementSpeed = 2f;
		jumper.MaxMovementSpeed = 4f;
		go.AddComponent<Rigidbody>().isKinematic = true;
		Box<Collider>(go, 1f, 1.5f);
		Box<Renderer>(go, 1f, 1.5f);
		Clips(go, "Walk", 0f, "Idle", 0f, "Jump", 0.5f, "Fall", 0f, "Bounce", 0.3f, "Death", 0.5f);
		go.AddComponent<VelocityLimiter>().MaxVelocity = new Vector3(15f, 15f, 15f);
		return go;
	}

	private static void Clouds()
	{
		for (int i = 0; i < 2; i++)
		{
			// Both clouds start at the same point, z = 1 puts them behind the z = 0 objects, and
			// the min/max pairs give Cloud its ranges.
			GameObject go = Obj("Cloud", 0f, 6f, 1f);
			go.AddComponent<tk2dSprite>();
			Cloud cloud = go.AddComponent<Cloud>();
			cloud.MinY = 4f;
			cloud.MaxY = 8f;
			cloud.MinWidth = 3f;
			cloud.MaxWidth = 5f;
			cloud.MinHeight = 1.5f;
			cloud.MaxHeight = 2.5f;
			cloud.MinSpeed = 0.5f;
			cloud.MaxSpeed = 1.5f;
		}
	}

	private static void Ingame()
	{
		iGUIRoot root = Gui<iGUICode_Ingame>(
			"GameContainer: SharedContainer EndlessSuicideContainer SuddenSuicideContainer;"
			+ " SharedContainer: PauseButton SavedOfTotalContainer BestSavedLabel;"
			+ " SavedOfTotalContainer: SavedOfTotalImage SavedOfTotalLabel;"
			+ " EndlessSuicideContainer: MotivationContainer;"
			+ " MotivationContainer: HappyImage MotivationBarContainer SadImage;"
			+ " MotivationBarContainer: MotivationBar MotivationBarOverlayImage;"
			+ " SuddenSuicideContainer: image1;"
			+ " ResultContainer: ResultTransparentBackgroundImage RescuedLabel ScoreLabel PeopleLabel container3;"
			+ " container3: ResultMainMenuButton LocalHighscoreButton ResultRestartButton ScreensaverButton;"
			+ " PauseContainer: PauseTransparentBackgroundImage container1 container2;"
			+ " container1: ContinueButton; container2: PauseMainMenuButton PauseRestartButton");

		// The street and the screen's edges.
		GameObject street = Obj("Street", 0f, -9f);
		street.tag = "Floor";
		// At the default 480x320 screen, the size-10 camera sees 30 units wide. A 40-unit box
		// therefore reaches 5 units past each edge.
		Collider streetCollider = Box<Collider>(street, 40f, 2f);
		foreach (Side side in Enum.GetValues(typeof(Side)))
		{
			GameObject boundary = Obj("LevelBoundary" + side, 0f, 0f);
			bool horizontal = side == Side.Top || side == Side.Bottom;
			// All four boundaries start at the origin. Top and Bottom get a 40 × 2 box, Left and
			// Right get 2 × 40, and Orientation tells each one its side.
			Box<Collider>(boundary, horizontal ? 40f : 2f, horizontal ? 2f : 40f);
			boundary.AddComponent<LevelBoundary>().Orientation = side;
		}

		GameObject tower = Obj("Skyscraper", 0f, -1f, 1f);
		Skyscraper skyscraper = tower.AddComponent<Skyscraper>();
		skyscraper.EntranceTransform = Obj("Entrance", 0f, -7.25f, 0f, tower).transform;
		// The stair path zigzags from the entrance at street height up to y = 5.75, where the two
		// jump points sit 4 units to either side.
		skyscraper.StairPath = new Transform[]
		{
			Obj("Stair0", 0f, -7.25f, 0f, tower).transform,
			Obj("Stair1", 2f, -3f, 0f, tower).transform,
			Obj("Stair2", -2f, 1f, 0f, tower).transform,
			Obj("Stair3", 0f, 5.75f, 0f, tower).transform
		};
		skyscraper.LeftJumpTransform = Obj("LeftJump", -4f, 5.75f, 0f, tower).transform;
		skyscraper.RightJumpTransform = Obj("RightJump", 4f, 5.75f, 0f, tower).transform;

		GameObject jumperPrefab = Jumper(0f, 0f);
		// MakePrefab takes the walker out of the scene, so it never awakes or updates and serves
		// only as the template that the spawner instantiates.
		Engine.MakePrefab(jumperPrefab);
		JumperSpawner spawner = Obj("JumperSpawner", 0f, 0f).AddComponent<JumperSpawner>();
		spawner.SkyscraperEntrance = skyscraper.EntranceTransform;
		spawner.JumperTypes = new JumperType[] { default(JumperType) };
		spawner.JumperPrefabs = new GameObject[] { jumperPrefab };

		GameObject powerupPrefab = Obj("Powerup", 0f, 0f, -2f);
		powerupPrefab.AddComponent<Powerup>();
		// The powerup prefab has a trigger box 1.5 units square. Its clips come in Idle/Pickup
		// pairs for three kinds, and z = -2 puts it in front of the street objects.
		Box<Collider>(powerupPrefab, 1.5f, 1.5f).isTrigger = true;
		Clips(powerupPrefab, "Speed_Idle", 0f, "Speed_Pickup", 0.5f, "Motivation_Idle", 0f, "Motivation_Pickup", 0.5f,
			"Stretch_Idle", 0f, "Stretch_Pickup", 0.5f);
		Engine.MakePrefab(powerupPrefab);
		GameObject powerups = Obj("PowerupSpawner", 0f, 0f);
		PowerupSpawner powerupSpawner = powerups.AddComponent<PowerupSpawner>();
		powerupSpawner.PowerupPrefab = powerupPrefab;
		powerupSpawner.SpawnTransforms = new Transform[]
		{
			Obj("PowerupPoint0", -8f, 0f, -2f, powerups).transform,
			Obj("PowerupPoint1", 0f, 3f, -2f, powerups).transform,
			Obj("PowerupPoint2", 8f, 0f, -2f, powerups).transform
		};

		GameObject touchStrip = Obj("StreetTouchStrip", 0f, -7.5f);
		// The strip is not under FireMen. It spans y from -10 to -5 and is handed to FireMen as
		// TouchCollider.
		Box<Collider>(touchStrip, 40f, 5f).isTrigger = true;
		GameObject fireMenGO = Obj("FireMen", 0f, -7f, -0.5f);
		fireMenGO.layer = NetLayer;
		Clips(fireMenGO, "FireMen_Idle", 0f, "FireMen_Walk", 0f, "FireMen_StretchedWalk", 0f, "FireMen_StretchedIdle", 0f);
		GameObject net = Obj("RescueNet", 0f, -6f, -0.5f, fireMenGO);
		net.tag = "RescueNet";
		net.layer = NetLayer;
		Box<Collider>(net, 4f, 0.5f).bounciness = 0.5f;
		Renderer netRenderer = Box<Renderer>(net, 4f, 0.5f);
		// StopAndResetFrame undoes the autoplay that Clips starts, so the net shows its first
		// frame until something plays it.
		Clips(net, "RescueNet", 0.3f, "RescueNet_Stretched", 0.3f).StopAndResetFrame();
		net.AddComponent<RescueNet>();
		GameObject trigger = Obj("TrampolineTouchTrigger", 0f, -6.5f, -0.5f, fireMenGO);
		trigger.tag = "TrampolineTouchTrigger";
		trigger.layer = NetLayer;
		Box<Collider>(trigger, 5f, 2f).isTrigger = true;
		Box<Renderer>(trigger, 5f, 2f);
		trigger.AddComponent<DestroyRendererOnAwake>();
		FireMen fireMen = fireMenGO.AddComponent<FireMen>();
		fireMen.TouchCollider = touchStrip.collider;
		fireMen.RescueNetRenderer = netRenderer;
		// Gui added the code-behind to the root's own GameObject, so GetComponent on the root
		// reaches it.
		root.GetComponent<iGUICode_Ingame>().TrampolineGO = fireMenGO;

		Obj("WinConditionChecker", 0f, 0f).AddComponent<WinConditionChecker>();

		// Police and Airplane start at x = 22, beyond the 15-unit half-width of the default view.
		// The plane is tilted 30 degrees.
		GameObject police = Obj("Police", 22f, -7f, 0.5f);
		Box<Renderer>(police, 4f, 2f);
		police.AddComponent<tk2dSprite>();
		police.AddComponent<Police>();

		GameObject plane = Obj("Airplane", 22f, 10f, 0.5f);
		plane.transform.eulerAngles = new Vector3(0f, 0f, 30f);
		Clips(plane, "Plane_Fly", 0f, "Plane_Explosion", 1f);
		plane.AddComponent<Airplane>().StreetCollider = streetCollider;

		Clouds();
		GameObject rage = Obj("RageSplinePoolParent", 0f, 0f);
		rage.AddComponent<RageGroup>();
		rage.AddComponent<RageSplinePoolParent>();
	}

	private static void LocalHighscore()
	{
		iGUIRoot root = Gui<iGUICode_LocalHighscore>(
			"ResetContainer: window1; window1: panel2 label1 label2 ResetConfirmButton ResetCancelButton;"
			+ " HighscoresContainer: HighscoresLabel FirstPlaceLabel SecondPlaceLabel ThirdPlaceLabel FourthPlaceLabel FifthPlaceLabel"
			+ " SixthPlaceLabel SeventhPlaceLabel EighthPlaceLabel NinthPlaceLabel TenthPlaceLabel");
		// The reset confirmation stays hidden until ResetScoresButton is clicked, as MenuTests
		// checks.
		root.FindElement("ResetContainer").enabled = false;
	}

	private static void Credits()
	{
		Gui<iGUICode_Credits>(string.Empty);
	}

	private static void HowToPlay()
	{
		Gui<iGUICode_HowToPlay>(string.Empty);
	}

	private static void Test()
	{
		iGUIRoot root = Gui<iGUICode_test>(string.Empty);
		// At 1440x960, which is three times 480x320, the tests expect controlPanelHeight 120 from
		// this 40. They also expect the 120 × 40 and 100 × 30 styles as 360 × 120 and 300 × 90.
		iGUISlidePanel slidePanel = (iGUISlidePanel)Element(root, typeof(iGUISlidePanel), "slidePanel1");
		slidePanel.controlPanelHeight = 40f;
		slidePanel.gameObject.AddComponent<iGUISlidePanelSizeAdjuster>();
	}
}
