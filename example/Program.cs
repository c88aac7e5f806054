// The host's part of the engine: builds the game's two levels as their scenes would, with plain
// placeholder objects, then takes typed commands, feeds input and plays frames.
using System;
using System.Globalization;
using UnityEngine;

public class Program {
	public static void Main (string[] args) {
		// Fixes parsing and formatting to the invariant culture, so "wait 1.5" parses and Show
		// prints 0.50 with a dot whatever the machine's culture; under a comma-decimal culture
		// float.Parse would read the typed numbers differently.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register();
		// Plays the level given as the first argument, or level 0, then one command per input line
		// until input ends or the game quits; the argument must index a level that Register added,
		// so 0 or 1.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>
	/// Clears before adding so that calling it again, as each test restart does, still leaves
	/// exactly two builders; a builder's place in the list is the level number that Engine.Load and
	/// Application.LoadLevel take.
	/// </summary>
	public static void Register () {
		Engine.levels.Clear();
		Engine.levels.Add(delegate { Build(0); });
		Engine.levels.Add(delegate { Build(1); });
	}

	/// <summary>
	/// Every command but show advances the game: click and escape press for one frame, since
	/// Engine.Frame clears both flags at its end, and wait plays 60 frames per second asked,
	/// rounded, so "wait 1.1" plays 66 frames and "wait 0.02" plays one. Waiting stops early once
	/// the game quits; an empty line, an unknown verb or wait without a number prints the usage
	/// line.
	/// </summary>
	public static void Command (string line) {
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		if (verb == "click") {
			// Coordinates are pixels from the bottom-left; without them the click lands at the
			// screen's centre as sized at that moment, e.g. (240, 400) at 480x800 or (400, 640) at
			// 800x1280.
			Input.mousePosition = words.Length > 2 ? new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Input.mouseDown = true;
			Engine.Frame();
		} else if (verb == "escape") {
			Input.escape = true;
			Engine.Frame();
		} else if (verb == "wait" && words.Length > 1) {
			for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
		} else if (verb == "show") {
			foreach (GameObject o in Engine.Live()) Console.WriteLine(Show(o));
		} else {
			Console.WriteLine("commands: click [X Y], escape, wait S, show");
		}
	}

	/// <summary>
	/// It reads sharedMaterial, which after any use of Renderer.material is that renderer's own
	/// copy, so the printed alpha and offset are the values scripts changed; the text part is left
	/// out while the GUIText is disabled.
	/// </summary>
	static string Show (GameObject o) {
		Transform t = o.transform;
		string s = string.Format("{0} {1:0.00} {2:0.00} scale {3:0.00} {4:0.00}", o.name, t.position.x, t.position.y, t.localScale.x, t.localScale.y);
		Renderer r = o.GetComponent<Renderer>();
		if (r != null) s += string.Format(" alpha {0:0.00} offset {1:0.00} {2:0.00}", r.sharedMaterial.color.a, r.sharedMaterial.mainTextureOffset.x, r.sharedMaterial.mainTextureOffset.y);
		exSprite sprite = o.GetComponent<exSprite>();
		if (sprite != null) s += " size " + sprite.width + " " + sprite.height;
		GUIText text = o.GetComponent<GUIText>();
		if (text != null && text.enabled) s += " text " + text.text;
		return s;
	}

	/// <summary>
	/// The GameObject constructor adds the object to the running scene, so everything made here is
	/// in the scene until Engine.Prefab takes it out.
	/// </summary>
	static GameObject Make (string name, string tag, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// A cube of the given side centred on the object; only objects given one here can be hit by a
	/// click.
	/// </summary>
	static Collider Box (GameObject o, float size) {
		Collider c = o.AddComponent<Collider>();
		c.size = new Vector3(size, size, size);
		return c;
	}

	/// <summary>
	/// Each painted object gets its own fresh material with alpha 1, so changing one object's
	/// material does not reach another's.
	/// </summary>
	static GameObject Painted (string name, float x, float y) {
		GameObject o = Make(name, "Untagged", x, y, 0);
		o.AddComponent<Renderer>().sharedMaterial = new Material();
		return o;
	}

	static AudioClip Clip (string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Builds one level's scene in the state its scripts need before their first Awake: every
	/// script field that holds a reference is filled here, and the bird and the objects the shooter
	/// spawns become prefabs, so only their copies appear in play.
	/// </summary>
	static void Build (int level) {
		// The MainCamera tag lets Camera.main find this camera; it sits at z -10, looks along +z
		// and has the stub's half-height of 5, so a click is a ray from there through the objects
		// at z 0.
		GameObject cam = Make("Camera", "MainCamera", 0, 0, -10);
		Camera camera = cam.AddComponent<Camera>();
		cam.AddComponent<exPixelPerfectCamera>().height = 1280;

		GameObject background = Painted("Background", 0, 0);
		background.transform.position = new Vector3(0, 0, 5);
		background.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		background.GetComponent<MeshFilter>().sharedMesh.bounds.extents = new Vector3(5, 0, 5);
		background.GetComponent<Renderer>().sharedMaterial.mainTexture = new Texture();
		background.GetComponent<Renderer>().sharedMaterial.mainTexture.width = 512;
		background.GetComponent<Renderer>().sharedMaterial.mainTexture.height = 1024;
		background.AddComponent<ShiftTexture>().damping = 0.1f;
		background.AddComponent<ImageStretch>().mode = ImageStretchEnum.FitWidthAndHeight;

		GameObject title = Make("Title", "Untagged", 0, 3, 0);
		exSprite sprite = title.AddComponent<exSprite>();
		sprite.renderCamera = camera;
		sprite.element = new exSprite.Element();
		sprite.element.trimRect.width = sprite.width = 300;
		sprite.element.trimRect.height = sprite.height = 100;
		title.AddComponent<ImageStretch>().mode = ImageStretchEnum.FitWidth;

		// At 800x1280 a click at (656, 1152) is viewport (0.82, 0.9), which maps to world x
		// (2*0.82-1)*3.125 = 2 and y (2*0.9-1)*5 = 4, the centre of this box.
		GameObject privacy = Make("PrivacyButton", "Untagged", 2, 4, 0);
		Box(privacy, 1);
		privacy.AddComponent<PrivacyPolicyButton>();

		Make("Finish", "Finish", -4, 0, 0);
		Make("Risa", "Risa", -2, 0, 0);

		GameObject gui = Make("GUI", "GUI", 0, 0, 0);
		Vidas vidas = gui.AddComponent<Vidas>();
		vidas.vida1 = Make("Life1", "Untagged", -2, -4, 0);
		vidas.vida2 = Make("Life2", "Untagged", -1.5f, -4, 0);
		vidas.vida3 = Make("Life3", "Untagged", -1, -4, 0);
		vidas.vida1GASTADA = Make("SpentLife1", "Untagged", -2, -4, 0);
		vidas.vida2GASTADA = Make("SpentLife2", "Untagged", -1.5f, -4, 0);
		vidas.vida3GASTADA = Make("SpentLife3", "Untagged", -1, -4, 0);
		vidas.GetReadyGO = Painted("GetReady", 0, 1);
		vidas.TapGO = Painted("Tap", 0, -1);
		vidas.GameOverGO = Painted("GameOver", 0, 1);
		vidas.ScoreGO = Make("ScorePanel", "Untagged", 0, -10, 0);
		GameObject score = Make("ScoreText", "Untagged", 0, 0.5f, 0);
		vidas.ScoreTextFinal = score.AddComponent<GUIText>();
		score.AddComponent<ScoreAndRecord>();
		GameObject record = Make("RecordText", "Untagged", 0, -0.5f, 0);
		vidas.ScoreTextRecord = record.AddComponent<GUIText>();
		record.AddComponent<ScoreAndRecord>().recordTrueScoreFalse = true;

		// Level 0's bird is tagged BirdCenter and gets wing boxes as children 0.6 to each side, so
		// a shot can hit the middle or a wing; level 1's bird has one larger box and Disparo2 in
		// place of Disparo.
		GameObject bird = Make("Bird", level == 0 ? "BirdCenter" : "Bird", 4, 0, 0);
		bird.AddComponent<MoveBirds>().risa = Clip("risa");
		bird.AddComponent<AudioSource>();
		GameObject shooter = Make("Shooter", "Untagged", 0, 0, -5);
		shooter.AddComponent<AudioSource>();
		if (level == 0) {
			Box(bird, 0.5f);
			Box(Make("LeftWing", "Untagged", 3.4f, 0, 0), 0.5f).transform.parent = bird.transform;
			Box(Make("RightWing", "Untagged", 4.6f, 0, 0), 0.5f).transform.parent = bird.transform;
			Disparo disparo = shooter.AddComponent<Disparo>();
			disparo.birdMuertoPrefab = Engine.Prefab(Make("DeadBird", "Untagged", 0, 0, 0));
			disparo.birdMuertoPrefab.AddComponent<BirdVolando2>().speed = 2;
			disparo.birdVolandoPrefab = Engine.Prefab(Make("FallingBird", "Untagged", 0, 0, 0));
			disparo.birdVolandoPrefab.AddComponent<BirdVolando>().speed = 2;
			disparo.plumasPrefab = Engine.Prefab(Make("Feathers", "Untagged", 0, 0, 0));
			disparo.plumasPrefab.AddComponent<DestroyTime>();
			disparo.shoot = Clip("shoot");
			disparo.matado = Clip("matado");
			disparo.desplumado = Clip("desplumado");
		} else {
			Box(bird, 1);
			Disparo2 disparo2 = shooter.AddComponent<Disparo2>();
			disparo2.birdHuesosPrefab = Engine.Prefab(Make("Bones", "Untagged", 0, 0, 0));
			disparo2.birdHuesosPrefab.AddComponent<DestroyTime>();
			disparo2.matado = Clip("matado");
		}
		SpawnerScript spawner = Make("Spawner", "Untagged", 4, 0, 0).AddComponent<SpawnerScript>();
		// Making the bird a prefab also takes its wing children out of the scene; each copy the
		// spawner makes brings along all components and children added above.
		spawner.birdPrefab = Engine.Prefab(bird);
		spawner.speedInit = -2;
	}
}
