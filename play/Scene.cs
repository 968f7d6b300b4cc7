/*
 * Scene.Build resets the engine and the game's static state, then creates the whole object tree in
 * an order the scripts depend on. The GUI camera and music come first, then the GUI and Game
 * objects whose components subscribe before data loads, then the car with its windscreen, weapon
 * and camera, then the GUI, the three levels, and last LevelSwitch, the road signs and the road.
 * Small private helpers each add one object or component and return what the caller wires into
 * script fields. Make copies a parent's layer onto each child when the child is created, so
 * everything made under GUI after its layer is set sits on the GUI layer. Script fields are filled
 * here directly, as Unity's inspector would, so each script finds its references already set when
 * its Start runs.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code the objects that Unity's scene would hold: what the scripts look up by name or
/// are handed in fields. Art is blank: a material or texture with just a name. GUI objects are on
/// layer 5, in front of the orthographic "Camera GUI", whose x and y are the screen's offsets from
/// its centre.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Both cameras' masks are built from this bit, and Make spreads it to GUI children because a
	/// child takes its parent's layer when it is created.
	/// </summary>
	const int GuiLayer = 5;
	/// <summary>
	/// Its order is the row order of insectData, because BuildInsect reads both arrays with the
	/// same index; a new type needs a row at the same position.
	/// </summary>
	static readonly InsectType[] insectTypes = { InsectType.Komar, InsectType.Muxa, InsectType.Osa, InsectType.Bug, InsectType.Bee };
	// Health, damage, score, start distance (% of the level) and respawn time of each insect type.
	static readonly int[,] insectData = { { 1, 10, 100, 0, 3 }, { 2, 15, 200, 20, 4 }, { 3, 25, 300, 40, 5 }, { 3, 30, 400, 60, 6 }, { 1, 0, -500, 30, 8 } };
	/// <summary>
	/// Entry i belongs to the bonus type (BonusTypes)i, and the array's length sets how many bonus
	/// objects each level gets.
	/// </summary>
	static readonly float[] bonusValues = { 50, 0, 5, 30, 5, 10, 2, 20, 1 };

	/// <summary>
	/// Empties the world, clears the game's events and statics, and builds the scene, which the
	/// first frame starts.
	/// </summary>
	public static void Build(string dataFolder, int width, int height)
	{
		Engine.Reset();
		// Sets every static non-public field of EventDispatcher to null, so a second Build does
		// not start with what an earlier one left there.
		foreach (FieldInfo field in typeof(EventDispatcher).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
		{
			field.SetValue(null, null);
		}
		// These statics are not cleared by Engine.Reset, so each one is set back by hand; a new
		// static in GameManager or SoundManager needs a line here too.
		GameManager.play = false;
		GameManager.pause = false;
		GameManager.deltaMove = 0;
		GameManager.startPoint = 2000;
		GameManager.car = null;
		GameManager.curLevel = null;
		GameManager.combo = 0;
		GameManager.typeGameOver = 0;
		SoundManager.soundVolume = 0;
		SoundManager.musicVolume = 0;
		SoundManager.curMusic = null;
		// SoundManager's private sounds array is replaced through reflection with 30 empty slots.
		typeof(SoundManager).GetField("sounds", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new GameObject[30]);
		// Whatever the game keeps under persistentDataPath ends up in the folder given on the
		// command line.
		Application.persistentDataPath = dataFolder;
		// Screen size is set before any camera exists; the cameras turn points into pixels from
		// these values.
		Screen.width = width;
		Screen.height = height;

		// The camera sits at z -20000 and the GUI object at -19950. A GUI child's world z is the
		// sum of the offsets along its chain, and Show drops anything whose z relative to this
		// camera is 0 or less. For example, a window at -10 puts its children at -19960, 40 units
		// in front.
		GameObject cameraGUIObject = Make("Camera GUI", null, 0, 0, -20000);
		Camera cameraGUI = cameraGUIObject.AddComponent<Camera>();
		cameraGUI.orthographic = true;
		// The main camera's mask is the complement of this one, so every layer is drawn by exactly
		// one of the two cameras.
		cameraGUI.cullingMask = 1 << GuiLayer;
		GameObject music = Make("Music", null, 0, 0, 0);
		// Both music tracks loop.
		Sound(Make("Music Menu", music.transform, 0, 0, 0), true);
		Sound(Make("Music Game", music.transform, 0, 0, 0), true);

		// ManagerGUI and DataLoader subscribe before GameManager.Start loads the data.
		GameObject gui = Make("GUI", null, 0, 0, -19950);
		gui.layer = GuiLayer;
		ManagerGUI managerGUI = gui.AddComponent<ManagerGUI>();
		GameObject game = Make("Game", null, 0, 0, 0);
		game.AddComponent<DataLoader>();
		game.AddComponent<GameManager>();
		Sound(game, false);
		// The car is built before the GUI, because BuildGUI hangs the speed, distance and score
		// labels and the bars on the car and on its Player.
		Car car = BuildCar(game.transform, cameraGUI);
		BuildGUI(gui.transform, managerGUI, cameraGUI, car);

		// A single blood object, switched off after its renderer is added, is handed to every
		// insect of every level.
		GameObject blood = Make("Blood", null, 0, 0, 0);
		Art(blood, "blood");
		blood.active = false;
		// The levels come before LevelSwitch, whose Start takes their templates out of play.
		GameObject levelSwitch = Make("Level Switch", null, 0, 0, 0);
		// Three levels, the same count as the map paths built in BuildGUI.
		Level[] levels = new Level[3];
		for (int i = 0; i < levels.Length; i++)
		{
			// All levels share the car's Insects child and the same Blood transform.
			levels[i] = BuildLevel(levelSwitch.transform, i, car.transform.FindChild("Insects"), blood.transform);
		}
		levelSwitch.AddComponent<LevelSwitch>().levels = levels;
		// The high-score map gets the same array, so its paths and the levels line up by index.
		managerGUI.windowHighScore.mapPath.levels = levels;

		GameObject roadSigns = Make("Road Signs", null, 0, 0, 0);
		roadSigns.AddComponent<RoadSigns>();
		// One sign per listed type, each with a Post drawn at x 150. Only the Town sign gets a
		// text label.
		foreach (RoadSignType type in new[] { RoadSignType.Komar, RoadSignType.Muxa, RoadSignType.Osa, RoadSignType.Bug, RoadSignType.TwoWay, RoadSignType.Repair, RoadSignType.Zapravka, RoadSignType.Town })
		{
			GameObject sign = Make("Sign " + type, roadSigns.transform, 0, 0, 0);
			sign.AddComponent<RoadSign>().roadSignType = type;
			Art(Make("Post", sign.transform, 150, 0, 0), "sign " + type);
			if (type == RoadSignType.Town) Label("Text", sign.transform, 150, 20, 0, string.Empty);
		}
		GameObject road = Make("Road", null, 0, -1, 1000);
		road.AddComponent<TextureMove>().direct = 1;
		Art(road, "road");
	}

	static Car BuildCar(Transform game, Camera cameraGUI)
	{
		// At x 60 with the main camera 12 above it, the car's view is the only one that draws the
		// non-GUI layers.
		GameObject carObject = Make("Car", game, 60, 0, 0);
		Car car = carObject.AddComponent<Car>();
		car.speedMax = 100;
		car.healthMax = 100;
		car.energyMax = 100;
		car.energyAdd = 5;
		Sound(carObject, true);
		Make("Player", carObject.transform, 0, 0, 0).AddComponent<Player>();
		Make("Insects", carObject.transform, 0, 12, 0);
		GameObject cameraObject = Make("Main Camera", carObject.transform, 0, 12, 0);
		// Camera.mainCamera finds this camera by its tag. Its mask draws every layer except the
		// GUI's.
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>().cullingMask = ~(1 << GuiLayer);
		GameObject trigger = Make("Collider", carObject.transform, 0, 0, 0);
		// The trigger box is 40 wide, 10 high and 60 deep, centred on the car, and CarCollider
		// sits on the same object.
		Box(trigger, 40, 10, 60).isTrigger = true;
		trigger.AddComponent<CarCollider>();
		// Taps on the windscreen, above the steering area at the bottom of the screen.
		GameObject tapArea = Make("Tap Area", carObject.transform, 0, 13.2f, 10);
		tapArea.layer = 12;
		// At y 13.2 the box is 9.4 high, so it spans y 8.5 to 17.9 and x -10 to 10 at z 10. A ray
		// from the main camera at y 12 through the screen's middle therefore crosses it.
		Box(tapArea, 20, 9.4f, 0.1f);
		GameObject cleaner = Make("Cleaner", carObject.transform, 0, 9, 5);
		Art(cleaner, "cleaner");
		// One clip named clean, one second long, played once.
		Clips(cleaner, "clean", 1, WrapMode.Once);
		car.cleaner = cleaner.transform;

		GameObject glassObject = Make("Glass", carObject.transform, 0, 12, 0);
		Glass glass = glassObject.AddComponent<Glass>();
		Sound(glassObject, false);
		// Six crack materials, named by index. Each of the four panes starts with crack 0.
		glass.cracks = new Material[6];
		for (int i = 0; i < glass.cracks.Length; i++)
		{
			glass.cracks[i] = new Material { name = "crack " + i };
		}
		glass.glasses = new MeshRenderer[4];
		for (int i = 0; i < glass.glasses.Length; i++)
		{
			// The panes form a 2 by 2 grid at x ±4 and y ±2, with even indices on the left and the
			// first two on top. For example, index 3 sits at x 4, y -2.
			glass.glasses[i] = Make("Glass " + i, glassObject.transform, i % 2 == 0 ? -4 : 4, i < 2 ? 2 : -2, 6).AddComponent<MeshRenderer>();
			// The setter marks the material as the renderer's own, so reading a pane's material
			// later gives this same crack 0 object rather than a copy.
			glass.glasses[i].material = glass.cracks[0];
		}
		// One damage counter per pane, all starting at 0.
		glass.damageGlasses = new int[4];
		glass.bloodPlane = Make("Blood Plane", glassObject.transform, 0, 0, 0).transform;
		// Crack Over sits 5.5 ahead of the glass and starts switched off.
		GameObject crackOver = Make("Crack Over", glassObject.transform, 0, 0, 5.5f);
		Art(crackOver, "crack over");
		Sound(crackOver, false);
		crackOver.active = false;
		glass.crackOver = crackOver.transform;

		GameObject weaponObject = Make("Weapon", carObject.transform, 0, 0, 0);
		Weapon weapon = weaponObject.AddComponent<Weapon>();
		Sound(weaponObject, false);
		weapon.car = car;
		weapon.energyHit = 10;
		weapon.energyHold = 20;
		weapon.PS = Make("PS", weaponObject.transform, 0, 0, 0);
		weapon.PS.active = false;
		return car;
	}

	static void BuildGUI(Transform gui, ManagerGUI manager, Camera cameraGUI, Car car)
	{
		manager.cameraGUI = cameraGUI;
		GameObject menu = Make("Main Menu", gui, 0, 0, 0);
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		manager.mainMenu = mainMenu;
		mainMenu.buttonPlay = Animated(Button("Play", menu.transform, 0, 100, "Play", "PLAY"));
		mainMenu.buttonHighScore = Animated(Button("High Score", menu.transform, 0, 20, "High score", "HIGH_SCORE"));
		mainMenu.buttonOptions = Animated(Button("Options", menu.transform, 0, -60, "Options", "OPTIONS"));
		// The manager keeps the name button's ButtonSet, while the main menu gets its animated
		// Button.
		manager.buttonName = Button("Name", menu.transform, 0, -140, "Player", "SET_NAME");
		mainMenu.buttonName = Animated(manager.buttonName);

		// The planes sit at z 4 down to 1 under a background at 20, so sky is farthest from the
		// GUI camera and grass nearest. The Komar object at -1 is in front of all of them.
		GameObject background = Make("Dinamic BG", gui, 0, 0, 20);
		DinamicBG dinamicBG = background.AddComponent<DinamicBG>();
		manager.dinamicBG = background;
		dinamicBG.plane0 = Art(Make("Plane 0", background.transform, 0, 0, 4), "sky");
		dinamicBG.plane1 = Art(Make("Plane 1", background.transform, 0, 0, 3), "hills");
		dinamicBG.plane2 = Art(Make("Plane 2", background.transform, 0, 0, 2), "fields");
		dinamicBG.plane3 = Art(Make("Plane 3", background.transform, 0, 0, 1), "grass");
		// At x 1100 the track starts past the right edge of a 1280-wide screen, whose half width
		// is 640.
		dinamicBG.track = Art(Make("Track", background.transform, 1100, -250, 0), "track");
		dinamicBG.speedTrack = -600;
		dinamicBG.komar = Make("Komar", background.transform, 0, 100, -1).transform;
		// Both frames share one spot under Komar.
		dinamicBG.frame1 = Art(Make("Frame 1", dinamicBG.komar, 0, 0, 0), "komar 1");
		dinamicBG.frame2 = Art(Make("Frame 2", dinamicBG.komar, 0, 0, 0), "komar 2");
		dinamicBG.speedKomar = 100;

		GameObject hud = Make("Game GUI", gui, 0, 0, 0);
		manager.gameGUI = hud;
		// At the default 1280 by 750 the screen corners are at ±640, ±375, so HUD items at y 330
		// sit near the top edge.
		ButtonSet pause = Button("Pause", hud.transform, 560, 330, "Pause", "PAUSE");
		car.labelSpeed = Label("Speed", hud.transform, -540, 330, 0, "0 km/h");
		car.labelDistance = Label("Distance", hud.transform, -360, 330, 0, "0 m");
		// FindChild works here only because BuildCar already made the Player child.
		Player player = car.transform.FindChild("Player").GetComponent<Player>();
		player.starsText = Label("Stars", hud.transform, 200, 330, 0, "0");
		player.scoreText = Label("Score", hud.transform, 360, 330, 0, "0");
		car.barHealth = Bar("Health", hud.transform, -540, 290);
		car.barEnergy = Bar("Energy", hud.transform, -540, 260);
		// Art returns the icon's transform, which becomes the parent of a label 30 below it; the
		// same holds for the Shild label.
		car.labelNitro = Label("Nitro Time", Art(Make("Nitro", hud.transform, -100, 250, 0), "nitro"), 0, -30, 0, string.Empty);
		car.labelShild = Label("Shild Time", Art(Make("Shild", hud.transform, 100, 250, 0), "shield"), 0, -30, 0, string.Empty);
		// The steering area carries the car's name, which Car.CheckWell looks for.
		Box(Make("Car", hud.transform, 0, -300, 0), 1280, 150, 1);
		// At z -1 the wheel is one unit nearer the GUI camera than the steering box it overlaps.
		car.well = Art(Make("Well", hud.transform, 0, -300, -1), "wheel");

		GameObject info = Make("Info", gui, 0, 200, -5);
		Clips(info, "TextInfo", 2, WrapMode.Once);
		manager.labelInfo = Label("Text Info", info.transform, 0, 0, 0, string.Empty);
		GameObject flyText = Make("Fly Text", gui, 0, 0, 0);
		// The fly clip sits on the label object, one level below the Fly Text transform that the
		// manager gets.
		Clips(Label("Text", flyText.transform, 0, 0, 0, string.Empty).gameObject, "fly", 2, WrapMode.Once);
		manager.flyText = flyText.transform;

		// Window puts each window at z -10, in front of the HUD.
		manager.windowHighScore = Window<WindowHighScore>("Window High Score", gui);
		Transform window = manager.windowHighScore.transform;
		manager.windowHighScore.usersText = Label("Users", window, -250, 120, 0, string.Empty);
		manager.windowHighScore.scoreText = Label("Scores", window, -100, 120, 0, string.Empty);
		manager.windowHighScore.curUserText = Label("Cur User", window, 100, 120, 0, string.Empty);
		manager.windowHighScore.curScoreText = Label("Cur Score", window, 250, 120, 0, string.Empty);
		MapPath map = Make("Map", window, 0, -150, 0).AddComponent<MapPath>();
		manager.windowHighScore.mapPath = map;
		map.car = car;
		map.mapPath = new Transform[3];
		for (int i = 0; i < map.mapPath.Length; i++)
		{
			// The paths sit at x -200, 0 and 200.
			map.mapPath[i] = Make("Path " + (i + 1), map.transform, -200 + 200 * i, 0, 0).transform;
			// Turned half round z, so that each path runs left to right from its Cube 1.
			for (int c = 1; c <= 2; c++)
			{
				// Cube 1 sits at x -50 and Cube 2 at x 50. Each is 100 wide after scaling, so
				// together they span -100 to 100 with the join at the path's centre.
				Transform cube = Art(Make("Cube " + c, map.mapPath[i], -150 + 100 * c, 0, 0), "path");
				cube.localScale = new Vector3(100, 10, 1);
				cube.localRotation = Quaternion.Euler(0, 0, 180);
			}
		}
		map.flagPoint = Make("Flag Point", map.transform, 0, 0, 0).transform;
		map.flag = Art(Make("Flag", map.transform, 0, 0, 0), "flag");
		map.flagPointEnd = Make("Flag Point End", map.transform, 0, 0, 0).transform;
		map.flagEnd = Art(Make("Flag End", map.transform, 0, 0, 0), "flag end");
		Button("Close", window, 0, -280, "Close", "CLOSE_MAP");

		manager.windowSound = Window<WindowSound>("Window Sound", gui);
		window = manager.windowSound.transform;
		manager.windowSound.soundText = Label("Sound Text", window, 0, 130, 0, string.Empty);
		manager.windowSound.soundSlider = Slider("Sound Slider", window, -100, 80, "SOUND_VOLUME");
		manager.windowSound.musicText = Label("Music Text", window, 0, 30, 0, string.Empty);
		manager.windowSound.musicSlider = Slider("Music Slider", window, -100, -20, "MUSIC_VOLUME");
		Button("Close", window, 0, -150, "Close", "CLOSE_SOUND_PANEL");

		manager.windowPause = Window<WindowPause>("Window Pause", gui);
		window = manager.windowPause.transform;
		// Resume raises the same PAUSE event as the HUD's Pause button.
		Button("Resume", window, 0, 160, "Resume", "PAUSE");
		Button("Restart", window, 0, 80, "Restart", "RESTART");
		Button("Options", window, 0, 0, "Options", "OPTIONS");
		Button("Help", window, 0, -80, "Help", "HELP");
		Button("Main Menu", window, 0, -160, "Main menu", "MAIN_MENU");

		manager.windowHelp = Window<WindowHelp>("Window Help", gui);
		window = manager.windowHelp.transform;
		manager.windowHelp.pages = new Transform[3];
		for (int i = 0; i < manager.windowHelp.pages.Length; i++)
		{
			// All three pages share one spot, with texts Help 1 to Help 3.
			manager.windowHelp.pages[i] = Label("Page " + (i + 1), window, 0, 50, 0, "Help " + (i + 1)).transform;
		}
		manager.windowHelp.buttonPrev = Button("Prev", window, -200, -200, "Prev", "HELP_PREV");
		manager.windowHelp.buttonNext = Button("Next", window, 200, -200, "Next", "HELP_NEXT");

		manager.windowGameOver = Window<WindowGameOver>("Window Game Over", gui);
		WindowGameOver gameOver = manager.windowGameOver;
		window = gameOver.transform;
		gameOver.labelKomar = Label("Komar", window, -200, 150, 0, string.Empty);
		gameOver.labelMuxa = Label("Muxa", window, -200, 110, 0, string.Empty);
		gameOver.labelOsa = Label("Osa", window, -200, 70, 0, string.Empty);
		gameOver.labelBug = Label("Bug", window, -200, 30, 0, string.Empty);
		gameOver.labelDistance = Label("Distance", window, 150, 150, 0, string.Empty);
		gameOver.labelSpeed = Label("Speed", window, 150, 110, 0, string.Empty);
		gameOver.labelAccuracy = Label("Accuracy", window, 150, 70, 0, string.Empty);
		gameOver.labelTotal = Label("Total", window, 150, 30, 0, string.Empty);
		// Half a unit in front of the GUI camera: a window pushed back to z -1 lies behind it and
		// is not drawn. Its own flag stays on, so its Start runs at once and it hides itself.
		GameObject damage = Make("Car Damage", window, 0, -100, -39.5f);
		gameOver.winCarDamage = damage.AddComponent<WindowCarDamage>();
		// At local z -1 each of these labels lies at world -20000.5, which is behind the GUI
		// camera, so Show leaves it out while it stays there.
		gameOver.winCarDamage.window1 = Label("Window 1", damage.transform, 0, 0, -1, "Crashed").transform;
		gameOver.winCarDamage.window2 = Label("Window 2", damage.transform, 0, 0, -1, "Wrecked").transform;
		// Play here raises the same PLAY event as the main menu's Play.
		Button("Play", window, 0, -250, "Play", "PLAY");

		manager.windowGameEnd = Window<WindowGameEnd>("Window Game End", gui);
		manager.windowGameEnd.windowGameOver = gameOver;
		Label("The End", manager.windowGameEnd.transform, 0, 0, 0, "The End");
		// The HUD, the windows and the fly-text template start hidden.
		foreach (Component hidden in new Component[] { hud.transform, flyText.transform, manager.windowHighScore, manager.windowSound, manager.windowPause, manager.windowHelp, gameOver, manager.windowGameEnd })
		{
			// This runs after everything has been built, so every child made above under these
			// objects is switched off too.
			hidden.gameObject.SetActiveRecursively(false);
		}
		// Switches back on only the Car Damage subtree inside the game-over window; the window
		// itself stays off.
		damage.SetActiveRecursively(true);

		Art(Make("GLT", gui, 0, 0, -20), "splash").gameObject.AddComponent<GLT>();
		// FPS sits near the bottom-right corner at the default size.
		LabelSet fps = Label("FPS", gui, 560, -350, 0, "0");
		fps.gameObject.AddComponent<FPS>().labelSet = fps;
		// Only the background scales and only the Pause button moves; the width-only list is empty
		// rather than null.
		Resize resize = Make("Resize", gui, 0, 0, 0).AddComponent<Resize>();
		resize.scaleObjs = new[] { background.transform };
		resize.scaleWidthObjs = new Transform[0];
		resize.moveObjs = new[] { pause.transform };
	}

	static Level BuildLevel(Transform parent, int index, Transform insectsLayer, Transform blood)
	{
		GameObject levelObject = Make("Level " + (index + 1), parent, 0, 0, 0);
		Level level = levelObject.AddComponent<Level>();
		// Each level spans 4000 units, and its checkpoint is the next level's start. For example,
		// index 1 runs from 4000 to 8000.
		level.startPoint = 4000 * index;
		level.checkPoint = 4000 * (index + 1);

		GameObject bonuses = Make("Bonuses", levelObject.transform, 0, 0, 0);
		bonuses.AddComponent<Bonuses>();
		for (int i = 0; i < bonusValues.Length; i++)
		{
			BonusTypes type = (BonusTypes)i;
			GameObject bonusObject = Make(type.ToString(), bonuses.transform, 0, 0, 0);
			Bonus bonus = bonusObject.AddComponent<Bonus>();
			Sound(bonusObject, false);
			bonus.bonusTypes = type;
			bonus.bonusValue = bonusValues[i];
			// A value above 1 is appended to the type name, so 50 gives "<type> +50", while values
			// of 0 or 1 show just the name.
			bonus.bonusValueString = bonusValues[i] > 1 ? type + " +" + bonusValues[i] : type.ToString();
			// Oil and Stone show their info in red; every other bonus shows green.
			bonus.infoColor = type == BonusTypes.Oil || type == BonusTypes.Stone ? Color.red : Color.green;
			bonus.startTime = 0.5f;
			bonus.respawnTime = 0.5f;
			bonus.rnd = 0.1f;
			Art(Make("Box", bonusObject.transform, 0, 0, 0), "bonus " + type).gameObject.AddComponent<Collider>().size = new Vector3(20, 10, 20);
		}

		GameObject insectsObject = Make("Insects", levelObject.transform, 0, 0, 0);
		// Every level's Insects points to the same car child.
		insectsObject.AddComponent<Insects>().insectsLayer = insectsLayer;
		for (int i = 0; i < insectTypes.Length; i++)
		{
			Insect insect = BuildInsect(insectsObject.transform, i);
			insect.blood = blood;
		}

		GameObject roadObjects = Make("RoadObjects", levelObject.transform, 0, 0, 0);
		roadObjects.AddComponent<RoadObjects>();
		// Repair and TwoWay list their body materials. Zapravka has none, has no damage, and its
		// model sits 200 to the side.
		RoadObject("Repair", roadObjects.transform, RoadSignType.Repair, 30, 10, 5, 0, "repair");
		RoadObject("TwoWay", roadObjects.transform, RoadSignType.TwoWay, 1000, 50, 10, 0, "car red", "car blue", "car white");
		RoadObject("Zapravka", roadObjects.transform, RoadSignType.Zapravka, 0, 0, 0, 200);

		GameObject trees = Make("Trees", levelObject.transform, 0, 0, 0);
		trees.AddComponent<Trees>();
		Art(Make("Tree 1", trees.transform, 0, 0, 0), "tree 1");
		Art(Make("Tree 2", trees.transform, 0, 0, 0), "tree 2");
		return level;
	}

	static Insect BuildInsect(Transform parent, int index)
	{
		InsectType type = insectTypes[index];
		GameObject root = Make(type.ToString(), parent, 0, 0, 0);
		Insect insect = root.AddComponent<Insect>();
		insect.type = type;
		// Bee gets no sign. For the others, the InsectType value is cast straight to RoadSignType,
		// which relies on both enums giving each of these names the same number.
		if (type != InsectType.Bee) insect.signType = (RoadSignType)type;
		insect.health = insectData[index, 0];
		insect.damage = insectData[index, 1];
		insect.score = insectData[index, 2];
		insect.startDistance = insectData[index, 3];
		insect.respawnTime = insectData[index, 4];
		insect.textureAttack = new Texture { name = type + " attack" };
		GameObject obj = Make("Obj", root.transform, 0, 0, 0);
		obj.layer = 8;
		Box(obj, 3, 3, 1);
		Sound(obj, true);
		// The fly clip loops every half second; "atack" is a one-second clip played once.
		Clips(obj, "fly", 0.5f, WrapMode.Loop);
		Clips(obj, "atack", 1, WrapMode.Once);
		Art(Make("Model", obj.transform, 0, 0, 0), type.ToString());
		GameObject parts = Make("Parts", obj.transform, 0, 0, 0);
		for (int p = 1; p <= 2; p++)
		{
			Art(Make("Part " + p, parts.transform, 0, 0, 0), type + " part").gameObject.AddComponent<Rigidbody>();
		}
		// One hit clip for each hit that the insect survives.
		insect.hitAnimations = new Animation[insect.health - 1];
		// A health of 3 adds clips hit1 and hit2 and fills an array of two; a health of 1 gives an
		// empty array and no loop.
		for (int h = 1; h < insect.health; h++)
		{
			// Each hit clip is added both to Obj's Animation and to a separate Hit object, and the
			// array holds the Hit objects' Animations.
			Clips(obj, "hit" + h, 0.3f, WrapMode.Once);
			insect.hitAnimations[h - 1] = Clips(Make("Hit " + h, root.transform, 0, 0, 0), "hit" + h, 0.3f, WrapMode.Once);
		}
		return insect;
	}

	static void RoadObject(string name, Transform parent, RoadSignType sign, int damage, float startDistance, float respawnTime, float x, params string[] materials)
	{
		GameObject go = Make(name, parent, 0, 0, 0);
		RoadObject roadObject = go.AddComponent<RoadObject>();
		Sound(go, false);
		roadObject.signType = sign;
		roadObject.damage = damage;
		roadObject.startDistance = startDistance;
		roadObject.respawnTime = respawnTime;
		roadObject.materials = new Material[materials.Length];
		for (int i = 0; i < materials.Length; i++)
		{
			roadObject.materials[i] = new Material { name = materials[i] };
		}
		// The model is offset by x inside the road object, and its 40 by 10 by 40 box is the
		// collider.
		GameObject model = Make("Model", go.transform, x, 0, 0);
		Box(model, 40, 10, 40);
		Art(Make("Body", model.transform, 0, 0, 0), name);
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			// The layer is copied only at creation, so changing a parent's layer later does not
			// reach children made before the change.
			go.layer = parent.gameObject.layer;
		}
		// Set after the parent, so x, y and z are offsets from the parent.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Transform Art(GameObject go, string material)
	{
		// Each call makes a fresh Material, so no two Art objects share one. The transform is
		// returned so callers can nest objects under it or store it in a field.
		go.AddComponent<MeshRenderer>().material = new Material { name = material };
		return go.transform;
	}

	static Collider Box(GameObject go, float x, float y, float z)
	{
		Collider collider = go.AddComponent<Collider>();
		collider.size = new Vector3(x, y, z);
		return collider;
	}

	static void Sound(GameObject go, bool loop)
	{
		go.AddComponent<AudioSource>().loop = loop;
	}

	static Animation Clips(GameObject go, string clip, float length, WrapMode wrapMode)
	{
		// An existing Animation is reused, so several Clips calls on one object collect their
		// clips in it. The first clip added becomes its default.
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { length = length, wrapMode = wrapMode }, clip);
		return animation;
	}

	static T Window<T>(string name, Transform gui) where T : MonoBehaviour, new()
	{
		return Make(name, gui, 0, 0, -10).AddComponent<T>();
	}

	// A label: LabelSet / "Label" with Label / "Text" with TextStroke / "Text Mesh 0".
	static LabelSet Label(string name, Transform parent, float x, float y, float z, string text)
	{
		GameObject go = Make(name, parent, x, y, z);
		LabelSet set = go.AddComponent<LabelSet>();
		set.text = text;
		set.color = Color.white;
		GameObject label = Make("Label", go.transform, 0, 0, 0);
		label.AddComponent<Label>().labelText = Text(label.transform);
		return set;
	}

	static TextStroke Text(Transform parent)
	{
		GameObject go = Make("Text", parent, 0, 0, 0);
		GameObject mesh = Make("Text Mesh 0", go.transform, 0, 0, 0);
		mesh.AddComponent<TextMesh>();
		// Every label's text mesh is drawn with a material named font, which is what Show prints
		// for its path when the text is empty.
		mesh.AddComponent<MeshRenderer>().material = new Material { name = "font" };
		return go.AddComponent<TextStroke>();
	}

	// A button: ButtonSet / "Button" with Button / "BG" (the collider a tap hits) and "Text".
	static ButtonSet Button(string name, Transform parent, float x, float y, string text, string buttonEvent)
	{
		GameObject go = Make(name, parent, x, y, 0);
		ButtonSet set = go.AddComponent<ButtonSet>();
		set.text = text;
		set.color = Color.white;
		set.buttonEvent = buttonEvent;
		GameObject buttonObject = Make("Button", go.transform, 0, 0, 0);
		Button button = buttonObject.AddComponent<Button>();
		// BG sits half a unit farther from the GUI camera than the text, and its 200 by 60 box is
		// 1 deep.
		GameObject bg = Make("BG", buttonObject.transform, 0, 0, 0.5f);
		Box(bg, 200, 60, 1);
		button.buttonBG = bg.transform;
		button.buttonText = Text(buttonObject.transform);
		return set;
	}

	static Button Animated(ButtonSet set)
	{
		// Looks up the "Button" child twice: once to add the clip and once to return its Button
		// component.
		Clips(set.transform.FindChild("Button").gameObject, "Button", 0.5f, WrapMode.Once);
		return set.transform.FindChild("Button").GetComponent<Button>();
	}

	// A bar: BarSet / "Bar" with Bar / "Progress", stretched along x.
	static BarSet Bar(string name, Transform parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y, 0);
		BarSet set = go.AddComponent<BarSet>();
		GameObject barObject = Make("Bar", go.transform, 0, 0, 0);
		set.bar = barObject.AddComponent<Bar>();
		set.bar.progress = Art(Make("Progress", barObject.transform, 0, 0, 0), "bar");
		return set;
	}

	// A slider: SliderSet / "Slider" with Slider / "BG" (its collider, x 0 to length) and "Knob".
	static SliderSet Slider(string name, Transform parent, float x, float y, string sliderEvent)
	{
		GameObject go = Make(name, parent, x, y, 0);
		SliderSet set = go.AddComponent<SliderSet>();
		set.sliderEvent = sliderEvent;
		GameObject sliderObject = Make("Slider", go.transform, 0, 0, 0);
		set.slider = sliderObject.AddComponent<Slider>();
		set.slider.length = 200;
		// Centred at x 100 and 200 long, the BG covers 0 to 200 in slider space. With the slider
		// at x -100, the track spans -100 to 100 in the window.
		GameObject bg = Make("BG", sliderObject.transform, 100, 0, 0.5f);
		Box(bg, 200, 30, 1);
		Art(bg, "slider");
		set.slider.sliderBG = bg.transform;
		// The knob starts at x 0, the track's left end.
		set.slider.sliderButton = Art(Make("Knob", sliderObject.transform, 0, 0, 0), "knob");
		return set;
	}
}
