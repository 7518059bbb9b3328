using System.Reflection;
using UnityEngine;

// The game's scenes, built in code as the engine would load them from scene files.
public static class Scenes
{
	public static void Register()
	{
		Host.scenes["startGame"] = () => Make("GameGUI").AddComponent<GameGUI>();
		Host.scenes["MainMenu"] = MainMenu;
		Host.scenes["ChooseLevel"] = ChooseLevel;
		Host.scenes["GameScene"] = GameScene;
	}

	static GameObject Make(string name, Transform parent = null)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		return o;
	}

	static void MainMenu()
	{
		Make("MainMenu").AddComponent<MainMenu>();
		GameObject title = Make("Title Camera"), credits = Make("Credits Camera");
		title.AddComponent<Camera>();
		credits.AddComponent<Camera>();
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
		Fill(control);
		control.nose.AddComponent<Renderer>();
		control.noseMaterials = new[] { new Material { name = "nose off" }, new Material { name = "nose on" } };
		control.carhitClips = new[] { Clip("carhit1"), Clip("carhit2") };
		control.states = new Vector4[5];
		control.lipStates = new Vector3[5];
		control.eyeStates = new Vector2[5];
		for (int face = 0; face < 5; face++)
		{
			control.states[face] = new Vector4(face * 4, -face * 4, face * 0.05f, -face * 0.05f);
			control.lipStates[face] = new Vector3(face * 0.02f, -face * 0.02f, face * 0.01f);
			control.eyeStates[face] = new Vector2(face * 10, -face * 5);
		}
		control.wheelCollider_FL.isGrounded = control.wheelCollider_FR.isGrounded = true;
		control.wheelCollider_BL.isGrounded = control.wheelCollider_BR.isGrounded = true;
	}

	// Gives each unset object reference of the script its own child object named after the field, as a scene file would.
	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields())
		{
			bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType);
			if (f.GetValue(script) != null || !isComponent && f.FieldType != typeof(GameObject)) continue;
			GameObject child = Make(f.Name, script.transform);
			object value = !isComponent ? child : f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType);
			if (value is AudioSource source) source.clip = Clip(f.Name);
			f.SetValue(script, value);
		}
	}

	static AudioClip Clip(string name) => new AudioClip { name = name, length = 1 };

	static void ChooseLevel()
	{
		for (int level = 1; level <= 3; level++) Make("Muffin" + level).AddComponent<MuffinScript>().level = level;
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}

	static void GameScene()
	{
		Make("Levels").AddComponent<ReturnToChooseLevel>();
		Make("Menu").AddComponent<ReturnToMainMenu>();
	}
}
