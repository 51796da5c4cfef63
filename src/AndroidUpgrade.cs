/*
 * Moves a player's saved data from an older Android install into the current game state, and
 * writes its progress into a UI text field as a running log. Start builds the old preference-file
 * path and schedules Run, which drives every step in order. Run parses the XML shared-preferences
 * file into unlock and purchase flags, turns match wins into stars, and saves both. It then reads
 * the tournament file, a line-based key/value bundle, and rebuilds a Tournament from it. Last, it
 * deletes the old files and enables the next button; every step reports failure by logging a line
 * containing "ERROR".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine.SceneManagement;

public class AndroidUpgrade : MonoBehaviour {

    /// <summary>
    /// Serves as the on-screen log: Log appends to its text, and Run scans that text for "ERROR" to
    /// decide whether to report a clean result.
    /// </summary>
    public Text textField;
    /// <summary>
    /// Run makes this button interactable as its last step.
    /// </summary>
    public Button next;
    /// <summary>
    /// Full path of the old Android preferences XML, built in Start and used for both parsing and
    /// deletion.
    /// </summary>
    public string sharedPrefFilePath;
    /// <summary>
    /// Starts with a slash because it is appended directly to GameControl.GetApplicationPath2()
    /// wherever the tournament file is opened or deleted.
    /// </summary>
    public string tourDataFileName;

    /// <summary>
    /// Key names looked up in the bundle returned by ReadBundleFromFile when RestoreTourState
    /// rebuilds a tournament.
    /// </summary>
    private static string KEY_TOUR_TYPE = "tr.type";
    private static string KEY_TOUR_NR_POINTS = "tr.nr_points";
    private static string KEY_TOUR_NR_SETS = "tr.nr_sets";
    private static string KEY_TOUR_STATE = "tr.state";
    private static string KEY_TOUR_CURRENT_ROUND = "tr.current_round";
    private static string KEY_TOUR_NR_ROUNDS = "tr.nr_rounds";
    private static string KEY_TOUR_USER_TEAM_ID = "tr.user_team_id";
    private static string KEY_TOUR_NR_TEAMS = "tr.nr_teams";
    private static string KEY_TOUR_NR_GROUPS = "tr.nr_groups";


    // Use this for initialization
    void Start () {
        // Replace swaps every occurrence of "files" in the application path, so a path ending in
        // "/files" becomes one ending in "/shared_prefs" before the file name is appended.
        sharedPrefFilePath = GameControl.GetApplicationPath2().Replace("files", "shared_prefs") + "/SpearVolleyballPrefsFile.xml";
        tourDataFileName = "/b_tour_data";
         
        Log("Running Android upgrade..");
        // Run is scheduled 0.3 seconds later rather than called here, so Start returns after
        // logging the first line.
        Invoke("Run", .3f);	
	}

    public void Run()
    {  
        // migrate team colors
        Log("Updating team colors..");
        Log("DONE");
  

        // Without the preferences file, the unlock and purchase flags keep whatever values
        // GameControl already holds, and the later steps still run.
        if (File.Exists(sharedPrefFilePath))
        {
            Dictionary<string, string> sharedPrefs = ParseSharedPreferances();
            TransferPurchasesUnlocks(sharedPrefs);
        }

        // Must follow TransferPurchasesUnlocks, because the star count subtracts an amount based
        // on the unlock flags that step sets.
        TransferStars();
        // Persists the flags changed by the two transfer steps above, so it has to come after both
        // of them.
        SaveUnlockPurchasesChanges();

        // Null means no tournament file was found or it could not be accessed, so no restore is
        // attempted.
        Dictionary<string, string> tourBundle = ReadTournamentFile();
        if (tourBundle != null)
        {
            RestoreTourState(tourBundle);
        }

        // Runs after every read, so the old files are gone only once their contents have been
        // used; it runs whether or not earlier steps logged errors.
        DeletePlayerPrefKeys();

        // Every failure path in this class logs a message containing "ERROR", so its absence from
        // the log means no step reported a problem.
        if (!textField.text.Contains("ERROR"))
        {
            Log("No conflicts found");
        }

        next.interactable = true;
    }

    public void TransferPurchasesUnlocks(Dictionary<string, string> sharedPrefs)
    {
        // One try covers every assignment, so an exception stops the remaining transfers, but
        // flags already assigned stay set in memory.
        try
        {
            Log("Transferring purchases and unlocks..");

            //unlocks
            if (sharedPrefs.ContainsKey("libero_unlocked"))
            {
                // A present key sets the flag to true only for the exact string "true"; any other
                // value sets it to false. A missing key leaves the current flag untouched.
                GameControl.control.unlock.libero = sharedPrefs["libero_unlocked"] == "true";
                // The usage setting is only ever switched on here, never off; the same check
                // appears again under the purchase keys, so it may be applied twice.
                if (sharedPrefs.ContainsKey("libero_use") && sharedPrefs["libero_use"] == "true") Settings.setLiberoUse(true);
            }

            if (sharedPrefs.ContainsKey("balls_courts_1_unlocked"))
                GameControl.control.unlock.ballsAndCourt = sharedPrefs["balls_courts_1_unlocked"] == "true";

            if (sharedPrefs.ContainsKey("shot_control_unlocked"))
            {
                GameControl.control.unlock.shotControl = sharedPrefs["shot_control_unlocked"] == "true";
                if (sharedPrefs.ContainsKey("shot_control_use") && sharedPrefs["shot_control_use"] == "true") Settings.setShotControlUse(true);
            }

            if (sharedPrefs.ContainsKey("stats_unlocked"))
            {
                GameControl.control.unlock.stats = sharedPrefs["stats_unlocked"] == "true";
                // Its own try, so a failure while enabling the stats setting is ignored and does
                // not stop the purchase transfers that follow.
                try
                {
                    if (sharedPrefs.ContainsKey("stats_use") && sharedPrefs["stats_use"] == "true") Settings.setStatsUse(true);
                }
                catch { }
            }

            if (sharedPrefs.ContainsKey("no_ads_unlocked"))
                GameControl.control.unlock.noAds = sharedPrefs["no_ads_unlocked"] == "true";

            if (sharedPrefs.ContainsKey("new_team_1_unlocked"))
                GameControl.control.unlock.team1 = sharedPrefs["new_team_1_unlocked"] == "true";


            //purchases 
            if (sharedPrefs.ContainsKey("libero_purchased"))
            {
                GameControl.control.store.liberoPurchased = sharedPrefs["libero_purchased"] == "true";
                if (sharedPrefs.ContainsKey("libero_use") && sharedPrefs["libero_use"] == "true") Settings.setLiberoUse(true);
            }

            if (sharedPrefs.ContainsKey("balls_courts_1_purchased"))
                GameControl.control.store.ballsAndCourtPurchased = sharedPrefs["balls_courts_1_purchased"] == "true";

            if (sharedPrefs.ContainsKey("shot_control_purchased"))
            {
                GameControl.control.store.shotControlPurchased = sharedPrefs["shot_control_purchased"] == "true";
                if (sharedPrefs.ContainsKey("shot_control_use") && sharedPrefs["shot_control_use"] == "true") Settings.setShotControlUse(true);
            }

            if (sharedPrefs.ContainsKey("stats_purchased"))
                GameControl.control.store.statsPurchased = sharedPrefs["stats_purchased"] == "true";

            if (sharedPrefs.ContainsKey("no_ads_purchased"))
                GameControl.control.store.noAdsPurchased = sharedPrefs["no_ads_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_1_purchased"))
                GameControl.control.store.team1Purchased = sharedPrefs["new_team_1_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_2_purchased"))
                GameControl.control.store.team2Purchased = sharedPrefs["new_team_2_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_3_purchased"))
                GameControl.control.store.team3Purchased = sharedPrefs["new_team_3_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_4_purchased"))
                GameControl.control.store.team4Purchased = sharedPrefs["new_team_4_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_5_purchased"))
                GameControl.control.store.team5Purchased = sharedPrefs["new_team_5_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_6_purchased"))
                GameControl.control.store.team6Purchased = sharedPrefs["new_team_6_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_7_purchased"))
                GameControl.control.store.team7Purchased = sharedPrefs["new_team_7_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_8_purchased"))
                GameControl.control.store.team8Purchased = sharedPrefs["new_team_8_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_9_purchased"))
                GameControl.control.store.team9Purchased = sharedPrefs["new_team_9_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_10_purchased"))
                GameControl.control.store.team10Purchased = sharedPrefs["new_team_10_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_11_purchased"))
                GameControl.control.store.team11Purchased = sharedPrefs["new_team_11_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_12_purchased"))
                GameControl.control.store.team12Purchased = sharedPrefs["new_team_12_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_13_purchased"))
                GameControl.control.store.team13Purchased = sharedPrefs["new_team_13_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_14_purchased"))
                GameControl.control.store.team14Purchased = sharedPrefs["new_team_14_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_15_purchased"))
                GameControl.control.store.team15Purchased = sharedPrefs["new_team_15_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_16_purchased"))
                GameControl.control.store.team16Purchased = sharedPrefs["new_team_16_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_17_purchased"))
                GameControl.control.store.team17Purchased = sharedPrefs["new_team_17_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_18_purchased"))
                GameControl.control.store.team18Purchased = sharedPrefs["new_team_18_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_19_purchased"))
                GameControl.control.store.team19Purchased = sharedPrefs["new_team_19_purchased"] == "true";

            if (sharedPrefs.ContainsKey("new_team_20_purchased"))
                GameControl.control.store.team20Purchased = sharedPrefs["new_team_20_purchased"] == "true";


            Log("DONE");
        }
        catch (Exception ex)
        {
            Log("ERROR transferring unlocks and purchases. Please uninstall current app and clean install new version! You can restore your purchases from the Store page.");
            Log(ex.Message);
            Log(ex.StackTrace.ToString());
        }
    }

    /// <summary>
    /// Converts the number of match wins recorded in the old "stats" table into the new star count,
    /// after deducting an amount for items that are already unlocked.
    /// </summary>
    public void TransferStars()
    {   
        try
        {
            Log("Transferring match stats..");
            if (DbHelper.getInstance().TableExists("stats"))
            {
                int matchWins = DbHelper.getInstance().GetMatchWins();

                if (matchWins > 0)
                {
                    // Worked example: 80 wins with 2 unlocked items gives 80 - 60 = 20 stars; with
                    // 3 or more items the deduction is 100, and with none there is no deduction.
                    int newStars = matchWins;
                    int unlockItems = GetNumberOfUnlockedItems();

                    if (unlockItems == 1) newStars -= 25;
                    else if (unlockItems == 2) newStars -= 60;
                    else if (unlockItems > 2) newStars -= 100;

                    // A result of zero or less leaves starsCount unchanged rather than setting it
                    // to zero or a negative number.
                    if (newStars > 0)
                    {
                        GameControl.control.unlock.starsCount = newStars;
                    }
                }
                                
            }


            Log("DONE");
        }
        catch (Exception ex)
        {
            Log("ERROR transferring match stats. Please uninstall current app and clean install new version! You can restore your purchases from the Store page.");
            Log(ex.Message);
            Log(ex.StackTrace.ToString());
        }
    }

    /// <summary>
    /// Counts the true flags among the 25 unlock fields checked below, including teams 2 to 20,
    /// which this class does not set from the preferences file.
    /// </summary>
    public int GetNumberOfUnlockedItems()
    {
        int items = 0;

        if (GameControl.control.unlock.ballsAndCourt) items++;
        if (GameControl.control.unlock.libero) items++;
        if (GameControl.control.unlock.stats) items++;
        if (GameControl.control.unlock.noAds) items++;
        if (GameControl.control.unlock.shotControl) items++;
        if (GameControl.control.unlock.team1) items++;
        if (GameControl.control.unlock.team2) items++;
        if (GameControl.control.unlock.team3) items++;
        if (GameControl.control.unlock.team4) items++;
        if (GameControl.control.unlock.team5) items++;
        if (GameControl.control.unlock.team6) items++;
        if (GameControl.control.unlock.team7) items++;
        if (GameControl.control.unlock.team8) items++;
        if (GameControl.control.unlock.team9) items++;
        if (GameControl.control.unlock.team10) items++;
        if (GameControl.control.unlock.team11) items++;
        if (GameControl.control.unlock.team12) items++;
        if (GameControl.control.unlock.team13) items++;
        if (GameControl.control.unlock.team14) items++;
        if (GameControl.control.unlock.team15) items++;
        if (GameControl.control.unlock.team16) items++;
        if (GameControl.control.unlock.team17) items++;
        if (GameControl.control.unlock.team18) items++;
        if (GameControl.control.unlock.team19) items++;
        if (GameControl.control.unlock.team20) items++;

        return items;
    }

    public void SaveUnlockPurchasesChanges()
    {
        try
        {
            Log("Saving unlock and purchase data..");

            GameControl.control.SaveUnlockItems();
            GameControl.control.SaveStoreItems();

            Log("DONE");
        }
        catch (Exception ex)
        {
            Log("ERROR transferring unlocks and purchases. Please uninstall current app and clean install new version! You can restore your purchases from the Store page.");
            Log(ex.Message);
            Log(ex.StackTrace.ToString());
        }
    }

    /// <summary>
    /// Deletes the old preferences file and the tournament file, each guarded by an existence
    /// check. Each try block logs its own error and lets the next block run.
    /// </summary>
    public void DeletePlayerPrefKeys()
    {
        try
        {
            Log("Deleting old data..");
           
            if (File.Exists(sharedPrefFilePath))
            {
                File.Delete(sharedPrefFilePath);
            }


            if (File.Exists(GameControl.GetApplicationPath2() + tourDataFileName))
            {
                File.Delete(GameControl.GetApplicationPath2() + tourDataFileName);
            }

            Log("DONE");
        }
        catch
        {
            Log("ERROR deleting old data. Please uninstall current app and clean install new version! You can restore your purchases from Store page.");
        }

        // check if state file exists
        try
        {
            Log("Deleting old files..");

            // Builds the same path as the previous block, so the file is normally already gone by
            // the time this check runs.
            string stateFilePath = GameControl.GetApplicationPath2() + tourDataFileName;
            if (File.Exists(stateFilePath))
            {
                File.Delete(stateFilePath);
            }

            Log("DONE.");
        }
        catch
        {
            Log("ERROR transferring unlocks and purchases. Please uninstall current app and clean install new version! You can restore your purchases from Store page.");
        }
    }

    /// <summary>
    /// Returns the parsed bundle when the tournament file exists and null otherwise. Only
    /// UnityException is caught here; other exceptions pass to the caller.
    /// </summary>
    public Dictionary<string, string> ReadTournamentFile()
    {
        try
        {
            string stateFilePath = GameControl.GetApplicationPath2() + tourDataFileName;
            Log("Accessing tournament data..");

            if (File.Exists(stateFilePath))
            {
                string contents = File.ReadAllText(stateFilePath);

                // Read the tournament state from file
                Dictionary<string, string> tourBundle = ReadBundleFromFile();

                Log("DONE");


                return tourBundle;
            }
            else
            {
                Log("No tournament data found..");
            }
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
            Log("ERROR transferring tournament data. Please start new tournament.");
        }

        return null;
    }

    /// <summary>
    /// Parses each line by splitting on "==" and keeps the first part as the key and the third as
    /// the value. For example, "a==b==c" gives key "a" and value "c", and the middle part is
    /// ignored.
    /// </summary>
    public Dictionary<string, string> ReadBundleFromFile()
    {
        Dictionary<string, string> bundle = new Dictionary<string, string>();

        try
        {
            string stateFilePath = GameControl.GetApplicationPath2() + tourDataFileName;
            string line;
            using (System.IO.StreamReader file = new System.IO.StreamReader(stateFilePath))
            {
                string[] separators = { "==" };

                while ((line = file.ReadLine()) != null)
                {
                    string[] parts = line.Split(separators, StringSplitOptions.None);
                    // Lines with fewer than three parts are skipped, and so is any key seen
                    // before, so the first occurrence wins.
                    if (parts.Length > 2)
                    {
                        if (!bundle.ContainsKey(parts[0]))
                        {
                            bundle.Add(parts[0], parts[2]);
                        }
                    }
                }

                file.Close();
                return bundle;
            }
        }
        catch (Exception ex)
        {
            // On a read error the entries parsed so far are still returned, so RestoreTourState
            // may fail on a missing key instead of here.
            Log("ERROR reading tournament data file: " + ex.Message);
        }

        return bundle;
    }

    /// <summary>
    /// Appends the text and a newline to the UI field, so the log grows in call order and is never
    /// cleared.
    /// </summary>
    public void Log(string text)
    {
        textField.text += text + "\n";
    }

    /// <summary>
    /// Rebuilds a Tournament from the flat bundle and replaces the current one only if every step
    /// succeeds. A missing key, a bad number or a duplicate team id throws, and the exception is
    /// caught, logged and returns false with the existing tournament left unchanged.
    /// </summary>
    public bool RestoreTourState(Dictionary<string, string> savedState)
    {
        try
        {
            Log("Transferring tournament data..");

            Tournament tournament = new Tournament();
            tournament.type = Int32.Parse(savedState[KEY_TOUR_TYPE]);

            // Both league types are restored without semifinals; every other type gets them.
            if (tournament.type == Tournament.TYPE_LEAGUE_DOUBLE_LEG || tournament.type == Tournament.TYPE_LEAGUE_SINGLE_LEG)
            {
                tournament.semifinals = false;
            }
            else
            {
                tournament.semifinals = true;
            }

            tournament.nrPoints = Int32.Parse(savedState[KEY_TOUR_NR_POINTS]);
            tournament.nrSets = Int32.Parse(savedState[KEY_TOUR_NR_SETS]);
            tournament.state = Int32.Parse(savedState[KEY_TOUR_STATE]);
            tournament.userTeamId = Int32.Parse(savedState[KEY_TOUR_USER_TEAM_ID]);
            tournament.currentRound = Int32.Parse(savedState[KEY_TOUR_CURRENT_ROUND]);

            // Defaults to one group when the bundle has no group count.
            tournament.nrGroups = 1;
            if (savedState.ContainsKey(KEY_TOUR_NR_GROUPS))
            {
                tournament.nrGroups = Int32.Parse(savedState[KEY_TOUR_NR_GROUPS]);
            }

            int nrTeams = Int32.Parse(savedState[KEY_TOUR_NR_TEAMS]);
            // Integer division, so 10 teams in 3 groups gives 3 per group and only 9 teams are
            // restored; 0 groups in the bundle would throw here and end in the catch.
            tournament.teamsPerGroup = nrTeams / tournament.nrGroups;
            tournament.groupTeams = new Dictionary<int, List<TournamentTeam>>();

            int teamIndex = 0;
            tournament.teamsByIds = new Dictionary<int, TournamentTeam>();
            for (int grp = 0; grp < tournament.nrGroups; grp++)
            {
                tournament.groupTeams.Add(grp, new List<TournamentTeam>());

                for (int t = 0; t < tournament.teamsPerGroup; t++)
                {
                    // The index runs on across groups rather than restarting, so with 4 teams per
                    // group the first team of group 1 uses index 4.
                    string teamPrefix = TournamentTeam.KEY_TEAM_PREFIX.Replace("<i>", teamIndex.ToString());
                    TournamentTeam team = new TournamentTeam();
                    team.restoreState(savedState, teamPrefix);
                    tournament.groupTeams[grp].Add(team);

                    // Adding a second team with the same id throws, which aborts the whole
                    // restore.
                    tournament.teamsByIds.Add(team.id, team);

                    teamIndex++;
                }
            }


            // Rounds are restored after all teams, because RestoreState resolves teams through
            // teamsByIds.
            int nrRounds = Int32.Parse(savedState[KEY_TOUR_NR_ROUNDS]);
            tournament.rounds = new TournamentRound[nrRounds];
            for (int r = 0; r < nrRounds; r++)
            {
                string roundPrefix = TournamentRound.KEY_ROUND_PREFIX.Replace("<i>", r.ToString());
                TournamentRound round = new TournamentRound();
                round.RestoreState(savedState, roundPrefix, tournament.teamsByIds, tournament.nrSets, tournament.nrPoints);
                tournament.rounds[r] = round;
            }


            Log("Replacing tournament data..");

            // Assigned only after the full rebuild has succeeded, then saved at once.
            GameControl.control.tournament = tournament;
            GameControl.control.SaveTournament();

            Log("DONE");

            return true;

        }
        catch (Exception e)
        {
            Log("ERROR cannot transfer tournament data. Please start new tournament: " + e.Message);
        }


        return false;
    }



    /// <summary>
    /// Reads an Android shared-preferences XML file into a name-to-value map: string elements carry
    /// their value as inner text, other element types in a value attribute.
    /// </summary>
    public Dictionary<string, string> ParseSharedPreferances()
    {
        Dictionary<string, string> retDict = new Dictionary<string, string>();

        if (File.Exists(sharedPrefFilePath))
        {
            string contents = File.ReadAllText(sharedPrefFilePath);

            XmlDocument document = new XmlDocument();
            // A null resolver stops the document from fetching external entities or DTDs while
            // loading.
            document.XmlResolver = null;
            // Malformed XML throws here, outside any try in this method, so the exception reaches
            // the caller.
            document.LoadXml(contents);

            XmlNodeList nodeList = document.GetElementsByTagName("map");

            foreach (XmlNode node in nodeList)
            {
                XmlNodeList childNodes = node.ChildNodes;

                foreach (XmlNode item in childNodes)
                {
                    try
                    {
                        // Elements with no name are skipped, and a repeated name keeps its first
                        // value.
                        if (item.Attributes["name"] != null && item.Attributes["name"].Value != null && !retDict.ContainsKey(item.Attributes["name"].Value))
                        {
                            string prefKey = item.Attributes["name"].Value;
                            string prefVal = string.Empty;
                            if (item.Name == "string")
                                prefVal = item.InnerText;
                            else
                                prefVal = item.Attributes["value"].Value;

                            retDict.Add(prefKey, prefVal);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        return retDict;
    }

    /// <summary>
    /// Loads the scene named "Menu" by name, so that scene must be in the build settings.
    /// </summary>
    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
