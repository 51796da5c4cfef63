using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Shared state of the app, made by the first scene and kept across scenes. Purchases, unlocks,
/// the tournament and the saved matches are kept in files under Application.persistentDataPath
/// and loaded in Awake.
/// </summary>
public class GameControl : MonoBehaviour {

	public static GameControl control;

	public enum MainMenuItem { SingleMatch, Misc, Tournament, Teams, Stats }
	public enum TeamEditorCaller { MainMenu, TeamsPage }
	public enum UnlockCaller { MainMenu, MicsPage }
	// The value is the number of pages the Store scrolls past to show the item.
	public enum StorePageItemToDisplay { NewTeam, BallsAndCourts, Libero, ShotControl, EditTeams, Stats, Challenge, NoAds }

	[Serializable]
	public class StoreItems {
		public bool liberoPurchased, ballsAndCourtPurchased, shotControlPurchased, statsPurchased, challengePurchased, noAdsPurchased, editTeamsPurchased;
		public bool team1Purchased, team2Purchased, team3Purchased, team4Purchased, team5Purchased, team6Purchased, team7Purchased,
			team8Purchased, team9Purchased, team10Purchased, team11Purchased, team12Purchased, team13Purchased, team14Purchased,
			team15Purchased, team16Purchased, team17Purchased, team18Purchased, team19Purchased, team20Purchased;
	}

	[Serializable]
	public class UnlockItems {
		public bool libero, ballsAndCourt, shotControl, stats, noAds, editTeams, challenge;
		public bool team1, team2, team3, team4, team5, team6, team7, team8, team9, team10,
			team11, team12, team13, team14, team15, team16, team17, team18, team19, team20;
		public int starsCount;
		// On until the server's reply turns it off.
		public bool showVideoAwards = true;
		public bool nov2019PlayersUpgradePerformed, nov2019PlayersUpgradeDeclined;
	}

	const string STORE_FILE = "store.xml";
	const string UNLOCK_FILE = "unlock.xml";
	const string TOURNAMENT_FILE = "tournament.xml";
	const string SINGLE_MATCH_FILE = "single_match.xml";
	const string TOUR_MATCH_FILE = "tournament_match.xml";

	public bool isMultiplayer;
	public bool isWiFiGame;
	public bool isTutorialGame;
	public bool startNewMatch = true;
	public Match.MatchType currentMatchType = Match.MatchType.SINGLE;
	public MatchInfo singleMatchInfo;
	public MatchInfo tournamentMatchInfo;
	public Tournament tournament;
	public MainMenuItem mainMenuItem = MainMenuItem.SingleMatch;
	public int teamsPageLastIndex;
	public int teamToEditId;
	public TeamEditorCaller teamEditorCaller = TeamEditorCaller.MainMenu;
	public UnlockCaller unlockCaller;
	public StorePageItemToDisplay storePageItemToDisplay;
	public StatsPage.Type statPageType;
	public int finishedMatchId;
	public int videoAdsCount;
	public bool showInterstitial;
	public StoreItems store;
	public UnlockItems unlock;

	void Awake() {
		if (control == null) {
			DontDestroyOnLoad(gameObject);
			control = this;
			Load();
		} else if (control != this) {
			Destroy(gameObject);
		}
	}

	void Load() {
		store = Read<StoreItems>(STORE_FILE) ?? new StoreItems();
		unlock = Read<UnlockItems>(UNLOCK_FILE) ?? new UnlockItems();
		tournament = Read<Tournament>(TOURNAMENT_FILE) ?? new Tournament();
		singleMatchInfo = Read<MatchInfo>(SINGLE_MATCH_FILE);
		tournamentMatchInfo = Read<MatchInfo>(TOUR_MATCH_FILE);
	}

	public void Save() {
		SaveUnlockItems();
		SaveStoreItems();
		SaveTournament();
		SaveSingleMatchInfo();
		SaveTourMatchInfo();
	}

	public void SaveUnlockItems() { Write(UNLOCK_FILE, unlock); }
	public void SaveStoreItems() { Write(STORE_FILE, store); }
	public void SaveTournament() { Write(TOURNAMENT_FILE, tournament); }
	public void SaveSingleMatchInfo() { Write(SINGLE_MATCH_FILE, singleMatchInfo); }
	public void SaveTourMatchInfo() { Write(TOUR_MATCH_FILE, tournamentMatchInfo); }

	/// <summary>
	/// The app's own files folder ("files", as on Android), without a trailing slash.
	/// </summary>
	public static string GetApplicationPath2() {
		return Application.persistentDataPath + "/files";
	}

	public static string GetDBPath2() {
		return Application.persistentDataPath + "/databases";
	}

	public static void CreateDBFolder() {
		Directory.CreateDirectory(GetDBPath2());
	}

	// The whole object graph is kept: private fields, the tournament's dictionaries, and teams
	// shared between the standings and the matches.
	static DataContractSerializer Serializer(Type type) {
		DataContractSerializer serializer = new DataContractSerializer(type, new DataContractSerializerSettings {
			KnownTypes = new[] { typeof(Result.Set) }, PreserveObjectReferences = true });
		serializer.SetSerializationSurrogateProvider(new EnumAsNumber());
		return serializer;
	}

	// Enums are kept as numbers, so a field left at a value without a name (0) is kept too.
	class EnumAsNumber : ISerializationSurrogateProvider {
		[DataContract]
		class Number { [DataMember] public long v; }

		public Type GetSurrogateType(Type type) { return type.IsEnum ? typeof(Number) : type; }
		public object GetObjectToSerialize(object obj, Type targetType) { return obj is Enum ? new Number { v = Convert.ToInt64(obj) } : obj; }
		public object GetDeserializedObject(object obj, Type targetType) { return obj is Number n ? Enum.ToObject(targetType, n.v) : obj; }
	}

	static void Write<T>(string fileName, T data) where T : class {
		if (data == null) {
			return;
		}
		using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, fileName))) {
			Serializer(typeof(T)).WriteObject(stream, data);
		}
	}

	static T Read<T>(string fileName) where T : class {
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path)) {
			return null;
		}
		try {
			using (FileStream stream = File.OpenRead(path)) {
				return (T)Serializer(typeof(T)).ReadObject(stream);
			}
		} catch (Exception e) {
			Debug.Log("Cannot read " + fileName + ": " + e.Message);
			return null;
		}
	}
}
