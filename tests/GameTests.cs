/*
 * Drives the game through a scripted shell and checks what it shows. Each test boots the engine,
 * sends text commands (click, touch, key, wait) through Shell.Run, then finds objects by name in
 * the scene tree or reads PlayerPrefs, CommonStats and Social. The helpers build on one another:
 * Home boots in English and marks the game as played, Play goes on to a difficulty and two skills
 * and returns the spawner, and Draw, Kill, ClearWave, Boss and Watch loop over waits with fixed
 * caps so a stuck game ends the loop instead of hanging. Several tests also set static state
 * directly, such as PlayerPrefs keys, the invincibility flag and MySettings.langChoose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 13, played through the start's scenes and commands, then the rules they rest on.
public class GameTests
{
	/// <summary>
	/// Indexed by a zombie's myID: Draw looks up the stroke for signs[id], and the wave test
	/// expects each zombie's sign sprite to carry the same name.
	/// </summary>
	static readonly string[] signs = { "v", "two", "three", "five", "six", "seven", "nine" };
	/// <summary>
	/// Names of the boss's colour objects; Watch polls for them by these names, and the tests click
	/// them by the same names.
	/// </summary>
	static readonly string[] colours = { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue", "Purple", "Pink" };
	/// <summary>
	/// Receives everything the game prints to the console, so tests can look for the ad and social
	/// messages in its text.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// xUnit makes a new instance for each test, so each test redirects the console to its own
		// writer and reseeds the random generator, which keeps wave sizes and spawn positions the
		// same from run to run.
		Console.SetOut(output);
		UnityEngine.Random.InitState(7);
	}

	static void Do(params string[] lines) { foreach (string line in lines) Shell.Run(line); }
	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	/// <summary>
	/// False both for an inactive object and for a name that is not found, so a False assert cannot
	/// tell these two cases apart.
	/// </summary>
	static bool Shown(string name) { GameObject g = Find(name); return g != null && g.Active; }

	/// <summary>
	/// Depth-first walk over every root and its children, inactive ones included, returning the
	/// first object with the name or null; Get assumes that the name exists.
	/// </summary>
	static GameObject Find(string name)
	{
		Stack<GameObject> todo = new Stack<GameObject>(Engine.Roots());
		while (todo.Count > 0)
		{
			GameObject g = todo.Pop();
			if (g.name == name) return g;
			foreach (Transform c in g.transform.children) todo.Push(c.gameObject);
		}
		return null;
	}
	static string Scene() { return Engine.SceneNames[Engine.Current]; }
	static GameControl Game() { return Get<GameControl>("GameControl"); }
	/// <summary>
	/// Drops zombies whose iCanDie is false; the list is a snapshot, so kills made while iterating
	/// over it do not change it.
	/// </summary>
	static List<ZControl> Killable(ZSpawn s) { return s.currentZombie.Select(z => z.GetComponent<ZControl>()).Where(z => z.iCanDie).ToList(); }

	// A launch in English that has played before, so that Play goes straight to the Play scene.
	static void Home()
	{
		// Boots without a prefs file path, unlike the first-launch test, which reuses one path
		// across two boots.
		Shell.Boot(null);
		Do("click English");
		// Set after the language is picked; with this key set, Easy leads to the Play scene rather
		// than HowTo, as the difficulty test checks.
		PlayerPrefs.SetInt("firstTimePlay", 1);
	}

	// Into a game with two skills; refill, where given, replaces the skills' public refill times.
	static ZSpawn Play(string first = "Fire", string second = "Earth", float refill = -1)
	{
		Home();
		Do("click Play", "click Easy", "click " + first, "click " + second);
		// Runs only when refill is zero or more, before Start is clicked; it walks the five
		// prefabs SK0 to SK4 and sets myRefillTime only on skills that have that field.
		for (int i = 0; refill >= 0 && i < 5; i++)
		{
			MonoBehaviour skill = ((GameObject)Resources.Load("Skills/SK" + i)).components.OfType<MonoBehaviour>().First();
			skill.GetType().GetField("myRefillTime")?.SetValue(skill, refill);
		}
		Do("click Start");
		return Get<ZSpawn>("ZSpawn");
	}

	// The player's stroke for a sign, in screen points with y growing upward.
	static void Draw(int sign)
	{
		// Flips each stroke point's y against 550 to turn it into screen points, so a point at y
		// 100 is sent as 450.
		Do("touch " + string.Join(" ", GestureTests.Points(GestureTests.Strokes[signs[sign]], 2.5f, 200, 0).Select(p => p.x + "," + (550 - p.y))));
	}

	/// <summary>
	/// One stroke for each killable zombie in the snapshot; a stroke kills the nearest zombie that
	/// bears the sign, so two zombies with the same sign each get their own stroke.
	/// </summary>
	static void Kill(ZSpawn spawn) { foreach (ZControl z in Killable(spawn)) Draw(z.myID); }

	// Kills the wave's zombies as they come, then waits out the half second before the next wave.
	static void ClearWave(ZSpawn spawn)
	{
		// At most 40 rounds of 0.2 seconds, about 8 seconds in all, and the loop stops as soon as
		// the wave's list is empty.
		for (int i = 0; i < 40 && spawn.currentZombie.Count > 0; i++)
		{
			Kill(spawn);
			Do("wait 0.2");
		}
		Do("wait 0.6");
	}

	/// <summary>
	/// Calls onHit directly, so no zombie has to reach the player.
	/// </summary>
	static void Hits(int n) { for (int i = 0; i < n; i++) Game().onHit(); }

	/// <summary>
	/// Private wave counter; tests write to it to jump ahead. Set to 118, clearing one wave brings
	/// the banner to WAVE 120.
	/// </summary>
	static readonly FieldInfo waveCount = typeof(ZSpawn).GetField("waveCount", BindingFlags.NonPublic | BindingFlags.Instance);

	// Clears waves, the player unhurt, until the boss's colours are on screen.
	static BossGame Boss(ZSpawn spawn)
	{
		// Invincible, so zombies that get through while waiting cannot end the game; the loop is
		// capped at 400 half-second waits.
		Game().imInvicible = true;
		for (int i = 0; i < 400 && !Shown("BossGame"); i++)
		{
			Do("wait 0.5");
			Kill(spawn);
		}
		return Get<BossGame>("BossGame");
	}

	// The colours in the order they appear.
	static List<string> Watch(BossGame game)
	{
		List<string> order = new List<string>();
		// Polls every 0.02 seconds, up to 500 times, adding each colour the first time it is
		// shown, and stops once it holds as many as useColor has. Colours first seen in the same
		// poll are added in the colours array's order.
		for (int i = 0; i < 500 && order.Count < game.useColor.Length; i++)
		{
			Do("wait 0.02");
			order.AddRange(colours.Where(c => Shown(c) && !order.Contains(c)));
		}
		return order;
	}

	[Fact]
	public void FirstLaunchAsksTheLanguageAndLaterLaunchesGoToTheMenuInIt()
	{
		// A fresh temporary file lets two boots share saved prefs; it is deleted once the second
		// boot has read it.
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Shell.Boot(prefs);
		Assert.True(Shown("ChooseLang"));
		Assert.False(Shown("BTGroup"));
		Do("click Vietnamese");
		Assert.Equal("CHƠI", Get<Text>("Play").text);
		Shell.Boot(prefs);
		File.Delete(prefs);
		Assert.False(Shown("ChooseLang"));
		Assert.Equal("CHƠI", Get<Text>("Play").text);
		// At 3 seconds the home zombie is still idling; by 4.5 seconds it has switched to one of
		// the listed clips.
		Do("wait 3");
		Assert.Equal("idle_normal", Get<Animation>("ZombieHome").clip);
		Do("wait 1.5");
		Assert.Contains(Get<Animation>("ZombieHome").clip, new[] { "happy", "danceThriller", "idle_lookAround", "idle_scratchHead", "no", "yes" });
	}

	[Fact]
	public void OptionsPicksTheLanguageAgain()
	{
		Home();
		Do("click Options");
		Assert.True(Shown("Options"));
		Assert.False(Shown("BTGroup"));
		Do("click Vietnamese");
		Assert.False(Shown("Options"));
		Assert.Equal("BẢNG XẾP HẠNG", Get<Text>("Leaderboard").text);
		// Vietnamese is saved as 1, the same value that later sets MySettings.langChoose to
		// Vietnamese text.
		Assert.Equal(1, PlayerPrefs.GetInt("LanguageSaveKey"));
	}

	[Fact]
	public void EachDifficultyCopiesItsSettingsAndOnlyTheFirstPlayGoesThroughHowTo()
	{
		string[] levels = { "easy", "hard", "hell" };
		// For each level, every name plus "_" plus level on MySettings must match the CommonStats
		// field of the same name, so rateOfWave_hard is copied into rateOfWave.
		string[] copied = { "rateOfWave", "waveMinMax", "speedNormal", "speedScare", "speedRun", "delayBetween",
			"speedRateLevel", "bossColor", "bossAnswerTime", "bestScoreKey" };
		for (int i = 0; i < levels.Length; i++)
		{
			Shell.Boot(null);
			Do("click English", "click Play");
			Assert.True(Shown("Difficulty"));
			// From the second level on, firstTimePlay is set before choosing, so only the first
			// level goes through HowTo.
			if (i > 0) PlayerPrefs.SetInt("firstTimePlay", 1);
			// Builds the button name by capitalising the first letter, so "hell" becomes "Hell".
			Do("click " + char.ToUpper(levels[i][0]) + levels[i].Substring(1));
			Assert.Equal(i == 0 ? "HowTo" : "Play", Scene());
			foreach (string name in copied)
				Assert.Equal(typeof(MySettings).GetField(name + "_" + levels[i]).GetValue(null), typeof(CommonStats).GetField(name).GetValue(null));
			Assert.Equal(typeof(MySettings).GetField("ldb_" + levels[i]).GetValue(null), CommonStats.leaderboardid);
		}
	}

	[Fact]
	public void HowToShowsItsPagesAndDemosThenTheFirstPlayGoesOnToPlay()
	{
		Shell.Boot(null);
		Do("click English", "click Play", "click Easy");
		Assert.Equal("How To Play 1 / 3", Get<Text>("Title").text);
		Do("wait 1");
		Assert.True(Get<LineRenderer>("Draw_seven").points.Length > 3);
		Do("click Next");
		Assert.Equal("How To Play 2 / 3", Get<Text>("Title").text);
		Assert.False(Shown("TuTo0"));
		Do("wait 1");
		Assert.True(Get<LineRenderer>("Finger").points.Length > 3);
		// The second Next reaches page 3 and the third leaves for Play, after which the played
		// flag has been saved.
		Do("click Next", "click Next");
		Assert.Equal("Play", Scene());
		Assert.True(PlayerPrefs.HasKey("firstTimePlay"));
	}

	[Fact]
	public void HowToFromTheMenuGoesBackHomeAndEscapeLeavesIt()
	{
		Home();
		Do("click HowTo", "click Next", "click Next", "click Next");
		Assert.Equal("Home", Scene());
		Do("click HowTo", "key Escape");
		Assert.Equal("Home", Scene());
	}

	[Fact]
	public void TheMenuShowsLeaderboardsAndAchievementsAndEscapeQuits()
	{
		Home();
		Do("click Leaderboard", "click Achievements");
		Assert.Contains("Social: leaderboards (empty)", output.ToString());
		Assert.Contains("Social: achievements unlocked: none", output.ToString());
		Do("key Escape");
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void TwoSkillsMustBePickedAndAThirdIsRefused()
	{
		Home();
		// With only one skill picked there is no Start. After Fire and Metal, a click on Water is
		// refused; clicking Metal again removes it, so Start hides and Instruct shows.
		Do("click Play", "click Easy", "click Metal");
		Assert.False(Shown("Start"));
		Do("click Fire");
		Assert.True(Shown("Start"));
		Assert.False(Shown("Instruct"));
		Do("click Water");
		Assert.Equal(1f, Get<Image>("Water").color.r);
		Do("click Metal");
		Assert.False(Shown("Start"));
		Assert.True(Shown("Instruct"));
		Do("click Earth", "click Start");
		Assert.False(Shown("ChooseSkill"));
		// Slots follow the order of picking after the removal: Fire, then Earth.
		Assert.Equal(new[] { "fire", "earth" }, Game().sLoader.Select(s => s.sIcon.sprite.name));
	}

	[Fact]
	public void AWaveBurrowsUpWithSignsWalksInAndEachHitCostsAHeart()
	{
		ZSpawn spawn = Play();
		Do("wait 1");
		Assert.Equal("WAVE 1", Get<Text>("WaveText").text);
		Do("wait 5");
		Assert.InRange(spawn.currentZombie.Count, 2, 4);
		Assert.All(Killable(spawn), z => Assert.Equal(signs[z.myID], z.gShow.sprite.name));
		Assert.Contains(Killable(spawn), z => z.zState == ZControl.myState.Moving);
		// By about 21 seconds at least one zombie has reached the player, and a heart is dimmed to
		// half alpha.
		Do("wait 15");
		Assert.Contains(Game().hth, h => h.color.a == 0.5f);
	}

	[Fact]
	public void DrawingASignKillsTheNearestZombieBearingItAndOtherStrokesKillNone()
	{
		ZSpawn spawn = Play();
		// A straight line and a single tap match no sign, so nothing dies.
		Do("wait 6", "touch 100,100 300,100", "touch 400,300");
		Assert.Equal(0, spawn.zKilled);
		// Zombies advance toward larger z, as the pause test shows, so the largest z is the
		// nearest.
		ZControl target = Killable(spawn).OrderByDescending(z => z.transform.position.z).First();
		Draw(target.myID);
		Assert.Equal(1, spawn.zKilled);
		Assert.Equal(ZControl.myState.PrepareToDie, target.zState);
		Assert.DoesNotContain(target.gameObject, spawn.currentZombie);
	}

	[Fact]
	public void AGestureSkipsZombiesThatCannotDieAndTakesTheNearest()
	{
		ZSpawn spawn = Play();
		Game().imInvicible = true;
		// A later wave, so at least three zombies are up after 9 seconds.
		waveCount.SetValue(spawn, 5);
		Do("wait 9");
		List<ZControl> z = spawn.currentZombie.Select(g => g.GetComponent<ZControl>()).Take(3).ToList();
		for (int i = 0; i < 3; i++)
		{
			// All three get sign 2 and z of -3, -4 and -5. Sign 5 matches none of them, and sign 2
			// passes over z[0], the nearest but unable to die, to kill z[1] at -4, leaving z[2]
			// alive.
			z[i].myID = 2;
			z[i].transform.position = new Vector3(i, 0, -3 - i);
		}
		z[0].iCanDie = false;
		spawn.aGestureMatch(5);
		Assert.Equal(0, spawn.zKilled);
		spawn.aGestureMatch(2);
		Assert.Equal(1, spawn.zKilled);
		Assert.Equal(ZControl.myState.PrepareToDie, z[1].zState);
		Assert.True(z[2].iCanDie);
	}

	[Fact]
	public void AWaveEndsWhenItsLastZombieDies()
	{
		ZSpawn spawn = Play();
		Game().imInvicible = true;
		Do("wait 6");
		for (int i = 0; i < 40 && spawn.zKilled < 2; i++)
		{
			Kill(spawn);
			Do("wait 0.5");
		}
		// The banner must not change before ClearWave has killed the wave's remaining zombies.
		Assert.NotEqual("WAVE 2", Get<Text>("WaveText").text);
		ClearWave(spawn);
		Assert.Equal("WAVE 2", Get<Text>("WaveText").text);
		Do("wait 2.5");
		// 2.5 seconds into wave 2, every zombie is still playing the burrow-up clip.
		Assert.All(spawn.currentZombie, z => Assert.Equal(CommonStats.anim_burrowUp, z.GetComponent<Animation>().clip));
	}

	[Fact]
	public void AWaveLargerThanBothPoolsStillEndsWhenItsZombiesDie()
	{
		ZSpawn spawn = Play();
		Game().imInvicible = true;
		// 61 to 63 zombies, more than the 30 male and 30 female ones pooled.
		waveCount.SetValue(spawn, 118);
		Do("wait 80");
		ClearWave(spawn);
		Assert.Equal("WAVE 120", Get<Text>("WaveText").text);
	}

	[Fact]
	public void FireKillsUpToFiveZombies()
	{
		ZSpawn spawn = Play("Fire", "Wood", 1);
		Do("wait 6");
		int killable = Killable(spawn).Count;
		Assert.True(killable > 0);
		Do("click Skill1");
		Assert.Equal(Math.Min(5, killable), spawn.zKilled);
		// Fire's kills are counted under the WindKilled key.
		Assert.Equal(spawn.zKilled, PlayerPrefs.GetInt("WindKilled"));
	}

	[Fact]
	public void WaterLaysAPoolThatKillsZombiesWalkingIntoIt()
	{
		ZSpawn spawn = Play("Water", "Wood", 2);
		Do("wait 3", "click Skill1");
		Assert.True(Shown("PoisonPool"));
		// The pool is still up at 14.9 seconds after use and gone by 15.1.
		Do("wait 14.9");
		Assert.True(spawn.zKilled > 0);
		Assert.Equal(spawn.zKilled, PlayerPrefs.GetInt("WaterKilled"));
		Do("wait 0.2");
		Assert.False(Shown("PoisonPool"));
	}

	[Fact]
	public void WoodKeepsTheHeartsFor15Seconds()
	{
		Play("Wood", "Fire", 1);
		Do("wait 2", "click Skill1");
		Assert.Equal("do not lose health", Game().sLoader[0].uiTxt.text);
		// Five hits would end the game, but every heart stays full while Wood lasts. Once it ends,
		// a single hit dims the last heart, hth[4].
		Hits(5);
		Assert.All(Game().hth, h => Assert.Equal(1f, h.color.a));
		Do("wait 15");
		Hits(1);
		Assert.Equal(0.5f, Game().hth[4].color.a);
		Assert.Equal(1, PlayerPrefs.GetInt("WoodHistory"));
	}

	[Fact]
	public void MetalMakesEveryZombieDanceAndSinkWhileItsSongPlays()
	{
		ZSpawn spawn = Play("Metal", "Fire", 1);
		Do("wait 6");
		List<ZControl> dancers = Killable(spawn);
		Assert.NotEmpty(dancers);
		Do("click Skill1");
		Assert.All(dancers, z => Assert.Equal("danceThriller", z.GetComponent<Animation>().clip));
		Assert.Equal("dance_en", Get<AudioSource>("SK_Metal(Clone)").clip.name);
		Do("wait 1");
		Assert.True(Get<AudioSource>("SK_Metal(Clone)").isPlaying);
		Assert.False(Get<AudioSource>("Music").isPlaying);
		// 7.2 seconds after the click, the dancers are gone and the normal music has come back.
		Do("wait 6.2");
		Assert.All(dancers, z => Assert.False(z.gameObject.activeSelf));
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Assert.Equal(dancers.Count, PlayerPrefs.GetInt("MetalHistory"));
	}

	[Fact]
	public void EarthLetsATapKillTheZombieUnderItFor10Seconds()
	{
		ZSpawn spawn = Play("Earth", "Fire");
		Game().imInvicible = true;
		// With the default refill, Earth is ready by 51 seconds. The gesture layer is hidden while
		// it lasts, and the tap goes to the screen point one unit above the leftmost killable
		// zombie.
		Do("wait 51", "click Skill1", "wait 0.1");
		Assert.False(Shown("GestureControl"));
		ZControl target = Killable(spawn).OrderBy(z => z.transform.position.x).First();
		Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(0, 1, 0));
		Do("touch " + at.x + "," + at.y, "wait 1.2");
		Assert.Equal(1, spawn.zKilled);
		Do("wait 9");
		Assert.True(Shown("GestureControl"));
		Assert.Equal(1, PlayerPrefs.GetInt("EarthHistory"));
	}

	[Fact]
	public void ASkillSlotIgnoresUseUntilFullAndRefillsAfterUse()
	{
		ZSpawn spawn = Play("Fire", "Earth");
		Game().imInvicible = true;
		// At 6 seconds the slot is not full, so the click kills nothing. The back fill is still
		// shown at 29.8 seconds and gone at 30.1, with the icon at full alpha; after use the icon
		// drops to half alpha, and 5 seconds later the fill's height is between 20 and 25.
		Do("wait 6", "click Skill1");
		Assert.Equal(0, spawn.zKilled);
		Do("wait 23.8");
		Assert.True(Game().sLoader[0].backFill.gameObject.activeSelf);
		Do("wait 0.3");
		Assert.False(Game().sLoader[0].backFill.gameObject.activeSelf);
		Assert.Equal(1f, Game().sLoader[0].sIcon.color.a);
		Do("click Skill1");
		int killed = spawn.zKilled;
		Assert.True(killed > 0);
		Assert.Equal(0.5f, Game().sLoader[0].sIcon.color.a);
		Do("wait 5", "click Skill1");
		Assert.Equal(killed, spawn.zKilled);
		Assert.InRange(Game().sLoader[0].backFill.sizeDelta.y, 20, 25);
	}

	[Fact]
	public void ATimedSkillStopsForTheBossAndItsSlotComesBackAfter()
	{
		Play("Water", "Wood", 1);
		Do("wait 2", "click Skill1");
		Assert.False(Shown("Skill1"));
		// Calls the boss start and end directly; the running Water effect is switched off, and the
		// slot is shown again.
		Game().timeForBoss();
		Assert.False(Get<SK_Water>("SK_Water(Clone)").myWater.activeSelf);
		Game().killedBoss();
		Assert.True(Shown("Skill1"));
	}

	[Fact]
	public void TheBossComesAfterTheFourthWaveAndTheOrderShownKillsIt()
	{
		ZSpawn spawn = Play();
		BossGame game = Boss(spawn);
		Assert.Equal(4, waveCount.GetValue(spawn));
		Assert.Equal(MySettings.bossColor_easy[0], game.useColor.Length);
		// Expected boss z within one decimal; with an easy answer time of 2 this is -1.5 - (0.9 +
		// 2) * 2 = -7.3.
		Assert.Equal(-1.5f - (0.3f * 3 + MySettings.bossAnswerTime_easy[0]) * 2, Get<ZBoss>("Boss").transform.position.z, 1);
		int killed = spawn.zKilled;
		foreach (string colour in Watch(game)) Do("click " + colour);
		Assert.Equal(ZBoss.myState.PrepareToDie, Get<ZBoss>("Boss").zState);
		Assert.Equal(killed + 1, spawn.zKilled);
		Do("wait 2");
		Assert.False(Shown("Boss"));
		Assert.Equal("WAVE 6", Get<Text>("WaveText").text);
	}

	[Fact]
	public void AWrongColourShowsTheColoursAgainAndTheBossComesEveryTenthWaveAtItsLevel()
	{
		ZSpawn spawn = Play();
		// Moves the counter so that the next boss uses the third entry of bossColor_easy.
		waveCount.SetValue(spawn, 13);
		BossGame game = Boss(spawn);
		Assert.Equal(MySettings.bossColor_easy[2], game.useColor.Length);
		List<string> order = Watch(game);
		// Clicking the second colour first is wrong. The Wrong mark goes away within 0.8 seconds
		// and the colours are shown again, so Watch reads them a second time.
		Do("click " + order[1]);
		Assert.True(Shown("Wrong"));
		Do("wait 0.8");
		Assert.False(Shown("Wrong"));
		foreach (string colour in Watch(game)) Do("click " + colour);
		Assert.Equal(ZBoss.myState.PrepareToDie, Get<ZBoss>("Boss").zState);
	}

	[Fact]
	public void PauseStopsTheGameWithAnAdAndResumeQuitAndRetryWork()
	{
		ZSpawn spawn = Play();
		Do("wait 7");
		// While paused, z stays where it was over 5 seconds; after Resume it grows.
		Vector3 before = spawn.currentZombie[0].transform.position;
		Do("click Pause", "wait 5");
		Assert.True(Shown("Paused"));
		Assert.Contains("Ad: interstitial shown", output.ToString());
		Assert.Equal(before.z, spawn.currentZombie[0].transform.position.z);
		Do("click Resume", "wait 0.5");
		Assert.False(Shown("Paused"));
		Assert.True(spawn.currentZombie[0].transform.position.z > before.z);
		// Retry from the pause menu closes the ad and goes back to choosing skills.
		Do("click Pause", "click Retry");
		Assert.Contains("Ad: interstitial closed", output.ToString());
		Assert.True(Shown("ChooseSkill"));
		Do("click Fire", "click Earth", "click Start", "click Pause", "click Quit");
		Assert.Equal("Home", Scene());
	}

	[Fact]
	public void EscapeLeavesWhilePreparingPausesWhilePlayingAndElseDoesNothing()
	{
		Home();
		// Escape on the difficulty screen goes back Home. While playing it pauses, a second Escape
		// leaves the pause screen up, and after game over it does not pause.
		Do("click Play", "click Easy", "key Escape");
		Assert.Equal("Home", Scene());
		Play();
		Do("key Escape");
		Assert.True(Shown("Paused"));
		Do("key Escape", "click Resume");
		Assert.False(Shown("Paused"));
		Hits(5);
		Do("wait 1", "key Escape");
		Assert.False(Shown("Paused"));
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void APauseHoldsEveryTimerUntilResume()
	{
		ZSpawn spawn = Play();
		Do("wait 2.5");
		ZControl z = spawn.currentZombie[0].GetComponent<ZControl>();
		Do("click Pause", "wait 10", "click Resume");
		// The paused time is reset on Resume, and the 10 paused seconds do not count: 2.5 seconds
		// in, the zombie is still burrowing, and 2.5 seconds after Resume it is moving.
		Assert.Equal(0, CommonStats.pausedTime);
		Assert.Equal(ZControl.myState.Burrowing, z.zState);
		Do("wait 2.5");
		Assert.Equal(ZControl.myState.Moving, z.zState);
	}

	[Fact]
	public void AHitCostsAHeartUnlessInvincibleAndTheFifthEndsTheGame()
	{
		Play();
		Hits(4);
		// Hearts dim from the last index backward, so four hits leave only hth[0] full.
		Assert.Equal(new[] { 1f, 0.5f, 0.5f, 0.5f, 0.5f }, Game().hth.Select(h => h.color.a));
		Game().imInvicible = true;
		Hits(1);
		Assert.Equal(1f, Game().hth[0].color.a);
		Game().imInvicible = false;
		Hits(1);
		// The fifth hit hides the play UI and shows the blood wall at once; the game over screen
		// appears by 0.7 seconds.
		Assert.False(Shown("PlayUI"));
		Assert.True(Shown("BloodWall(Clone)"));
		Do("wait 0.7");
		Assert.True(Shown("GameOver"));
		Assert.False(Shown("Zombies"));
	}

	[Fact]
	public void GameOverShowsNoScoreAndItsButtonsWork()
	{
		Play();
		Hits(5);
		Do("wait 1", "click Leaderboard");
		Assert.Equal("NO SCORE", Get<Text>("Score").text);
		Assert.Contains("Social: LEADERBOARD_ID_EASY: no scores", output.ToString());
		Do("click Replay");
		Assert.True(Shown("ChooseSkill"));
		Do("click Fire", "click Earth", "click Start");
		Hits(5);
		Do("wait 1", "click Quit");
		Assert.Equal("Home", Scene());
	}

	[Fact]
	public void EndGamePostsANewBestKeepsTheBestAndUnlocksKillAchievements()
	{
		ZSpawn spawn = Play();
		// At 19, a single kill brings the count to 20 and unlocks achievementIHaveFinger.
		PlayerPrefs.SetInt(ACV.killKey, 19);
		Do("wait 6");
		Draw(Killable(spawn)[0].myID);
		Hits(5);
		Do("wait 1");
		Assert.Equal("ZOMBIE KILLED: 1", Get<Text>("Score").text);
		Assert.Equal("new best score", Get<Text>("Best").text);
		Assert.Equal(1, PlayerPrefs.GetInt("BestScoreEasy"));
		Assert.Equal(new long[] { 1 }, Social.scores["LEADERBOARD_ID_EASY"]);
		Assert.Equal(new[] { ACV.achievementIHaveFinger }, Social.achievements);
		// Setting langChoose to 1 makes the next game over screen show Vietnamese text, without
		// going through the menu.
		MySettings.langChoose = 1;
		Do("click Replay", "click Fire", "click Earth", "click Start");
		Hits(5);
		Do("wait 1");
		Assert.Equal("XÁC SỐNG: 0", Get<Text>("Score").text);
		Assert.Equal("kỷ lục: 1", Get<Text>("Best").text);
		// A score of 0 that does not beat the best is not posted, so the board still holds a
		// single entry.
		Assert.Single(Social.scores["LEADERBOARD_ID_EASY"]);
	}

	[Fact]
	public void MusicPlaysItsClipsInShuffledTurnAndFadesOutAtGameOver()
	{
		ZSpawn spawn = Play();
		Game().imInvicible = true;
		AudioSource music = Get<AudioSource>("Music");
		List<string> played = new List<string>();
		// Waits out each clip plus 0.1 seconds; sorted, the three names are all different, so each
		// clip played once.
		for (int i = 0; i < 3; i++)
		{
			played.Add(music.clip.name);
			Do("wait " + (music.clip.length + 0.1f));
		}
		Assert.Equal(new[] { "bgm_1", "bgm_2", "bgm_3" }, played.OrderBy(n => n));
		Assert.Contains(spawn.currentZombie, z => z.GetComponent<ZControl>().sfx_atk.GetComponent<AudioSource>().clip != null);
		Game().imInvicible = false;
		Hits(5);
		Do("wait 1");
		// One second after game over the music is fading, and by 2.1 seconds it has stopped, with
		// the volume set back to 1.
		Assert.True(music.isPlaying);
		Assert.True(music.volume < 1);
		Do("wait 1.1");
		Assert.False(music.isPlaying);
		Assert.Equal(1f, music.volume);
	}
}
