/*
 * Registers one builder per scene name in Host.scenes and builds each scene in code by creating
 * objects and adding the game's scripts, wiring the references a scene file would hold. Fill gives
 * a script its missing component and GameObject fields as child objects. The three speech scenes
 * share Manager, which also registers the two bubble prefabs under Resources paths before it makes
 * the camera and the SpeechManager.
 */
using System.Reflection;
using UnityEngine;

// The game's scenes, built in code as the engine would load them from scene files.
public static class Scenes
{
	public static void Register()
	{
		// GameGUI's Start marks the game started and loads MainMenu, so starting here leads
		// straight into the menu.
		Host.scenes["startGame"] = () => Make("GameGUI").AddComponent<GameGUI>();
		Host.scenes["MainMenu"] = MainMenu;
		Host.scenes["ChooseLevel"] = ChooseLevel;
		Host.scenes["GameScene"] = GameScene;
		Host.scenes["SpeechTest"] = SpeechTest;
		Host.scenes["RandomSpeech"] = RandomSpeech;
		Host.scenes["BubbleWizard"] = BubbleWizard;
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var o = new GameObject(name);
		// A null parent keeps the object a root.
		o.transform.parent = parent;
		return o;
	}

	static void MainMenu()
	{
		Make("MainMenu").AddComponent<MainMenu>();
		GameObject title = Make("Title Camera"), credits = Make("Credits Camera");
		title.AddComponent<Camera>();
		credits.AddComponent<Camera>();
		// Back hangs under the credits camera, and both it and Credits hold the same two cameras
		// to switch between.
		var back = Make("Back", credits.transform).AddComponent<ReturnFromCredits>();
		back.creditsCamera = credits;
		back.titleCamera = title;
		Make("Classic").AddComponent<GotoChooseLevel>();
		Make("Relax").AddComponent<GotoRelax>();
		Make("Rush").AddComponent<GotoRush>();
		var toCredits = Make("Credits").AddComponent<GotoCredits>();
		toCredits.creditsCamera = credits;
		toCredits.titleCamera = title;
		Make("Web").AddComponent<GotoWeb>();
		Truck();
		Make("Wall").AddComponent<carStopper>();
		// The rotator turns by 2 about y.
		Make("Rotator").AddComponent<ObjectRotator>().mySpeed = new Vector3(0, 2, 0);
	}

	// The title's truck mascot, on its wheels, with a face for each state 0 to 4.
	static void Truck()
	{
		GameObject truck = Make("IceCreamTruck");
		truck.transform.localPosition = new Vector3(0, 0.3f, 0);
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AudioSource>();
		var control = truck.AddComponent<IceCreamTruck_control>();
		// Fill has to run first: it creates nose, the wheel colliders and the other unset
		// references used on the next lines.
		Fill(control);
		control.nose.AddComponent<Renderer>();
		control.noseMaterials = new[] { new Material { name = "nose off" }, new Material { name = "nose on" } };
		control.carhitClips = new[] { Clip("carhit1"), Clip("carhit2") };
		control.states = new Vector4[5];
		control.lipStates = new Vector3[5];
		control.eyeStates = new Vector2[5];
		for (int face = 0; face < 5; face++)
		{
			// Every face value scales linearly with the index, e.g. face 2 gives (8, -8, 0.1,
			// -0.1), lips (0.04, -0.04, 0.02) and eyes (20, -10).
			control.states[face] = new Vector4(face * 4, -face * 4, face * 0.05f, -face * 0.05f);
			control.lipStates[face] = new Vector3(face * 0.02f, -face * 0.02f, face * 0.01f);
			control.eyeStates[face] = new Vector2(face * 10, -face * 5);
		}
		// isGrounded is a plain field on these wheel colliders, so all four are marked grounded by
		// hand.
		control.wheelCollider_FL.isGrounded = control.wheelCollider_FR.isGrounded = true;
		control.wheelCollider_BL.isGrounded = control.wheelCollider_BR.isGrounded = true;
	}

	// Gives each unset object reference of the script its own child object named after the field, as a scene file would.
	static void Fill(MonoBehaviour script)
	{
		// Only public instance fields are filled.
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType);
			// Fields that already have a value, and fields that are neither a Component nor a
			// GameObject, are left alone.
			if (f.GetValue(script) != null || !isComponent && f.FieldType != typeof(GameObject)) continue;
			GameObject child = Make(f.Name, script.transform);
			// A GameObject field takes the child itself, a Transform field takes the child's own
			// transform rather than adding a second one, and any other component type is added to
			// the child.
			object value = !isComponent ? child : f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType);
			// Each filled audio source gets a one-second clip named after its field.
			if (value is AudioSource source) source.clip = Clip(f.Name);
			f.SetValue(script, value);
		}
	}

	static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

	static void ChooseLevel()
	{
		// Muffin1 to Muffin3 carry levels 1 to 3.
		for (int level = 1; level <= 3; level++) Make("Muffin" + level).AddComponent<MuffinScript>().level = level;
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}

	static void GameScene()
	{
		Make("Levels").AddComponent<ReturnToChooseLevel>();
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}

	static void SpeechTest()
	{
		Manager();
		Make("Tester").AddComponent<SpeechTester>().speechHolder = Make("Holder").transform;
	}

	static void RandomSpeech()
	{
		SpeechManager manager = Manager();
		var look = manager.cam.gameObject.AddComponent<LookOverCamera>();
		look.cameraTransform = manager.camT;
		look.target = Make("Target").transform;
		look.speed = 20;
		look.offset = new Vector3(0, 5, 20);
		look.lookOffset = new Vector3(0, 1, 0);
		for (int i = 1; i <= 3; i++)
		{
			var speaker = Make("Speaker" + i).AddComponent<RandomSpeaker>();
			// With i from 1 to 3 the speakers stand at x -4, 0 and 4.
			speaker.transform.localPosition = new Vector3(i * 4 - 8, 1, 0);
			speaker.speechHolder = speaker.transform;
		}
		Make("Spawner").AddComponent<EntitySpawner>().entity = Make("Cube");
	}

	static void BubbleWizard()
	{
		var wizard = Make("Wizard").AddComponent<BubbleWidthWizard>();
		wizard.manager = Manager();
		wizard.speechHolder = Make("Holder").transform;
		wizard.gage = new[] { new GUIStyle { fixedWidth = 100 }, new GUIStyle { fixedWidth = 100 } };
	}

	// The speech manager, its camera away from the origin looking at it, and the skin's bubble prefabs.
	static SpeechManager Manager()
	{
		// The empty suffix registers the plain bubble and " x2" the one at double scale.
		Bubble(string.Empty, 1);
		Bubble(" x2", 2);
		GameObject camera = Make("Main Camera");
		camera.transform.localPosition = new Vector3(0, 5, -20);
		// The camera at (0, 5, -20) is turned to face the origin, where the speakers stand.
		camera.transform.LookAt(Vector3.zero);
		var manager = Make("Speech Manager").AddComponent<SpeechManager>();
		manager.cam = camera.AddComponent<Camera>();
		manager.camT = camera.transform;
		manager.helperSkin = new GUISkin();
		manager.helperSkin.label.lineHeight = 16;
		manager.skin = BubbleSkin.White;
		manager.textColor = Color.white;
		manager.fontName = "Bubble Font";
		manager.visibleRange = 30;
		manager.newLineChar = "#";
		manager.fadeInDuration = manager.fadeOutDuration = 0.25f;
		manager.heightRevision = 2;
		return manager;
	}

	// A bubble prefab: the text, and under it the top that Speech sizes and the bottom pointer, which
	// Print leaves hidden.
	static void Bubble(string size, int scale)
	{
		// Resources.Add takes the bubble and its children out of the scene, so the prefab itself
		// gets no messages and only its copies run.
		GameObject bubble = Make("Bubble"), text = Make("Text", bubble.transform);
		var speech = bubble.AddComponent<Speech>();
		speech.selfTransform = bubble.transform;
		speech.@object = text;
		speech.@string = text.AddComponent<GUIText>();
		// All sizes scale, e.g. at scale 2 the top inset is (0, 32, 0, 48) and the bottom (-16, 0,
		// 32, 32).
		speech.gui = new[] { Texture("Top", text, new Rect(0, 16 * scale, 0, 24 * scale)), Texture("Bottom", text, new Rect(-8 * scale, 0, 16 * scale, 16 * scale)) };
		Resources.Add($"2D/Skin/{BubbleSkin.White}/Bubble{size}", bubble);
	}

	static GUITexture Texture(string name, GameObject parent, Rect inset)
	{
		var texture = Make(name, parent.transform).AddComponent<GUITexture>();
		texture.pixelInset = inset;
		texture.color = new Color(1, 1, 1, 0.9f);
		return texture;
	}
}
