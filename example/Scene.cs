/*
 * The host's part, as the engine and the activity would play it: builds the scene the game
 * scripts look up (objects by the names they spell, the scripts attached, the inspector values
 * set), hands the activity stand-in to them, runs frames on the engine stand-in, feeds the
 * menu's and the player's input, and tells what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public class Scene {
	public readonly GameActivity activity = new GameActivity();
	/// <summary>
	/// Frames wait for the wall clock; a swipe's frames always do, as its speed is timed by it.
	/// </summary>
	public bool clocked = true;
	private readonly List<GameObject> objects = new List<GameObject>();
	private readonly Stopwatch clock = Stopwatch.StartNew();
	private double due;
	private readonly GameObject door;

	public Scene(int width, int height) {
		Engine.Reset();
		Screen.currentResolution = new Resolution { width = width, height = height };
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new AndroidJavaObject(activity));

		GameObject ball = Add("pSphere1", null);
		ball.transform.position = new Vector3(0.1080629f, 0.1624583f, -40.46546f);
		ball.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		ball.AddComponent<Renderer>().size = new Vector3(0.2f, 0.2f, 0.3f);
		ball.AddComponent<Rigidbody>().isKinematic = true;
		Add("Main Camera", null).AddComponent<Camera>();
		GameObject sky = Add("Background_Image", null);
		sky.AddComponent<Renderer>();
		sky.AddComponent<UVAnimationer>();
		GameObject cloud = Add("GUI_Texture_cloud", null);
		cloud.AddComponent<GUITexture>();
		cloud.AddComponent<CloudAlpha>();
		Add("Blob_shadow", null).AddComponent<BlobShadowController>().target = ball;

		GameObject result = Add("GUI_Texture_flick_result", null);
		result.AddComponent<GUITexture>();
		result.AddComponent<Animation>();
		result.AddComponent<WordAnimation>();
		GameObject timeAttack = Add("GUI_Stuff_time_attack", null);
		timeAttack.AddComponent<Animation>();
		foreach (string digit in new string[] { "GUI_Texture_minute", "GUI_Texture_second_1", "GUI_Texture_second_2" }) {
			Add(digit, timeAttack).AddComponent<GUITexture>();
		}
		Add("GUI_Texture_high_score_object", null).AddComponent<Animation>();
		Add("score_particle", null);
		GameObject score = Add("GUI_Texture_score_object", null);
		score.AddComponent<Animation>();
		score.AddComponent<ScoreAnimation>();
		GameObject textStuff = Add("GameObject_Text_Stuff", null);
		Digits("GUI_Texture_score_vaue_", textStuff);
		Digits("GUI_Texture_High_score_vaue_", textStuff);
		GameObject timeUp = Add("GUI_Textrure_time_up_object", null);
		timeUp.AddComponent<Animation>();
		GUITexture board = timeUp.AddComponent<GUITexture>();
		board.texture = Resources.Load("game/time_up") as Texture2D;
		board.pixelInset = new Rect(-200, -150, 400, 300);
		timeUp.AddComponent<ImageScale>();
		Digits("GUI_Texture_Time_up_score_vaue_", timeUp);
		Digits("GUI_Texture_Time_up_High_score_vaue_", timeUp);
		Add("Game_anim_ball_goal", null).AddComponent<Animation>();
		Add("Game_plane_score_addition", null).AddComponent<Renderer>();
		Text("GUI_Text_distance", "fonts/ARLRDBD24");
		Add("GUI_Texture_wind", null).AddComponent<GUITexture>();
		Text("GUI_Text_wind", "fonts/ARLRDBD18");

		door = Add("Goal_door", null);
		door.transform.position = new Vector3(-0.025f, 3.1f, -60f);
		door.AddComponent<Renderer>().size = new Vector3(5f, 0.1f, 0.1f);
		door.AddComponent<AudioSource>();
		door.AddComponent<GoalDoorCollisionDector>();
		GameSceneManager manager = door.AddComponent<GameSceneManager>();
		manager.goodSound = Clip("good");
		manager.greatSound = Clip("great");
		manager.perfectSound = Clip("perfect");
		manager.missSound = Clip("missed");
		manager.flickBallSound = Clip("flick");
	}

	private GameObject Add(string name, GameObject parent) {
		GameObject o = parent == null ? new GameObject(name) : new GameObject(name, parent);
		objects.Add(o);
		return o;
	}

	private void Digits(string prefix, GameObject parent) {
		for (int i = 1; i <= 3; i++) {
			Add(prefix + i, parent).AddComponent<GUITexture>();
		}
	}

	private void Text(string name, string font) {
		GameObject o = Add(name, null);
		o.AddComponent<GUIText>().font = Resources.Load(font, typeof(Font)) as Font;
		o.AddComponent<FontScale>();
	}

	private static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// One frame; a paced one first waits until its time on the wall clock has come.
	/// </summary>
	private void Frame(bool paced) {
		if (paced) {
			double wait = due - clock.Elapsed.TotalMilliseconds;
			if (wait > 0) {
				Thread.Sleep((int)wait);
			} else {
				due = clock.Elapsed.TotalMilliseconds;
			}
			due += Engine.step * 1000;
		}
		Engine.Frame();
	}

	public void Run(float seconds) {
		for (int i = 0; i < (int)Math.Round(seconds / Engine.step); i++) {
			Frame(clocked);
		}
	}

	private void Touch(TouchPhase phase, Vector2 position, bool paced) {
		Input.touches = new Touch[] { new Touch { fingerId = 0, position = position, phase = phase } };
		Frame(paced);
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The menu picks the mode and asks for a new game.
	/// </summary>
	public void New(int mode) {
		activity.gameModel = mode;
		activity.newGame = true;
		Run(0.1f);
	}

	/// <summary>
	/// A touch from the lower middle of the screen that moves dx, dy pixels and lifts after ms.
	/// </summary>
	public void Flick(float dx, float dy, int ms) {
		Vector2 start = new Vector2(Screen.currentResolution.width / 2f, Screen.currentResolution.height / 4f);
		Vector2 move = new Vector2(dx, dy);
		double began = clock.Elapsed.TotalMilliseconds;
		Touch(TouchPhase.Began, start, true);
		for (double t; (t = clock.Elapsed.TotalMilliseconds - began) < ms; ) {
			Touch(TouchPhase.Moved, start + move * (float)(t / ms), true);
		}
		Touch(TouchPhase.Ended, start + move, true);
		Run(0.1f);
	}

	public void Tap() {
		Vector2 spot = new Vector2(Screen.currentResolution.width / 2f, Screen.currentResolution.height / 2f);
		Touch(TouchPhase.Began, spot, clocked);
		Touch(TouchPhase.Ended, spot, clocked);
		Run(0.1f);
	}

	public void Back() {
		Input.keyDown = KeyCode.Escape;
		Frame(clocked);
		Run(0.1f);
	}

	/// <summary>
	/// What an active object shows: a GUI texture's or a material's texture name, or a GUI text's
	/// text and font; null when it is inactive or shows nothing.
	/// </summary>
	public string Shown(string name) {
		GameObject o = GameObject.Find(name);
		if (o == null) {
			return null;
		}
		if (o.guiText != null) {
			return o.guiText.text + "(" + (o.guiText.font == null ? "" : o.guiText.font.name) + ")";
		}
		Texture texture = o.guiTexture != null ? o.guiTexture.texture : o.renderer != null ? o.renderer.material.mainTexture : null;
		return texture == null ? null : texture.name;
	}

	/// <summary>
	/// One line: what each active object shows, by name, then what the activity shows and the
	/// sound played since the last line.
	/// </summary>
	public string Line() {
		List<string> parts = new List<string>();
		foreach (GameObject o in objects) {
			string shown = Shown(o.name);
			if (shown != null) {
				parts.Add(o.name + "=" + shown);
			}
		}
		if (activity.menuShown) {
			parts.Add("| menu");
		}
		if (activity.featureViewShown) {
			parts.Add("| feature view");
		}
		if (activity.highScores.Count > 0) {
			parts.Add("| setHighScore");
			foreach (KeyValuePair<int, int> score in activity.highScores) {
				parts.Add(score.Key + ":" + score.Value);
			}
		}
		AudioSource audio = door.audio;
		if (audio.isPlaying) {
			parts.Add("| sound " + audio.clip.name);
			audio.isPlaying = false;
		}
		return string.Join(" ", parts);
	}
}
