/*
 * The jobs as a player meets them: the example's scene, its frames and its input, with a fixed
 * random seed so that the rounds, and the kicks that score in them, stay the same.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// The random seed is set before the Scene is built, so every test draws the same rounds
	/// whatever ran before it; the 0.1 seconds run before returning means no test starts at bare
	/// construction.
	/// </summary>
	private static Scene Load(int width, int height) {
		UnityEngine.Random.seed = 6;
		Scene scene = new Scene(width, height);
		scene.clocked = false;
		scene.Run(0.1f);
		return scene;
	}

	private static Scene Play(int mode) {
		// The tests pass 1 for sudden death, 2 for time attack and, in
		// BackKeyHandsTheScoresOverAndTheNextGameShowsTheBest, 3 for the three-lives game.
		Scene scene = Load(480, 800);
		scene.New(mode);
		return scene;
	}

	private static string Score(Scene scene) {
		return PartsTests.Digits(scene, "GUI_Texture_score_vaue_");
	}

	/// <summary>
	/// A kick that goes straight between the posts in each of the seed's rounds, and one that
	/// goes wide; then the banner's time, and a tap for the next round.
	/// </summary>
	private static void Kick(Scene scene, bool straight) {
		// The two kicks differ only in Flick's first argument, 0 against 300; the 200, 200 pair is
		// the swipe the other tests make too, while TooShortSwipeKicksNothing swaps one 200 for
		// 40.
		scene.Flick(straight ? 0 : 300, 200, 200);
		scene.Run(3f);
	}

	private static Vector3 Position(string name) {
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void SceneStartShowsGoAndWaitsForTheMenu() {
		// One second after start the "go" word is up and the menu is open, and the kinematic ball
		// shows that nothing moves before a game begins.
		Scene scene = Load(480, 800);
		scene.Run(1f);
		Assert.Equal("go", scene.Shown("GUI_Texture_flick_result"));
		Assert.True(scene.activity.menuShown);
		Assert.True(GameObject.Find("pSphere1").rigidbody.isKinematic);
	}

	[Fact]
	public void NewSuddenDeathGameShowsRoundOneAndTheSavedBest() {
		Scene scene = Load(480, 800);
		// The best is stored before New, so the 12 on the high-score digits comes from the saved
		// preference; the distance pattern accepts any two-digit value from 10 to 49, followed by
		// its font in brackets.
		StatisticsPreference.setSuddenDeathHighScore(12);
		scene.New(1);
		Assert.False(scene.activity.menuShown);
		Assert.Matches("^[1-4][0-9]\\(ARLRDBD24\\)$", scene.Shown("GUI_Text_distance"));
		Assert.Equal("feng_4", scene.Shown("GUI_Texture_wind"));
		Assert.Equal("4(ARLRDBD18)", scene.Shown("GUI_Text_wind"));
		Assert.Equal("0", Score(scene));
		Assert.Equal("12", PartsTests.Digits(scene, "GUI_Texture_High_score_vaue_"));
		Assert.Null(scene.Shown("GUI_Texture_minute"));
	}

	[Fact]
	public void KickBetweenThePostsScoresWithItsBanner() {
		Scene scene = Play(1);
		scene.Flick(0, 200, 200);
		// These checks come straight after Flick with no frames run: the distance and wind
		// readouts hide, and the ball leaves kinematic mode at once.
		Assert.Null(scene.Shown("GUI_Text_distance"));
		Assert.Null(scene.Shown("GUI_Texture_wind"));
		Assert.Null(scene.Shown("GUI_Text_wind"));
		Assert.False(GameObject.Find("pSphere1").rigidbody.isKinematic);
		scene.Run(3f);
		Assert.Contains(scene.Shown("GUI_Texture_flick_result"), new string[] { "good", "great", "perfect" });
		Assert.Contains("| sound great", scene.Line());
		Assert.Equal("1", Score(scene));
		Assert.Equal(1, StatisticsPreference.getSuddenDeathHighScore());
	}

	[Fact]
	public void MissShowsMissedAndDropsTheScore() {
		Scene scene = Play(1);
		// The Tap between the two kicks starts the next round; the miss resets the score to 0 but
		// keeps the best at 1, and both kicks count as flicks while only one counts as a goal.
		Kick(scene, true);
		scene.Tap();
		Kick(scene, false);
		Assert.Equal("missed", scene.Shown("GUI_Texture_flick_result"));
		Assert.Contains("| sound missed", scene.Line());
		Assert.Equal("0", Score(scene));
		Assert.Equal("1", PartsTests.Digits(scene, "GUI_Texture_High_score_vaue_"));
		Assert.Equal(2, StatisticsPreference.getTotalFlick());
		Assert.Equal(1, StatisticsPreference.getTotalGoal());
	}

	[Fact]
	public void TooShortSwipeKicksNothing() {
		Scene scene = Play(1);
		string distance = scene.Shown("GUI_Text_distance");
		// A swipe of 40 instead of 200 leaves the ball kinematic and the round's distance
		// unchanged, and the normal kick that follows still scores 1.
		scene.Flick(0, 40, 200);
		scene.Run(1f);
		Assert.True(GameObject.Find("pSphere1").rigidbody.isKinematic);
		Assert.Equal(distance, scene.Shown("GUI_Text_distance"));
		Kick(scene, true);
		Assert.Equal("1", Score(scene));
	}

	[Fact]
	public void ThreeGoalsInARowShowTheX2PlateAndTheNextGoalGivesTwo() {
		Scene scene = Play(1);
		for (int goal = 1; goal <= 3; goal++) {
			Kick(scene, true);
			Vector3 ball = Position("pSphere1");
			scene.Tap();
			// Each Tap after a goal moves the ball to a new spot and brings back the distance and
			// wind readouts.
			Assert.NotEqual(ball, Position("pSphere1"));
			Assert.NotNull(scene.Shown("GUI_Text_distance"));
			Assert.NotNull(scene.Shown("GUI_Text_wind"));
		}
		Assert.Equal("3", Score(scene));
		Assert.Equal("x2", scene.Shown("Game_plane_score_addition"));
		Kick(scene, true);
		// The fourth goal, after the x2 plate, adds 2, taking the score from 3 to 5.
		Assert.Equal("5", Score(scene));
	}

	[Fact]
	public void WordAnimationHoldsTheRound() {
		Scene scene = Play(1);
		scene.Flick(0, 200, 200);
		// Single engine steps are run until the banner word first appears, so the Tap below lands
		// while the word is still animating and must not start a round.
		while (scene.Shown("GUI_Texture_flick_result") == null) {
			scene.Run(Engine.step);
		}
		scene.Tap();
		Assert.Null(scene.Shown("GUI_Text_distance"));
		scene.Run(1f);
		scene.Tap();
		Assert.NotNull(scene.Shown("GUI_Text_distance"));
	}

	[Fact]
	public void TimeAttackRunsOutAndATapGoesBackToTheMenu() {
		Scene scene = Play(2);
		string time = "GUI_Texture_minute";
		// Five seconds with no kick leave the minute digit at 1.
		Assert.Equal("1", scene.Shown(time));
		scene.Run(5f);
		Assert.Equal("1", scene.Shown(time));
		Kick(scene, true);
		scene.Tap();
		GameObject particle = GameObject.Find("score_particle");
		// The particle is switched off by hand, so its being active after the 60 seconds shows
		// that time-up turned it back on.
		particle.active = false;
		scene.Run(60f);
		Assert.True(particle.active);
		Assert.Equal("000", scene.Shown(time) + scene.Shown("GUI_Texture_second_1") + scene.Shown("GUI_Texture_second_2"));
		Assert.True(scene.activity.featureViewShown);
		Assert.Equal("time_up", scene.Shown("GUI_Textrure_time_up_object"));
		Assert.Equal("1", PartsTests.Digits(scene, "GUI_Texture_Time_up_score_vaue_"));
		scene.Tap();
		Assert.True(scene.activity.menuShown);
		// Index 2 of highScores gets the time-attack score; in sudden death the same check uses
		// index 1.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { scene.activity.highScores[2], scene.activity.highScores[11], scene.activity.highScores[12] });
		scene.New(1);
		Assert.Null(scene.Shown(time));
	}

	[Fact]
	public void TimeAttackMissKeepsTheScore() {
		Scene scene = Play(2);
		Kick(scene, true);
		scene.Tap();
		Kick(scene, false);
		Assert.Equal("missed", scene.Shown("GUI_Texture_flick_result"));
		// Unlike sudden death, a miss in time attack leaves the score at 1.
		Assert.Equal("1", Score(scene));
	}

	[Fact]
	public void TimeAttackNeverDrawsANegativeWind() {
		Scene scene = Load(480, 800);
		for (int game = 0; game < 20; game++) {
			scene.New(2);
			// Back between games returns to the menu, so each New starts a fresh round; 20 games
			// give the seeded generator 20 chances to produce the feng_3 wind texture.
			Assert.NotEqual("feng_3", scene.Shown("GUI_Texture_wind"));
			scene.Back();
		}
	}

	[Fact]
	public void BackKeyHandsTheScoresOverAndTheNextGameShowsTheBest() {
		Scene scene = Play(1);
		Kick(scene, true);
		// featureViewShown is set by hand so that the test can check Back clears it.
		scene.activity.featureViewShown = true;
		scene.Back();
		Assert.True(scene.activity.menuShown);
		Assert.False(scene.activity.featureViewShown);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { scene.activity.highScores[1], scene.activity.highScores[11], scene.activity.highScores[12] });
		Assert.Null(scene.Shown("GUI_Texture_flick_result"));
		scene.New(1);
		Assert.Equal("0", Score(scene));
		Assert.Equal("1", PartsTests.Digits(scene, "GUI_Texture_High_score_vaue_"));
		StatisticsPreference.setTimeAttackHighScore(7);
		scene.Back();
		scene.New(3);
		scene.Back();
		// Back from the three-lives game, which had no kicks, leaves the stored time-attack best
		// at 7 and the three-lives best at 1.
		Assert.Equal(new[] { 7, 1 }, new[] { StatisticsPreference.getTimeAttackHighScore(), StatisticsPreference.getThreeLivesHighScore() });
	}

	[Fact]
	public void CameraFollowsTheBallAndHoldsWhenItHitsTheBar() {
		Scene scene = Play(1);
		Vector3 camera = Position("Main Camera");
		Vector3 sky = Position("Background_Image");
		scene.Flick(0, 200, 200);
		// The camera and the background already move during the Flick call, before any frame is
		// run.
		Assert.NotEqual(camera, Position("Main Camera"));
		Assert.NotEqual(sky, Position("Background_Image"));
		GameObject ball = GameObject.Find("pSphere1");
		// The ball is placed at height 3.1 and z -59.8 and sent back along -z at 10, so the camera
		// keeps its rotation for exactly one step and turns again on the next; the Vector3 and
		// Quaternion stubs define no equality of their own, so these comparisons are exact, field
		// by field.
		ball.transform.position = new Vector3(0, 3.1f, -59.8f);
		ball.rigidbody.velocity = new Vector3(0, 0, -10f);
		Quaternion held = GameObject.Find("Main Camera").transform.rotation;
		scene.Run(Engine.step);
		Assert.Equal(held, GameObject.Find("Main Camera").transform.rotation);
		scene.Run(Engine.step);
		Assert.NotEqual(held, GameObject.Find("Main Camera").transform.rotation);
	}

	[Theory]
	[InlineData(720, 1280, "ARLRDBD32", "ARLRDBD24")]
	[InlineData(480, 800, "ARLRDBD24", "ARLRDBD18")]
	[InlineData(320, 480, "ARLRDBD18", "ARLRDBD16")]
	[InlineData(240, 320, "ARLRDBD16", "ARLRDBD9")]
	public void FontScaleFollowsTheScreen(int width, int height, string distanceFont, string windFont) {
		Scene scene = Load(width, height);
		// Each step down in screen size uses a smaller font for both texts, from 32 and 24 at 720
		// by 1280 down to 16 and 9 at 240 by 320.
		Assert.Equal(distanceFont, GameObject.Find("GUI_Text_distance").guiText.font.name);
		Assert.Equal(windFont, GameObject.Find("GUI_Text_wind").guiText.font.name);
	}

	[Fact]
	public void ScenePiecesStretchFadeScrollAndFollow() {
		Scene scene = Load(960, 1200);
		Rect inset = GameObject.Find("GUI_Textrure_time_up_object").guiTexture.pixelInset;
		// At 960 by 1200 the time-up picture's inset is 800 by 450, the cloud is drawn at alpha
		// 0.4, and the shadow sits exactly 0.15 above the ball.
		Assert.Equal(new Rect(0, 0, 800, 450), inset);
		Assert.Equal(0.4f, GameObject.Find("GUI_Texture_cloud").guiTexture.color.a);
		float offset = GameObject.Find("Background_Image").renderer.material.mainTextureOffset.x;
		scene.New(1);
		Assert.True(GameObject.Find("Background_Image").renderer.material.mainTextureOffset.x > offset);
		Assert.Equal(Position("pSphere1") + Vector3.up * 0.15f, Position("Blob_shadow"));
	}
}
