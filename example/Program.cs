// The host example: does the engine's part for one scene of the game on the stand-in engine.
// It builds the scene's objects in code, wired as the inspector would wire them, then plays the steps:
//   dotnet run --project example -- SCENE STEP...
// Scenes: menu, fase, fps, final. Steps: "wait S", "press TAG", "release", "tilt X", "click METHOD", KEY=VALUE.
// Preferences given before the first other step are stored before the scene is built, as the selection screens do.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main(string[] args) {
		if (args.Length == 0) {
			Console.WriteLine("usage: dotnet run --project example -- SCENE STEP...");
			return;
		}
		Engine.Reset();
		bool built = false;
		foreach (var step in args.Skip(1)) {
			if (!built && !step.Contains('=')) built = Build(args[0]);
			Step(step);
		}
		if (!built) Build(args[0]);
	}

	static void Step(string step) {
		var words = step.Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		bool number = float.TryParse(arg, out var x);
		if (words[0] == "wait" && number) Engine.Play(x);
		else if (words[0] == "tilt" && number) Input.acceleration = new Vector3(x, 0, 0);
		else if (words[0] == "press" && Engine.Live<Transform>().FirstOrDefault(t => t.tag == arg) is Transform target) {
			Input.mousePosition = target.position;
			Input.buttonDown = true;
			Engine.Frame();
		}
		else if (step == "release") {
			Input.buttonUp = true;
			Engine.Frame();
		}
		else if (words[0] == "click" && Engine.Live<MonoBehaviour>().Where(b => b.GetType().GetMethod(arg, Type.EmptyTypes) != null).ToList() is { Count: > 0 } scripts)
			foreach (var b in scripts) b.GetType().GetMethod(arg, Type.EmptyTypes).Invoke(b, null);
		else if (step.Split('=') is [var key, var value]) PlayerPrefs.SetString(key, value);
		else Console.WriteLine("bad step: " + step);
		foreach (var r in Engine.Live<Rigidbody>()) Console.WriteLine("     " + r.gameObject.name + " at " + r.transform.position);
	}

	static bool Build(string scene) {
		new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		if (scene == "menu") {
			var m = new GameObject("menu").AddComponent<menu>();
			m.fade = new GameObject("fade");
			Engine.Prefab(m.fade);
			m.propaganda = new GameObject("propaganda");
			Button("play", 0, -3);
			Button("carparking", -2, 2).transform.parent = m.propaganda.transform;
			Button("fecha", 2, 2).transform.parent = m.propaganda.transform;
			m.propaganda.SetActive(false);
		}
		else if (scene == "final") {
			var f = new GameObject("final").AddComponent<final_cena>();
			f.gameObject.AddComponent<AudioSource>();
			f.telaLoading = new GameObject("telaLoading");
			f.telaLoading.AddComponent<Animation>().AddClip("loading");
			f.motoSom = new AudioClip { name = "moto" };
			f.sceneLoader = new GameObject("sceneLoader");
			f.sceneLoader.AddComponent<sceneLoader>();
			Button("retry", -2, 0);
			Button("menu", 2, 0);
		}
		else if (scene == "fase" || scene == "fps") Ride(scene == "fps");
		else Console.WriteLine("bad scene: " + scene);
		return true;
	}

	// The bike is spawned from the prefab of the "moto" preference, as the full game does.
	static void Ride(bool fps) {
		int moto = PlayerPrefs.GetInt("moto");
		var prefab = Box("jogador" + (moto > 1 && moto < 7 ? moto.ToString() : "") + "_fps", "jogador", 0, new Vector3(1, 1, 1), false);
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<AudioSource>().clip = new AudioClip { name = "motor" };
		var animation = prefab.AddComponent<Animation>();
		foreach (var clip in fps ? new[] { "crash" } : new[] { "left", "rigth" }) animation.AddClip(clip);
		dynamic rider = fps ? (dynamic)prefab.AddComponent<movimentoFP>() : prefab.AddComponent<movimentoPlayer>();
		rider.speed = 10f;
		rider.deslocamento = 0.1f;
		rider.deslocamentoMaximo = 0.5f;
		rider.acelerando = new GameObject("acelerando");
		rider.acelerando.SetActive(false);
		rider.freiando = new AudioClip { name = "freio" };
		Engine.Prefab(prefab);
		var bike = (GameObject)Object.Instantiate(prefab, new Vector3(0, 0, 0), default);
		Button("acelerador", 100, 0);
		Button("freio", 102, 0);

		// The first road piece stands in the scene; the others are prefabs of the same make.
		var pieces = new GameObject[fps ? 4 : 2];
		var posGer = new GameObject[pieces.Length];
		for (int i = 0; i < pieces.Length; i++) {
			pieces[i] = Box(i == 0 ? "terreno" : "terreno" + (i + 1), "Untagged", 0, new Vector3(10, 4, 20), true);
			posGer[i] = new GameObject("posGer");
			posGer[i].transform.position = new Vector3(0, 0, 20);
			posGer[i].transform.parent = pieces[i].transform;
		}
		for (int i = 0; i < pieces.Length; i++) {
			dynamic road = fps ? pieces[i].AddComponent<geraCenarioFinal>() : pieces[i].AddComponent<geraCenario>();
			road.posGer = posGer[i];
			road.terreno2 = pieces[1];
			if (fps) {
				road.terreno3 = pieces[2];
				road.terreno4 = pieces[3];
			}
			if (i > 0) Engine.Prefab(pieces[i]);
		}
		if (fps) Box("obs", "obs", 10, new Vector3(1, 1, 1), true);

		var p = new GameObject("pause").AddComponent<pause>();
		p.gameObject.AddComponent<AudioSource>();
		p.menuPause = new GameObject("menuPause");
		p.menuPause.SetActive(false);
		p.carro = bike;
		p.select = new AudioClip { name = "select" };
		p.ads = new GameObject("ads");
		var ads = p.ads.AddComponent<propagandaMenor>();
		ads.prop1 = new GameObject("prop1");
		ads.prop2 = new GameObject("prop2");
		ads.prop1.transform.parent = ads.prop2.transform.parent = p.ads.transform;
		Engine.Prefab(p.ads);
		ads.prop1.SetActive(false);
		ads.prop2.SetActive(false);
	}

	static GameObject Box(string name, string tag, float z, Vector3 size, bool trigger) {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(0, 0, z);
		var c = o.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = trigger;
		return o;
	}

	// A button of the screen, away from the road.
	static GameObject Button(string tag, float x, float y) {
		var o = new GameObject(tag) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<Collider>();
		return o;
	}
}
