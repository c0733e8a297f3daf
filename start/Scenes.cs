// The start's scenes, built in code in the place of Unity's scene files: each creates the objects
// that the scripts' public fields name and fills those fields. Art and sound are blank, named
// placeholders. A prefab references only its own hierarchy and assets.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each public method builds one scene and is handed to Engine.Begin under its scene name in
/// Shell.Boot.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order matters: index i is both the HowTo demo placed at x = 3 - i and the zombie's
	/// gesture sprite i, so the two lists line up.
	/// </summary>
	static readonly string[] gestureNames = { "v", "two", "three", "five", "six", "seven", "nine" };

	public static void Home()
	{
		Camera(new Vector3(0, 1, -5), new Vector3(0, 1, 0));
		GameObject canvas = UI("Canvas", null);
		// These panels start inactive; HomeControl decides which one to show.
		GameObject loading = UI("Loading", canvas, false), langs = UI("ChooseLang", canvas, false), menu = UI("BTGroup", canvas, false);
		GameObject levels = UI("Difficulty", canvas, false), options = UI("Options", canvas, false);
		Label(loading, "LOADING...", "ĐANG TẢI...");
		GameObject zombie = Obj("ZombieHome");
		// Played while the scene is loading, so with the Animation stub this clip becomes the one
		// replayed each time the object is activated.
		zombie.AddComponent<Animation>().Play(CommonStats.anim_burrowUp);
		ZombieHome model = zombie.AddComponent<ZombieHome>();
		model.myTexture = Skins("zombie");
		model.myBodyRender = Obj("Body", zombie).AddComponent<Renderer>();
		HomeControl home = Obj("HomeControl").AddComponent<HomeControl>();
		home._Loading = loading;
		home._BTGroup = menu;
		home._ChooseLang = langs;
		home.zomModel = zombie;
		home._Difficulty = levels;
		home._Options = options;
		home.ldb = Obj("LDBandACHI").AddComponent<LDBandACHI>();
		// The language panel and the options panel get the same two buttons under the same names.
		// A click on "English" reaches whichever panel is active.
		foreach (GameObject panel in new[] { langs, options })
		{
			// The indices 0 and 1 follow the order of the { English, Vietnamese } pairs that Label
			// gives TextByLang.
			Button("English", panel, () => home.pickALang(0), "English", "English");
			Button("Vietnamese", panel, () => home.pickALang(1), "Tiếng Việt", "Tiếng Việt");
		}
		Button("Play", menu, home.clickStartGame, "PLAY", "CHƠI");
		Button("HowTo", menu, home.showHowTo, "HOW TO PLAY", "HƯỚNG DẪN");
		Button("Options", menu, home.showOptions, "OPTIONS", "TUỲ CHỌN");
		Button("Leaderboard", menu, home.clickLeader, "LEADERBOARD", "BẢNG XẾP HẠNG");
		Button("Achievements", menu, home.clickAchi, "ACHIEVEMENTS", "THÀNH TÍCH");
		// Difficulty indices run 0 Easy, 1 Hard, 2 Hell.
		Button("Easy", levels, () => home.clickDiffi(0), "EASY", "DỄ");
		Button("Hard", levels, () => home.clickDiffi(1), "HARD", "KHÓ");
		Button("Hell", levels, () => home.clickDiffi(2), "HELL", "ĐỊA NGỤC");
	}

	public static void HowTo()
	{
		// The camera sits at the origin looking along +z, so the demos and swipe points at z = 10
		// are straight ahead.
		Camera(new Vector3(0, 0, 0), new Vector3(0, 0, 1));
		GameObject canvas = UI("Canvas", null);
		HowTo how = Obj("HowTo").AddComponent<HowTo>();
		how.title = UI("Title", canvas).AddComponent<Text>();
		how._Loading = UI("Loading", canvas, false);
		Label(how._Loading, "LOADING...", "ĐANG TẢI...");
		// Three hidden pages, each showing its sprite howto_1 to howto_3.
		how._HT = new GameObject[3];
		for (int i = 0; i < how._HT.Length; i++)
		{
			how._HT[i] = UI("Page" + (i + 1), canvas, false);
			how._HT[i].AddComponent<Image>().sprite = Art("howto_" + (i + 1));
		}
		how._TuTo0 = Obj("TuTo0", null, false);
		for (int i = 0; i < gestureNames.Length; i++)
		{
			GameObject demo = Obj("Draw_" + gestureNames[i], how._TuTo0);
			// x = 3 - i puts the seven demos from x = 3 (v) down to x = -3 (nine), all 10 units in
			// front of the camera.
			demo.transform.position = new Vector3(3 - i, 0, 10);
			demo.AddComponent<LineRenderer>();
			demo.AddComponent<EDraw>().nameOfGes = gestureNames[i];
		}
		how._TuTo1 = Obj("TuTo1", null, false);
		GameObject finger = Obj("Finger", how._TuTo1);
		finger.AddComponent<LineRenderer>();
		ExpDraw swipe = finger.AddComponent<ExpDraw>();
		swipe.posi = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			swipe.posi[i] = Obj("Point" + i, how._TuTo1).transform;
			// i = 0, 1, 2 gives (-1,1), (0,-1), (1,1): the points the swipe demo is given, high,
			// low, high.
			swipe.posi[i].position = new Vector3(i - 1, i == 1 ? -1 : 1, 10);
		}
		Button("Next", canvas, how.clickNext, "NEXT", "TIẾP");
	}

	public static void Play()
	{
		// The Play camera looks down from (0,6,5) toward (0,0,-7).
		Camera(new Vector3(0, 6, 5), new Vector3(0, 0, -7));
		GameObject canvas = UI("Canvas", null);
		// Index 0 is the Latin font and 1 the Vietnamese one; EndGame and ZSpawn share this same
		// array.
		Font[] fonts = { new Font { name = "latin" }, new Font { name = "vietnamese" } };
		GameControl game = Obj("GameControl").AddComponent<GameControl>();
		ZSpawn spawn = Obj("ZSpawn").AddComponent<ZSpawn>();
		LDBandACHI ldb = Obj("LDBandACHI").AddComponent<LDBandACHI>();

		GameObject gestures = Obj("GestureControl");
		gestures.transform.position = new Vector3(0, 0, 3);
		GesReg reader = gestures.AddComponent<GesReg>();
		reader.ldraw = Obj("Line", gestures);
		reader.ldraw.AddComponent<LineRenderer>();
		reader.showGes = Obj("ShowGesture", gestures);
		reader.theSpawn = spawn;

		game._gstControl = gestures;
		// Unlike the Home and HowTo loading panels, this one starts active.
		game._loading = UI("Loading", canvas);
		Label(game._loading, "LOADING...", "ĐANG TẢI...");
		game.zControl = spawn;
		game.bloodWall = UI("BloodWall", null);
		game.bloodWall.AddComponent<Image>().sprite = Art("blood");
		// The blood wall has no parent and is registered as a prefab through Engine.Prefab instead
		// of sitting under the canvas.
		Prefab(game.bloodWall);
		// The AdMob object starts inactive, but its component is still handed to GameControl.
		game._AD = Obj("AdMob", null, false).AddComponent<admobOnly>();
		game._Alter = Obj("AdAlter").AddComponent<admobAndALter>();
		GameObject music = Obj("Music");
		// Three music clips of 40, 45 and 35 seconds, picked through the randomizeArray that
		// Sounds adds.
		game.theBGM = Sounds(music, Clip("bgm_1", 40), Clip("bgm_2", 45), Clip("bgm_3", 35));
		game.theBGM.playAuto = true;
		game.theBGM.sound3D = false;

		game._ChooseSkill = UI("ChooseSkill", canvas, false);
		ChooseSkill choose = game._ChooseSkill.AddComponent<ChooseSkill>();
		// Two colours: opaque white and a light green.
		choose.sColor = new[] { new Color(1, 1, 1, 1), new Color(0.5f, 1, 0.5f, 1) };
		choose.instruct = UI("Instruct", game._ChooseSkill);
		Label(choose.instruct, "PICK TWO SKILLS", "CHỌN HAI KỸ NĂNG");
		// Each row holds the object name, the English label and the Vietnamese label. The
		// lower-cased name ("metal") is also the sprite used for that skill's icon further down.
		string[][] elements = { new[] { "Metal", "METAL", "KIM" }, new[] { "Wood", "WOOD", "MỘC" },
			new[] { "Water", "WATER", "THUỶ" }, new[] { "Fire", "FIRE", "HOẢ" }, new[] { "Earth", "EARTH", "THỔ" } };
		choose.skills = new GameObject[elements.Length];
		for (int i = 0; i < elements.Length; i++)
		{
			// item is declared before the lambda and assigned after AddComponent. Because it is
			// declared inside the loop, each click closure reaches the SkillItem added on its own
			// pass.
			SkillItem item = null;
			choose.skills[i] = Button(elements[i][0], game._ChooseSkill, () => item.pickMe(), elements[i][1], elements[i][2]);
			choose.skills[i].AddComponent<Image>().sprite = Art(elements[i][0].ToLower());
			item = choose.skills[i].AddComponent<SkillItem>();
			item.cControl = choose;
		}
		// The Start button begins hidden.
		choose.startButton = Button("Start", game._ChooseSkill, game.StartTheGame, "START", "BẮT ĐẦU", false);

		game._playUI = UI("PlayUI", canvas, false);
		game.hth = new Image[5];
		for (int i = 0; i < game.hth.Length; i++)
		{
			game.hth[i] = UI("Heart" + (i + 1), game._playUI).AddComponent<Image>();
			game.hth[i].sprite = Art("heart");
		}
		Button("Pause", game._playUI, game.onPause, "PAUSE", "TẠM DỪNG");

		game._ctnSkill = UI("Skills", canvas, false);
		game.sLoader = new SkillLoader[2];
		for (int i = 0; i < game.sLoader.Length; i++)
		{
			GameObject slot = UI("Slot" + (i + 1), game._ctnSkill);
			SkillLoader loader = game.sLoader[i] = slot.AddComponent<SkillLoader>();
			loader.containSkill = Button("Skill" + (i + 1), slot, loader.onUse);
			loader.sIcon = UI("Icon", loader.containSkill).AddComponent<Image>();
			GameObject refill = UI("Refill", loader.containSkill);
			refill.AddComponent<Image>().sprite = Art("refill");
			loader.backFill = (RectTransform)refill.transform;
			// The refill bar starts 100 wide and 0 tall, and the timer bar 360 by 20; Print lists
			// these as "size 100x0" and "size 360x20".
			loader.backFill.sizeDelta = new Vector2(100, 0);
			loader.uiDisplay = UI("Display", slot, false);
			loader.uiIcon = UI("DisplayIcon", loader.uiDisplay).AddComponent<Image>();
			GameObject timer = UI("Timer", loader.uiDisplay);
			timer.AddComponent<Image>().sprite = Art("timer");
			loader.uiScale = (RectTransform)timer.transform;
			loader.uiScale.sizeDelta = new Vector2(360, 20);
			loader.uiTxt = UI("Tip", loader.uiDisplay).AddComponent<Text>();
			loader.ldb = ldb;
			loader.spawnControl = spawn;
		}

		game._pause = UI("Paused", canvas, false);
		Label(UI("Title", game._pause), "PAUSED", "TẠM DỪNG");
		Button("Resume", game._pause, game.onResume, "RESUME", "TIẾP TỤC");
		Button("Quit", game._pause, game.onQuit, "QUIT", "THOÁT");
		Button("Retry", game._pause, game.onRetry, "RETRY", "CHƠI LẠI");

		game._gameover = UI("GameOver", canvas, false);
		EndGame end = game._gameover.AddComponent<EndGame>();
		Label(UI("Title", game._gameover), "GAME OVER", "KẾT THÚC");
		end.txtScore = UI("Score", game._gameover).AddComponent<Text>();
		end.txtBest = UI("Best", game._gameover).AddComponent<Text>();
		end.tfont = fonts;
		end.zpa = spawn;
		end.ldb = ldb;
		end._AD = game._AD;
		end._Alter = game._Alter;
		Button("Replay", game._gameover, end.onReplay, "REPLAY", "CHƠI LẠI");
		Button("Quit", game._gameover, end.onQuit, "QUIT", "THOÁT");
		Button("Leaderboard", game._gameover, end.onLeader, "LEADERBOARD", "BẢNG XẾP HẠNG");

		// One die effect and one explode effect are shared by both zombie prefabs.
		GameObject die = Effect("DieFX"), explode = Effect("ExplodeFX");
		spawn.prfMale = Zombie("ZombieMale", die, explode);
		spawn.prfFemale = Zombie("ZombieFemale", die, explode);
		spawn.contain_current = Obj("Zombies");
		spawn.contain_pool = Obj("Pool");
		spawn.appearFX = Effect("AppearFX");
		spawn.gControl = game;
		spawn.waveText = UI("WaveText", canvas).AddComponent<Text>();
		spawn.tfont = fonts;

		// The boss starts inactive, 10 units down -z.
		spawn.theBoss = Obj("Boss", null, false);
		spawn.theBoss.transform.position = new Vector3(0, 0, -10);
		// The box centre is raised 1.5 with a height of 3, so it spans y 0 to 3 above the boss's
		// position.
		Box(spawn.theBoss, new Vector3(0, 1.5f, 0), new Vector3(1.2f, 3, 1.2f));
		spawn.theBoss.AddComponent<Animation>().Play(CommonStats.anim_burrowUp);
		ZBoss boss = spawn.theBoss.AddComponent<ZBoss>();
		boss.myTexture = Skins("boss");
		boss.myBodyRender = Obj("Body", spawn.theBoss).AddComponent<Renderer>();
		boss.dieEffect = Effect("BossDieFX");
		boss.gControl = game;
		boss.ZSP = spawn;
		Voices(spawn.theBoss, out boss.sfx_groan, out boss.sfx_atk, out boss.sfx_hit);
		GameObject question = UI("BossGame", canvas, false);
		BossGame colours = boss.bGame = question.AddComponent<BossGame>();
		colours.boss = boss;
		colours.rdma = question.AddComponent<randomizeArray>();
		colours.theText = UI("BossText", question);
		Label(colours.theText, "TAP THE COLOURS IN THE ORDER SHOWN", "CHẠM CÁC MÀU THEO THỨ TỰ ĐÃ HIỆN");
		colours.ctnQuestion = UI("Question", question);
		colours.ctnWrong = UI("Wrong", question, false);
		Label(colours.ctnWrong, "WRONG!", "SAI RỒI!");
		string[] names = { "Red", "Orange", "Yellow", "Green", "Cyan", "Blue", "Purple", "Pink" };
		float[,] rgb = { { 1, 0, 0 }, { 1, 0.5f, 0 }, { 1, 1, 0 }, { 0, 1, 0 }, { 0, 1, 1 }, { 0, 0, 1 }, { 0.5f, 0, 1 }, { 1, 0.4f, 0.7f } };
		colours.allColor = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// The for-loop variable i is a single variable shared by all closures, so without this
			// copy every colour button would send 8. id is new on each pass.
			int id = i;
			// These colour buttons have no label and start hidden; they are told apart only by
			// their Image colour.
			colours.allColor[i] = Button(names[i], colours.ctnQuestion, () => colours.tapAnColor(id), null, null, false);
			colours.allColor[i].AddComponent<Image>().color = new Color(rgb[i, 0], rgb[i, 1], rgb[i, 2], 1);
		}

		// The skills, in their customary order: Metal, Wood, Water, Fire, Earth.
		GameObject metal = Obj("SK_Metal");
		SK_Metal sMetal = metal.AddComponent<SK_Metal>();
		sMetal.myIcon = Art("metal");
		// A refill time of 40. The two 7.1-second songs follow the English/Vietnamese order.
		sMetal.myRefillTime = 40;
		sMetal.songs = new[] { Clip("dance_en", 7.1f), Clip("dance_vi", 7.1f) };
		metal.AddComponent<AudioSource>();
		// The resource paths SK0 to SK4 follow the element order used in ChooseSkill.
		Prefab(metal, "Skills/SK0");
		GameObject wood = Obj("SK_Wood");
		wood.AddComponent<SK_Wood>().myIcon = Art("wood");
		Prefab(wood, "Skills/SK1");
		GameObject water = Obj("SK_Water");
		SK_Water sWater = water.AddComponent<SK_Water>();
		sWater.myIcon = Art("water");
		// The poison pool is a hidden child of the Water skill, 4 units down its local -z.
		sWater.myWater = Obj("PoisonPool", water, false);
		sWater.myWater.transform.localPosition = new Vector3(0, 0, -4);
		sWater.myWater.AddComponent<SK_WaterPoison>();
		// A trigger box 16 wide, 0.1 high and 1.5 deep, lying on the ground.
		Box(sWater.myWater, new Vector3(0, 0.05f, 0), new Vector3(16, 0.1f, 1.5f)).isTrigger = true;
		Prefab(water, "Skills/SK2");
		GameObject fire = Obj("SK_Fire");
		SK_Fire sFire = fire.AddComponent<SK_Fire>();
		sFire.myIcon = Art("fire");
		sFire.sfx = Effect("FireFX");
		sFire.rdma = fire.AddComponent<randomizeArray>();
		Prefab(fire, "Skills/SK3");
		GameObject earth = Obj("SK_Earth");
		SK_Earth sEarth = earth.AddComponent<SK_Earth>();
		sEarth.myIcon = Art("earth");
		sEarth.sfx = Effect("EarthFX");
		Prefab(earth, "Skills/SK4");
	}

	/// <summary>
	/// Builds one inactive zombie tagged "Zombie" with its collider, animation, gesture sign and
	/// voices, and registers it as a prefab.
	/// </summary>
	static GameObject Zombie(string name, GameObject die, GameObject explode)
	{
		GameObject z = Obj(name, null, false);
		z.tag = "Zombie";
		Box(z, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f));
		z.AddComponent<Animation>().Play(CommonStats.anim_burrowUp);
		ZControl control = z.AddComponent<ZControl>();
		control.myTexture = Skins(name);
		control.myBodyRender = Obj("Body", z).AddComponent<Renderer>();
		control.dieEffect = die;
		control.explodeEff = explode;
		// One sprite per gesture name, in the same order as gestureNames.
		control.myGesture = Array.ConvertAll(gestureNames, Art);
		control.gSign = Obj("Sign", z);
		// The sign sits 2.4 up, above the top of the 2-high collider.
		control.gSign.transform.localPosition = new Vector3(0, 2.4f, 0);
		control.gShow = control.gSign.AddComponent<SpriteRenderer>();
		Voices(z, out control.sfx_groan, out control.sfx_atk, out control.sfx_hit);
		return Prefab(z);
	}

	/// <summary>
	/// Every owner gets three children, Groan, Attack and Hit, each with its own set of clips.
	/// </summary>
	static void Voices(GameObject owner, out PlayAudioClips groan, out PlayAudioClips attack, out PlayAudioClips hit)
	{
		groan = Sounds(Obj("Groan", owner), Clip("groan_1", 1.5f), Clip("groan_2", 1.8f), Clip("groan_3", 1.2f));
		attack = Sounds(Obj("Attack", owner), Clip("attack_1", 0.8f), Clip("attack_2", 0.9f));
		hit = Sounds(Obj("Hit", owner), Clip("hit_1", 0.6f), Clip("hit_2", 0.7f));
	}

	/// <summary>
	/// Each sound player gets its own randomizeArray on the same object.
	/// </summary>
	static PlayAudioClips Sounds(GameObject g, params AudioClip[] clips)
	{
		PlayAudioClips player = g.AddComponent<PlayAudioClips>();
		player.rdma = g.AddComponent<randomizeArray>();
		player.libAudio = clips;
		return player;
	}

	static void Camera(Vector3 at, Vector3 target)
	{
		// The object is named "Main Camera", the name Unity gives a scene's default camera.
		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		cam.transform.position = at;
		cam.transform.LookAt(target);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		return Place(new GameObject(name), parent, active);
	}

	static GameObject UI(string name, GameObject parent, bool active = true)
	{
		// Only UI objects get a RectTransform; Obj objects keep a plain Transform.
		return Place(new GameObject(name, typeof(RectTransform)), parent, active);
	}

	static GameObject Place(GameObject g, GameObject parent, bool active)
	{
		// The parent is attached before the active flag is set.
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject Button(string name, GameObject parent, Action click, string en = null, string vi = null, bool active = true)
	{
		GameObject button = UI(name, parent, active);
		// Registering here is what lets the click command reach the button; a button's label is
		// added only when English text is given.
		Shell.buttons[button] = click;
		if (en != null) Label(button, en, vi);
		return button;
	}

	static void Label(GameObject g, string en, string vi)
	{
		g.AddComponent<Text>();
		g.AddComponent<TextByLang>().inputTxt = new[] { en, vi };
	}

	static BoxCollider Box(GameObject g, Vector3 center, Vector3 size)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return box;
	}

	/// <summary>
	/// An effect is a named, empty object registered as a prefab with no resource path.
	/// </summary>
	static GameObject Effect(string name) { return Prefab(Obj(name)); }

	static GameObject Prefab(GameObject g, string path = null)
	{
		Engine.Prefab(g, path);
		return g;
	}

	/// <summary>
	/// Art, skins and clips are blank objects that carry only their names and clip lengths.
	/// </summary>
	static Sprite Art(string name) { return new Sprite { name = name }; }

	static Texture[] Skins(string name) { return new[] { new Texture { name = name + "_1" }, new Texture { name = name + "_2" } }; }

	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
}
