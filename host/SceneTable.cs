// The host's scene table: for each scene the game loads, the root objects that the code finds by name and
// the components that must run without anything referring to them. The scene files are not in the project,
// so every object here is a placeholder of the engine stand-in; the engine fills the other inspector fields.
// Besides objects, the table only sets what a scene must hold: a field that must be the same object as
// another slot, and values such as a slider's range or a panel that starts hidden. Panels and popups that the
// code opens start hidden; those that only the scene's own buttons open start open, so `call` reaches them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class SceneTable
{
	public const string FirstScene = "Intro";

	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.Scenes["Intro"] = () =>
		{
			Common(false);
			Root("GoogleMobileAdsSingleton", typeof(GoogleMobileAdsSingleton));
			Root("Intro", typeof(Intro));
		};
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["Loading"] = () =>
		{
			Common(false);
			Root("Loading", typeof(Loading));
		};
		Engine.Scenes["Game"] = () => Match(false);
		Engine.Scenes["GameTutorial"] = () => Match(true);
		Engine.Scenes["Stats"] = () =>
		{
			Common(true);
			StatsPage stats = Root("StatsPage", typeof(StatsPage)).GetComponent<StatsPage>();
			stats.statEventPanel = Hidden(stats.gameObject, "statEventPanel");
		};
		Engine.Scenes["Teams"] = () =>
		{
			Common(true);
			// DisplayPlayerValues finds the page by this name.
			Root("MainPanel", typeof(InitalizeTeamPage));
		};
		Engine.Scenes["TeamEditor"] = TeamEditorScene;
		Engine.Scenes["Store"] = () =>
		{
			Common(true);
			Root("Store", typeof(StoreMenuControl));
		};
		Engine.Scenes["Unlock"] = () => Common(true);
		Engine.Scenes["MoreAndroid"] = () => Common(true);
		Engine.Scenes["VideoAds"] = () =>
		{
			Common(true);
			// The star shows once a reward is earned.
			GoogleVideoAds ads = Root("VideoAds", typeof(GoogleVideoAds)).GetComponent<GoogleVideoAds>();
			ads.star = Hidden(ads.gameObject, "star");
		};
		Engine.Scenes["AndroidUpgrade"] = () =>
		{
			Common(true);
			Root("AndroidUpgrade", typeof(AndroidUpgrade));
		};
		Engine.Scenes["TestHelper"] = () => Test(typeof(TestHelper));
		Engine.Scenes["TestHitScenario"] = () => Test(typeof(TestHitScenario));
		Engine.Scenes["TestKretanja"] = () => Test(typeof(TestKretanja));
		Engine.Scenes["TestLopte"] = () => Test(typeof(TestLopte));
		Engine.Scenes["TestPancake"] = () => Test(typeof(TestPancake));
		Engine.Scenes["TestServisa"] = () => Test(typeof(TestServisa));
		Engine.Scenes["TestSpikeServe"] = () => Test(typeof(TestSpikeServe));
		Engine.Scenes["TestVectorProjection"] = () => Test(typeof(TestVectorProjection));
		Engine.Scenes["TestVektora"] = () => Test(typeof(TestVektora));
		Engine.Scenes["TestVektoraPlayer"] = () => Test(typeof(TestVektoraPlayer));
	}

	static GameObject Root(string name, params Type[] components)
	{
		return Engine.Placeholder(name, components);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Engine.Placeholder(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// A child that starts hidden (a popup or panel the code shows).
	static GameObject Hidden(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Child(parent, name, components);
		go.SetActive(false);
		return go;
	}

	// Every scene holds the GameControl singleton (the first one is kept, later copies destroy themselves), so a
	// scene also starts on its own; the main camera, tagged MainCamera, which Camera.main returns, with the
	// developer's screenshot key; and, in scenes with texts, Language.
	static Camera Common(bool texts)
	{
		Root("GameControl", typeof(GameControl));
		GameObject camera = Root("Main Camera", typeof(Screenshot));
		camera.tag = "MainCamera";
		Camera c = camera.GetComponent<Camera>();
		c.orthographicSize = 10f;
		if (texts)
			Root("Language", typeof(Language));
		return c;
	}

	// A hidden list of teams: a "Team"-tagged button template that the page clones once per team.
	static GameObject TeamList(GameObject page, string name)
	{
		GameObject list = Hidden(page, name);
		Child(Child(list, "Panel"), "TeamButton").tag = "Team";
		return list;
	}

	static void Menu()
	{
		Common(true);
		// The menu's controls, on the object that stays active while popups cover the pages.
		GameObject panel = Root("MainPanel", typeof(MenuControl), typeof(LoadScene), typeof(StatsMenu));
		MenuControl menu = panel.GetComponent<MenuControl>();

		// The main page is the pages' scroll view (5 pages, 360 content units apart; page 3 at x = 0), starting on page 2.
		GameObject main = Root("MainPage", typeof(MainPageControl), typeof(HorizontalScrollSnap), typeof(MenuDots));
		HorizontalScrollSnap snap = main.GetComponent<HorizontalScrollSnap>();
		snap.content = Child(main, "Content");
		snap.content.transform.localPosition = new Vector3(360f, 0f, 0f);
		snap.pageWidth = 360f;
		snap.CurrentPage = 2;
		MenuDots dots = main.GetComponent<MenuDots>();
		dots.scrollPanel = snap.content;
		dots.dots = new Image[5];
		for (int i = 0; i < 5; i++)
			dots.dots[i] = Child(main, "Dot" + (i + 1), typeof(Image)).GetComponent<Image>();
		menu.mainPage = main;
		menu.horizontalScrollSnap = snap;
		// The two-player popup (its Start stores the two-player sets and points), opened by the main page's button.
		GameObject multiplayer = Root("Multiplayer", typeof(Matchmaker));
		multiplayer.SetActive(false);
		Child(main, "MultiplayerButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(() => multiplayer.SetActive(true));

		// The pre-match popup comes first, so that while it is open a call reaches it rather than the Settings page.
		GameObject preMatch = Root("PreMatchSettings", typeof(InitalizeSettings));
		preMatch.SetActive(false);
		InitalizeSettings popup = preMatch.GetComponent<InitalizeSettings>();
		popup.scrollViewTeams = TeamList(preMatch, "scrollViewTeams");
		popup.scrollViewTeamsOpponents = TeamList(preMatch, "scrollViewTeamsOpponents");
		menu.preMatchSettings = preMatch;
		LoadScene load = panel.GetComponent<LoadScene>();
		load.mainPanel = main;
		load.preMatchPopup = preMatch;

		GameObject settings = Root("Settings", typeof(InitalizeSettings));
		InitalizeSettings page = settings.GetComponent<InitalizeSettings>();
		page.scrollViewTeams = TeamList(settings, "scrollViewTeams");
		page.scrollViewTeamsOpponents = TeamList(settings, "scrollViewTeamsOpponents");
		menu.settings = settings;

		// The Tournament page (page 3): the set-up page, or the standings once a tournament runs.
		GameObject tournament = Child(snap.content, "Tournament", typeof(TournamentMenu));
		GameObject first = Child(tournament, "TournamentFirstPage", typeof(InitalizeTournamentFirstpage));
		InitalizeTournamentFirstpage setup = first.GetComponent<InitalizeTournamentFirstpage>();
		setup.scrollViewTeams = TeamList(first, "scrollViewTeams");
		setup.scrollViewTeamsOpponents = TeamList(first, "scrollViewTeamsOpponents");
		setup.tournamentFirstPage = first;
		setup.tournamentInfoPage = Hidden(tournament, "TournamentInfoPage", typeof(InitalizeTournamentInfoPage));
		// The winner's popup and trophy show only when the user's team has won.
		InitalizeTournamentInfoPage info = setup.tournamentInfoPage.GetComponent<InitalizeTournamentInfoPage>();
		info.winnerPopup = Hidden(setup.tournamentInfoPage, "winnerPopup");
		info.trophy = Hidden(setup.tournamentInfoPage, "trophy");

		// How to play, with the language choice of the first run.
		GameObject howTo = Root("HowToPlay");
		howTo.SetActive(false);
		GameObject languages = Child(howTo, "LanguageSelection", typeof(SetLanguageFirstTime));
		SetLanguageFirstTime firstTime = languages.GetComponent<SetLanguageFirstTime>();
		menu.howToPlay = howTo;
		menu.languageSelection = firstTime.thisWindow = languages;
		menu.howToFirstPage = firstTime.howToFirstPage = Child(howTo, "HowToFirstPage");
		menu.howToBackButton = Child(howTo, "HowToBackButton");

		Root("CanvasAdMask", typeof(CanvasAdMask));
	}

	static void TeamEditorScene()
	{
		Common(true);
		TeamEditor editor = Root("TeamEditor", typeof(TeamEditor), typeof(InitalizeTeamEditorPlayers)).GetComponent<TeamEditor>();
		// Every control a finger changes carries its own ColorPicker, linked to the editor, its change event wired to
		// the ColorPicker method for it.
		editor.sliderColor = ColorSliders(editor, "", false);
		editor.liberoSliderColor = ColorSliders(editor, "Libero", true);
		editor.panelJerseyType = Hidden(editor.gameObject, "panelJerseyType");
		// The player editor's sliders, in the units the editor uses: centimetres, tenths (a libero's agility reads 5 more),
		// colour indexes, metres.
		editor.playerEditor = Hidden(editor.gameObject, "playerEditor");
		GameObject sliders = Child(editor.playerEditor, "PanelSliders");
		Range(sliders, "SliderHeight", 150, 230, editor, picker => picker.setHeight());
		Range(sliders, "SliderSpike", 250, 380, editor, picker => picker.setSpike());
		Range(sliders, "SliderBlock", 240, 360, editor, picker => picker.setBlock());
		Range(sliders, "SliderAgility", 10, 100, editor, picker => picker.setAgility());
		Range(sliders, "SliderPrecision", 10, 50, editor, picker => picker.setPrecision());
		Range(sliders, "SliderSkinColor", 1, 5, editor, picker => picker.setSkinColor());
		Range(sliders, "SliderHairColor", 1, 5, editor, picker => picker.setHairColor());
		Range(sliders, "SliderServePositionLeftRight", 0, 9, editor, picker => picker.setServePositionLeftRight());
		editor.sliderServePositionNearFar = Range(sliders, "SliderServePositionNearFar", 0, 3, editor, picker => picker.setServePositionNearFar());
		GameObject lefty = Child(sliders, "ToggleLefty", typeof(Toggle));
		ColorPicker leftyPicker = Picker(lefty, editor);
		lefty.GetComponent<Toggle>().onValueChanged.AddListener(on => leftyPicker.setLefty());
		GameObject shortName = Child(sliders, "EditShortName", typeof(InputField));
		ColorPicker namePicker = Picker(shortName, editor);
		shortName.GetComponent<InputField>().onValueChanged.AddListener(text => namePicker.setName());
	}

	static ColorPicker Picker(GameObject control, TeamEditor editor)
	{
		ColorPicker picker = control.AddComponent<ColorPicker>();
		picker.teameditor = editor;
		return picker;
	}

	static GameObject Range(GameObject parent, string name, float min, float max, TeamEditor editor, Action<ColorPicker> changed)
	{
		GameObject go = Child(parent, name, typeof(Slider));
		Slider slider = go.GetComponent<Slider>();
		slider.minValue = min;
		slider.maxValue = max;
		ColorPicker picker = Picker(go, editor);
		slider.onValueChanged.AddListener(value => changed(picker));
		return go;
	}

	// A colour picker: the hue slider (the object the editor holds), the saturation and the lightness slider, each
	// 0..1; a change of any recolours the jersey (or the libero's), and the hue also tints the saturation slider.
	static GameObject ColorSliders(TeamEditor editor, string prefix, bool libero)
	{
		GameObject[] hsb = { Root(prefix + "SliderColor", typeof(Slider)), Root(prefix + "SliderSaturation", typeof(Slider)), Root(prefix + "SliderLightness", typeof(Slider)) };
		foreach (GameObject slider in hsb)
		{
			ColorPicker picker = Picker(slider, editor);
			picker.libero = libero;
			picker.sliderColor = hsb[0];
			picker.sliderSaturation = hsb[1];
			picker.sliderLightness = hsb[2];
			slider.GetComponent<Slider>().onValueChanged.AddListener(value => picker.onChangeValueSetColor());
		}
		ColorPicker hue = hsb[0].GetComponent<ColorPicker>();
		hsb[0].GetComponent<Slider>().onValueChanged.AddListener(value => hue.ChangeSaturationSliderColor());
		return hsb[0];
	}

	// The match scenes. The camera starts where CameraControl keeps it while the ball is in play.
	static void Match(bool tutorial)
	{
		Camera camera = Common(true);
		camera.transform.position = new Vector3(4.5f, 7f, 12.6f);
		CameraControl cameraControl = camera.gameObject.AddComponent<CameraControl>();
		cameraControl.myCamera = camera.gameObject;
		Root("Court", typeof(Court)).GetComponent<Court>().mainCamera = camera;
		Root("Crowd", typeof(Crowd));
		Root("Ball", typeof(Ball));
		Root("Sound", typeof(Sound));
		Root("HintManager", typeof(HintManager));
		Root("StatManager", typeof(StatManager));
		Root("StarManager", typeof(StarManager));
		Root("ShotControl", typeof(ShotControl));
		Root("Net", typeof(NetHit));

		// The ball challenge: its dialog (with the texts and the OK button) starts closed; the replay court takes two
		// materials per surface on a mesh of three.
		ChallengeManager challengeManager = Root("ChallengeManager", typeof(ChallengeManager)).GetComponent<ChallengeManager>();
		ChallengeController challenge = Root("ChallengeController", typeof(ChallengeController)).GetComponent<ChallengeController>();
		challenge.challengeDialog = Hidden(challenge.gameObject, "challengeDialog");
		challenge.textBox1 = Child(challenge.challengeDialog, "textBox1");
		challenge.textBox2 = Child(challenge.challengeDialog, "textBox2");
		challenge.buttonOk = Child(challenge.challengeDialog, "buttonOk", typeof(Button)).GetComponent<Button>();
		challenge.buttonOk.onClick.AddListener(challenge.Close);
		challenge.plasticMaterials = Materials(2);
		challenge.woodMaterials = Materials(2);
		challenge.concreteMaterials = Materials(2);
		challenge.grassMaterials = Materials(2);
		challenge.redMaterials = Materials(2);
		GameObject court = Root("ChallengeCourt", typeof(ChallengeCourt));
		court.GetComponent<MeshRenderer>().materials = Materials(3);
		challenge.challengeCourt = court.GetComponent<ChallengeCourt>();

		// The match with its notification observer; the multiplayer messages start switched off (Match turns them on).
		GameObject match = Root("Match", typeof(Match), typeof(Observer), typeof(MessagesHandler));
		match.GetComponent<MessagesHandler>().enabled = false;
		// The challenge replay's start event, wired to the match in the scene.
		challengeManager.AnimationStarted = new UnityEngine.Events.UnityEvent();
		challengeManager.AnimationStarted.AddListener(match.GetComponent<Match>().OnChallengeAnimationStarted);
		Pause pause = Root("Pause", typeof(Pause)).GetComponent<Pause>();
		pause.match = match.GetComponent<Match>();
		UserInput input = Root("UserInput", typeof(UserInput)).GetComponent<UserInput>();
		input.camera = camera;

		GameObject builder = Root("MatchBuilder", typeof(MatchBuilder));
		if (tutorial)
		{
			// The tutorial builds its own match: the Game scene's builder, which MessagesHandler links to, stays off.
			builder.GetComponent<MatchBuilder>().enabled = false;
			builder.AddComponent<MatchBuilderTutorial>();
			TutorialController controller = Root("Tutorial", typeof(TutorialController)).GetComponent<TutorialController>();
			controller.YourTeamPanel = Hidden(controller.gameObject, "YourTeamPanel");
			controller.OpponentTeamPanel = Hidden(controller.gameObject, "OpponentTeamPanel");
			controller.UserServePanel = Hidden(controller.gameObject, "UserServePanel");
			controller.ComputerServePanel = Hidden(controller.gameObject, "ComputerServePanel");
			controller.AttackPanel = Hidden(controller.gameObject, "AttackPanel");
			controller.BlockPanel = Hidden(controller.gameObject, "BlockPanel");
			controller.DestinationPanel = Hidden(controller.gameObject, "DestinationPanel");
			controller.AskContinuePanel = Hidden(controller.gameObject, "AskContinuePanel");
		}
	}

	static Material[] Materials(int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++)
			materials[i] = new Material();
		return materials;
	}

	// The developer test scenes: a ball, a team with a player and the pancake helper, the empty other side, and the
	// match they look up, switched off (it plays nothing; its state only answers them), with the empty objects its
	// Awake looks up. The team stands at the origin, unturned, so it is the DOWN side (the side the tests assume).
	// TestVektoraPlayer sits on the player.
	static void Test(Type test)
	{
		Common(false);
		Root("Sound", typeof(Sound));
		GameObject ball = Root("Ball", typeof(Ball));
		Root("BallDestination");
		Root("HintManager", typeof(HintManager));
		new GameObject("StatManager");
		new GameObject("ChallengeManager");
		new GameObject("Match").AddComponent<Match>().enabled = false;
		GameObject team = Root("Team", typeof(Team), typeof(TestTeamSteps));
		team.GetComponent<Team>().side = Court.Side.DOWN;
		// The other side of the net, with no players.
		Team opponent = new GameObject("Opponent").AddComponent<Team>();
		opponent.side = Court.Side.UP;
		team.GetComponent<Team>().opponent = opponent;
		GameObject player = Child(team, "player", typeof(Player));
		Child(team, "PancakeHelper", typeof(Player));
		if (test == typeof(TestVektoraPlayer))
			player.AddComponent(test);
		else
		{
			GameObject go = Root("Test", test);
			// The inspector values: a ball hit from the far side into the player's half, run to after 0.3 s; a jump
			// serve across the net.
			if (test == typeof(TestPancake))
			{
				ball.transform.position = new Vector3(4.5f, 12f, 2.5f);
				TestPancake pancake = go.GetComponent<TestPancake>();
				pancake.ballDestination = new Vector3(1.5f, 2.5f, 0f);
				pancake.hitAngle = 20f;
				pancake.moveTime = 0.3f;
			}
			if (test == typeof(TestSpikeServe))
			{
				TestSpikeServe serve = go.GetComponent<TestSpikeServe>();
				serve.ballDestination = new Vector3(4.5f, 14f, 0f);
				serve.hitAngle = 5f;
			}
		}
	}
}

// The developer test scenes' part of a match: the team's players get their speed as the match builders give it,
// and the team is stepped each physics step as Match.FixedUpdate steps it.
public class TestTeamSteps : MonoBehaviour
{
	void Start()
	{
		Team team = GetComponent<Team>();
		team.movePlayers = new System.Collections.ArrayList();
		foreach (Player player in GetComponentsInChildren<Player>())
		{
			team.movePlayers.Add(player.move);
			team.AddPlayer(player);
			player.move.InitSpeedParams();
		}
	}

	void FixedUpdate()
	{
		GetComponent<Team>().FixedUpdateExternal();
	}
}
