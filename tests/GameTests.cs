// One test for each thing the game does, each run through the host example as a user runs it, then the branches those rest on.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Sends standard output into a fresh buffer and runs the host with these steps; Program.Main
	/// resets the static engine first, so each call starts a new scene, and its objects can still
	/// be read once it returns.
	/// </summary>
	static string Run(params string[] args) {
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Main(args);
		return output.ToString();
	}

	/// <summary>
	/// With no moto preference GetInt gives 0, so the host names the prefab jogador_fps and
	/// Instantiate appends (Clone); Find only sees live objects, so this is null once the bike is
	/// hidden.
	/// </summary>
	static GameObject Bike() => GameObject.Find("jogador_fps(Clone)");
	/// <summary>
	/// Reads deslocamento through dynamic from the first MonoBehaviour on the bike, the rider
	/// script the host added.
	/// </summary>
	static float Deslocamento() => ((dynamic)Bike().GetComponent<MonoBehaviour>()).deslocamento;

	[Fact]
	public void MenuShowsPromoAndPlayLoadsSelection() {
		// Each frame is 0.02 s and a log line shows the clock before it advances, so wait 1 covers
		// clocks 0.00 to 0.98, the press frame logs at 1.00 and wait 2 ends on the frame at 3.00.
		var o = Run("menu", "wait 1", "press play", "wait 2");
		Assert.Contains("0.50 shown propaganda", o);
		Assert.Contains("1.00 spawned fade(Clone)", o);
		Assert.Contains("3.00 level menuEscolha loaded", o);
	}

	[Fact]
	public void PromoButtonsOpenTheStoreOrClose() {
		var o = Run("menu", "wait 1", "press carparking", "wait 1");
		Assert.Contains("1.00 page market://details?id=com.norlador.rally.racing opened", o);
		Assert.Contains("2.00 hidden propaganda", o);
		// A second, separate run: closing right after the press is expected in the press frame
		// itself.
		Assert.Contains("1.00 hidden propaganda", Run("menu", "wait 1", "press fecha"));
	}

	[Fact]
	public void CarouselSwapsTenPassesAndOpensTheStore() {
		// Both clicks run before any frame, on every live behaviour that has the method, so the
		// first pause and unpause happen at clock 0.00; the 50 s wait is 2500 frames.
		var o = Run("fase", "click pauseunpause", "click pauseunpause", "wait 50", "click baixarGame");
		Assert.Contains("0.00 shown prop1", o);
		Assert.Contains("4.00 shown prop2", o);
		Assert.Contains("36.00 shown prop2", o);
		// Instantiate adds (Clone) only to the root, so the copied children keep the names prop1
		// and prop2.
		Assert.NotNull(GameObject.Find("prop2"));
		Assert.Null(GameObject.Find("prop1"));
		Assert.Contains("page market://details?id=com.elrevel.sniper.shot.hero opened", o);
	}

	[Fact]
	public void ThirdPersonBikeRidesTiltsAndAccelerates() {
		var o = Run("fase", "tilt 0.5", "wait 0.1", "press acelerador", "wait 1");
		Assert.Contains("0.00 sound motor played", o);
		// The newline joins two log lines, so the sound must stop directly before acelerando is
		// shown, in the same frame.
		Assert.Contains("0.10 sound motor stopped\n0.10 shown acelerando", o);
		// The third argument makes Assert.Equal compare both values rounded to 3 decimals.
		Assert.Equal(0.3f, Deslocamento(), 3);
		Assert.True(Bike().transform.position.x > 0);
		Assert.Equal(10.5f, Bike().transform.position.z, 1);
	}

	[Theory]
	[InlineData("-0.3", "0.04", "left")]
	[InlineData("0.3", "0.04", "rigth")]
	[InlineData("-0.3", "0.02", null)]
	[InlineData("0.1", "0.1", null)]
	public void TiltOnOneSideForTwoFramesLeans(string tilt, string seconds, string lean) {
		// wait 0.04 runs two frames, at clocks 0.00 and 0.02, and wait 0.02 only one, so the lean
		// is expected on the second frame of a one-sided tilt; the 0.1 tilt row expects none even
		// after five frames.
		var o = Run("fase", "tilt " + tilt, "wait " + seconds);
		if (lean == null) Assert.DoesNotContain("animation", o);
		else Assert.Contains("0.02 animation " + lean + " played at speed 1.5", o);
	}

	[Fact]
	public void NothingMovesWhileBateuIsNotFalse() {
		// The preference is set only after five frames have run, and the asserts expect the
		// position reached by then, (0, 0, 0.5), to hold through the later steps.
		var o = Run("fase", "wait 0.1", "bateu=true", "tilt 0.5", "press acelerador", "wait 1");
		Assert.DoesNotContain("shown acelerando", o);
		Assert.Equal(0.1f, Deslocamento());
		Assert.Equal(new Vector3(0, 0, 0.5f).ToString(), Bike().transform.position.ToString());
	}

	[Theory]
	[InlineData("fase", "release", "2")]
	[InlineData("fase", "press freio", "0.4")]
	[InlineData("fps", "press freio", "1")]
	public void SlowingDownStopsAtOneTenth(string scene, string step, string half) {
		Run(scene, "press acelerador", "wait 2.5", step, "wait " + half);
		Assert.InRange(Deslocamento(), 0.28f, 0.32f);
		// Each Run rebuilds the scene, so this call replays the same steps from scratch and adds
		// two waits to read the value once it has settled.
		Run(scene, "press acelerador", "wait 2.5", step, "wait " + half, "wait " + half, "wait 1");
		Assert.InRange(Deslocamento(), 0.09f, 0.1f);
	}

	[Theory]
	[InlineData("fase")]
	[InlineData("fps")]
	public void EachControlStopsTheChangeTheLastOneStarted(string scene) {
		Run(scene, "press acelerador", "wait 1", "release", "wait 0.5", "press acelerador", "wait 0.5");
		Assert.InRange(Deslocamento(), 0.34f, 0.36f);
	}

	[Fact]
	public void FirstPersonBikeAcceleratesAndCrashesIntoTheObstacle() {
		// wait 1.02 is 51 frames, so the press comes at clock 1.00 and one more frame follows.
		var o = Run("fps", "wait 1", "press acelerador", "wait 1.02");
		Assert.Equal(0.3f, Deslocamento(), 3);
		Assert.Contains("animation crash played", o);
		Assert.DoesNotContain("sound motor played", o);
	}

	[Fact]
	public void RoadExtendsAheadAndEnteredPiecesGo() {
		// 10.02 s is 501 frames, the last at clock 10.00, where the first piece is expected to go.
		var o = Run("fase", "wait 10.02");
		Assert.Contains("0.00 spawned terreno2(Clone) at (0.00, 0.00, 20.00)", o);
		// Instantiate appends (Clone) to whatever name it copies, so a piece copied from a copy
		// carries the suffix twice.
		Assert.Contains("spawned terreno2(Clone)(Clone) at (0.00, 0.00, 40.00)", o);
		Assert.Contains("10.00 destroyed terreno", o);
		Assert.Null(GameObject.Find("terreno"));
		Assert.NotNull(GameObject.Find("terreno2(Clone)"));
	}

	[Theory]
	[InlineData(26, 10, "terreno2(Clone)")]
	[InlineData(5, 11, "terreno3(Clone)")]
	[InlineData(21, 21, "terreno3(Clone)")]
	[InlineData(0, 22, "terreno4(Clone)")]
	public void FinalStretchSpawnsThePieceOfItsDraw(int seed, int draw, string piece) {
		// Engine.Reset leaves the random generator alone, so seeding before Run fixes the draw
		// made during the run; the later run at 6.02 s is not reseeded and only checks that the
		// first piece is gone.
		UnityEngine.Random.seed = seed;
		var o = Run("fps", "wait 5.98");
		Assert.Equal(draw, GameObject.Find("terreno").GetComponent<geraCenarioFinal>().escolhaFase);
		// Assert.Single also requires exactly one road piece spawned at clock 0.00.
		Assert.Equal("0.00 spawned " + piece + " at (0.00, 0.00, 20.00)", Assert.Single(o.Split('\n'), l => l.StartsWith("0.00 spawned terreno")));
		Run("fps", "wait 6.02");
		Assert.Null(GameObject.Find("terreno"));
	}

	[Fact]
	public void PauseFreezesAndHidesTheBikeThenResumes() {
		// moto=3 comes before any other step, so it is stored before the host builds the bike as
		// jogador3_fps.
		var o = Run("fase", "moto=3", "wait 0.4", "click pauseunpause");
		Assert.Contains("0.40 spawned ads(Clone)", o);
		Assert.Contains("0.40 sound select played", o);
		Assert.Contains("0.40 shown menuPause", o);
		Assert.Contains("0.40 hidden jogador3_fps(Clone)", o);
		Assert.Equal(0, Time.timeScale);
		o = Run("fase", "wait 0.4", "click pauseunpause", "click pauseunpause");
		Assert.Contains("0.40 hidden menuPause", o);
		Assert.Contains("0.40 shown jogador_fps(Clone)", o);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData("1", "jogador_fps(Clone)")]
	[InlineData("6", "jogador6_fps(Clone)")]
	[InlineData("7", "jogador_fps(Clone)")]
	public void PauseTakesTheBikeOfTheMotoPreference(string moto, string bike) {
		// Ride puts the number in the name only for 2 to 6, so 1 and 7 both give jogador_fps and 6
		// gives jogador6_fps.
		var o = Run("fase", "moto=" + moto, "wait 0.4", "click pauseunpause");
		Assert.Equal(bike, GameObject.Find("pause").GetComponent<pause>().carro.name);
		Assert.Contains("hidden " + bike, o);
	}

	[Theory]
	[InlineData("menu", "level escolha loaded")]
	[InlineData("exitgame", "quit")]
	[InlineData("continuegame", "level final loaded")]
	public void PauseMenuButtons(string button, string effect) {
		var o = Run("fase", "click pauseunpause", "click " + button);
		Assert.Contains("0.00 " + effect, o);
		// Reset sets timeScale back to 1 at the start of each run, so the value read here comes
		// from this run's buttons.
		Assert.Equal(button == "menu" ? 1 : 0, Time.timeScale);
	}

	[Fact]
	public void EndScreenLoadsTheSavedStageOrTheMenu() {
		// All three preferences precede the first other step and are stored before the scene is
		// built; wait 1 lets the load at 0.90 happen within the run.
		var o = Run("final", "fase=2", "view=perto", "bateu=true", "press retry", "wait 1");
		Assert.Equal("false", PlayerPrefs.GetString("bateu"));
		Assert.Contains("0.00 animation loading played", o);
		Assert.Contains("0.00 sound moto played", o);
		Assert.Contains("0.90 level fase2_perto loaded", o);
		Assert.Contains("0.90 level escolha loaded", Run("final", "press menu", "wait 1"));
	}

	[Theory]
	[InlineData("1", "perto", "fase1_perto")]
	[InlineData("1", "longe", "fase1_longe")]
	[InlineData("3", "fps", "fase3_fps")]
	[InlineData("4", "fps", null)]
	public void EndScreenStageAndViewTable(string fase, string view, string level) {
		var o = Run("final", "fase=" + fase, "view=" + view, "press retry", "wait 1");
		// Stage 4 with view fps is expected to load no level at all.
		if (level == null) Assert.DoesNotContain("level", o);
		else Assert.Contains("level " + level + " loaded", o);
	}
}
