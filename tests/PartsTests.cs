/*
 * The game's parts on their own: the round generators, the score managers' digit drawing, the
 * countdown, the spring and the texture caches. Those that find scene objects build the
 * example's scene first.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartsTests {
	[Fact]
	public void RoundGeneratorsStayInTheirRanges() {
		// Each mode draws 2000 rounds with no fixed seed: the offset's size can exceed neither the
		// distance nor 25, and the wind's lower bound is -3 in mode 1 and 0 in mode 2.
		foreach (int mode in new int[] { 1, 2 }) {
			Rule rule = Rule.createRule(mode);
			int minWind = 0;
			for (int i = 0; i < 2000; i++) {
				RuleData round = rule.getRuleData();
				Assert.InRange(round.distance, 10, 40);
				Assert.InRange(Math.Abs(round.offset), 0, Math.Min(round.distance, 25));
				Assert.InRange(round.wind_speed, mode == 1 ? -3 : 0, 7);
				minWind = Math.Min(minWind, round.wind_speed);
			}
			// minWind starts at 0, so it only drops below zero if a negative wind was drawn; mode
			// 1 must draw one and mode 2 must not.
			Assert.Equal(mode == 1, minWind < 0);
		}
	}

	public static string Digits(Scene scene, string prefix) {
		// Unused digit slots read null, which concatenates as an empty string, so a score of 47
		// reads "47" and not "047".
		return scene.Shown(prefix + 1) + scene.Shown(prefix + 2) + scene.Shown(prefix + 3);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void ScoreManagersDrawThreeDigits(int mode) {
		Scene scene = new Scene(480, 800);
		GameStuffContainer container = new GameStuffContainer();
		BaseStuffManager manager = mode == 1 ? new SuddenDeathSceneManager(container) : new TimeAttackSceneManager(container);
		foreach (int score in new int[] { 0, 47, 305, 1234 }) {
			manager.currentScore = score;
			manager.highScore = score;
			manager.freshScore();
			// 1234 reads "234", only its last three digits, on both the score and the time-up
			// best.
			string expected = score > 999 ? "234" : score.ToString();
			Assert.Equal(expected, Digits(scene, "GUI_Texture_score_vaue_"));
			Assert.Equal(expected, Digits(scene, "GUI_Texture_Time_up_High_score_vaue_"));
		}
	}

	[Fact]
	public void SuddenDeathMissDropsTheScoreAndKeepsTheBest() {
		Scene scene = new Scene(480, 800);
		SuddenDeathSceneManager manager = new SuddenDeathSceneManager(new GameStuffContainer());
		manager.onGoal(12);
		// After onGoal(12) and onMissed, the score reads 0 while the best and the saved preference
		// keep 12; both calls count as flicks, only the first as a goal.
		manager.onMissed();
		Assert.Equal("0", Digits(scene, "GUI_Texture_score_vaue_"));
		Assert.Equal("12", Digits(scene, "GUI_Texture_High_score_vaue_"));
		Assert.Equal(12, StatisticsPreference.getSuddenDeathHighScore());
		Assert.Equal(2, StatisticsPreference.getTotalFlick());
		Assert.Equal(1, StatisticsPreference.getTotalGoal());
	}

	[Fact]
	public void TimerCountsDownFromAMinute() {
		Scene scene = new Scene(480, 800);
		Timer timer = new Timer();
		Func<string> shown = () => scene.Shown("GUI_Texture_minute") + scene.Shown("GUI_Texture_second_1") + scene.Shown("GUI_Texture_second_2");
		Assert.Equal("100", shown());
		// begin leaves the clock paused, so the 30 seconds change nothing; only after
		// setPause(false) do the 14.5 and 0.2 seconds leave 45.3 seconds, shown as 045.
		timer.begin();
		timer.elapse(30f);
		Assert.Equal("100", shown());
		timer.setPause(false);
		timer.elapse(14.5f);
		timer.elapse(0.2f);
		Assert.Equal("045", shown());
		Assert.False(timer.isTimeOut());
		// A further 50 seconds stops the clock at 000 instead of going below it, and a fresh begin
		// clears the time-out.
		timer.elapse(50f);
		Assert.Equal("000", shown());
		Assert.True(timer.isTimeOut());
		timer.begin();
		Assert.False(timer.isTimeOut());
	}

	[Fact]
	public void SpringPullsTowardBAndEachModeIgnoresItsSide() {
		Vector3 a = Vector3.zero;
		Vector3 stretched = new Vector3(3, 0, 0);
		Vector3 compressed = new Vector3(1, 0, 0);
		// With b 3 from a, the three-argument spring gives 10 at zero velocity and the
		// four-argument one gives 5 at velocity 12; CompressOnly gives nothing when stretched and
		// -10 when compressed to 1, and ExtendOnly gives nothing when compressed.
		Assert.Equal(10f, new LinearSpring(10, 2, 0.5f).Reaction(a, stretched, Vector3.zero).x, 4);
		Assert.Equal(5f, new LinearSpring(1, 10, 2, 0.5f).Reaction(a, stretched, new Vector3(12, 0, 0)).x, 4);
		Assert.Equal(Vector3.zero, new LinearSpring(0, 10, 2, 0, LinearSpringMode.CompressOnly).Reaction(a, stretched, Vector3.zero));
		Assert.Equal(-10f, new LinearSpring(0, 10, 2, 0, LinearSpringMode.CompressOnly).Reaction(a, compressed, Vector3.zero).x, 4);
		Assert.Equal(Vector3.zero, new LinearSpring(0, 10, 2, 0, LinearSpringMode.ExtendOnly).Reaction(a, compressed, Vector3.zero));
	}

	[Fact]
	public void TexturesAreCachedAndUnknownIdsGiveNull() {
		Texture2D go = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GO);
		Assert.Equal("go", go.name);
		// Assert.Same checks that the caches return one instance for each id; id 0, and the digits
		// -1 and 10 outside 0 to 9, give null.
		Assert.Same(go, WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GO));
		Assert.Null(WordTexture.getWordTexture(0));
		Texture2D seven = NumberTextureFinder.getNumberTexture(7);
		Assert.Equal("7", seven.name);
		Assert.Same(seven, NumberTextureFinder.getNumberTexture(7));
		Assert.Null(NumberTextureFinder.getNumberTexture(-1));
		Assert.Null(NumberTextureFinder.getNumberTexture(10));
	}
}
