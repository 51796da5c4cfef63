// The host's scene table: for each scene the game loads, the root objects that the code finds by name and
// the components that must run without anything referring to them. The scene files are not in the project,
// so every object here is a placeholder of the engine stand-in.
using System;
using UnityEngine;

public static class SceneTable
{
	public const string FirstScene = "Intro";

	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.Scenes["Intro"] = () =>
		{
			Camera();
			Engine.Placeholder("GameControl", typeof(GameControl));
			Engine.Placeholder("GoogleMobileAdsSingleton", typeof(GoogleMobileAdsSingleton));
			Engine.Placeholder("Intro", typeof(Intro));
		};
		Engine.Scenes["Menu"] = () =>
		{
			Camera();
			Engine.Placeholder("Language", typeof(Language));
			Engine.Placeholder("MainPanel", typeof(MenuControl), typeof(EnableDisableElements), typeof(LoadScene), typeof(StatsMenu));
			Engine.Placeholder("MainPage", typeof(MainPageControl), typeof(MenuDots));
			Engine.Placeholder("Settings", typeof(InitalizeSettings));
			Engine.Placeholder("Tournament", typeof(TournamentMenu), typeof(InitalizeTournamentFirstpage));
			Engine.Placeholder("TournamentInfo", typeof(InitalizeTournamentInfoPage));
			Engine.Placeholder("LanguageSelection", typeof(SetLanguageFirstTime));
			Engine.Placeholder("Multiplayer", typeof(Matchmaker));
			Engine.Placeholder("CanvasAdMask", typeof(CanvasAdMask));
		};
		Engine.Scenes["Loading"] = () =>
		{
			Camera();
			Engine.Placeholder("Loading", typeof(Loading));
		};
		Engine.Scenes["Game"] = () => Match(typeof(MatchBuilder));
		Engine.Scenes["GameTutorial"] = () => Match(typeof(MatchBuilderTutorial), typeof(TutorialController));
		Engine.Scenes["Stats"] = () =>
		{
			Camera();
			Engine.Placeholder("Language", typeof(Language));
			Engine.Placeholder("MainPanel", typeof(StatsPage));
		};
		Engine.Scenes["Teams"] = () =>
		{
			Camera();
			Engine.Placeholder("Language", typeof(Language));
			Engine.Placeholder("MainPanel", typeof(InitalizeTeamPage));
		};
		Engine.Scenes["TeamEditor"] = () =>
		{
			Camera();
			Engine.Placeholder("Language", typeof(Language));
			Engine.Placeholder("TeamEditor", typeof(TeamEditor), typeof(InitalizeTeamEditorPlayers));
			Engine.Placeholder("ColorPicker", typeof(ColorPicker));
		};
		Engine.Scenes["Store"] = () =>
		{
			Camera();
			Engine.Placeholder("Language", typeof(Language));
			Engine.Placeholder("MainPanel", typeof(StoreMenuControl));
		};
		Engine.Scenes["Unlock"] = () => Page();
		Engine.Scenes["MoreAndroid"] = () => Page();
		Engine.Scenes["VideoAds"] = () =>
		{
			Page();
			Engine.Placeholder("VideoAds", typeof(GoogleVideoAds));
		};
		Engine.Scenes["AndroidUpgrade"] = () =>
		{
			Camera();
			Engine.Placeholder("AndroidUpgrade", typeof(AndroidUpgrade));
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

	// The main camera, tagged MainCamera, which Camera.main returns.
	static GameObject Camera(params Type[] components)
	{
		GameObject camera = Engine.Placeholder("Main Camera", components);
		camera.tag = "MainCamera";
		camera.GetComponent<Camera>().orthographicSize = 10f;
		return camera;
	}

	// Store-like pages with only a back button (Language.ShowMainMenu).
	static void Page()
	{
		Camera();
		Engine.Placeholder("Language", typeof(Language));
	}

	static void Match(params Type[] builders)
	{
		GameObject camera = Camera(typeof(CameraControl));
		Engine.Placeholder("Language", typeof(Language));
		Engine.Placeholder("Court", typeof(Court));
		Engine.Placeholder("Crowd", typeof(Crowd));
		Engine.Placeholder("Ball", typeof(Ball));
		Engine.Placeholder("BallDestination");
		Engine.Placeholder("Sound", typeof(Sound));
		Engine.Placeholder("StatManager", typeof(StatManager));
		Engine.Placeholder("StarManager", typeof(StarManager));
		Engine.Placeholder("HintManager", typeof(HintManager));
		Engine.Placeholder("ChallengeManager", typeof(ChallengeManager));
		Engine.Placeholder("Net", typeof(NetHit));
		Engine.Placeholder("Pause", typeof(Pause));
		Engine.Placeholder("LogText");
		GameObject match = Engine.Placeholder("Match", typeof(Match), typeof(Observer), typeof(ShotControl), typeof(MessagesHandler), typeof(PhotonEventTouch));
		UserInput input = Engine.Placeholder("UserInput", typeof(UserInput)).GetComponent<UserInput>();
		input.camera = camera.GetComponent<Camera>();
		camera.GetComponent<CameraControl>().myCamera = camera;
		Engine.Placeholder("MatchBuilder", builders);
	}

	static void Test(Type test)
	{
		Camera();
		Engine.Placeholder("Ball", typeof(Ball));
		Engine.Placeholder("BallDestination");
		Engine.Placeholder("player", typeof(Player));
		Engine.Placeholder("PancakeHelper", typeof(Player));
		Engine.Placeholder("Test", test);
	}
}
