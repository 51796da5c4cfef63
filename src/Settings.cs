/*
 * Keeps the game's user options and feature switches in Unity PlayerPrefs through static get/set
 * pairs, each reading with a fallback value when its key has never been written. Booleans are
 * stored as 0 or 1 ints and read back with Convert.ToBoolean, so any nonzero int counts as true.
 * The libero, shot control, stats and challenge checks also need a purchase or unlock flag from
 * GameControl.control. Push registration depends on isNetworkAvailable, which only the ping
 * coroutine sets, and posts a form through postRequest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
 

public class Settings {

	public static readonly int TYPE_TOURNAMENT_DATA = 35;
	public static readonly int TYPE_CURRENT_MATCH_INFO_DATA = 36434;
	
	
    /// <summary>
    /// Private PlayerPrefs keys, used only by the push token, app version and registered-flag
    /// accessors below.
    /// </summary>
    private static readonly String PROPERTY_GCM_TOKEN = "gcm_token";
    private static readonly String PROPERTY_APP_VERSION = "app_version";
    private static readonly String PROPERTY_TOKEN_REGISTERED = "gcm_token_registered";

    public static readonly bool LOG = true;
    /// <summary>
    /// Endpoint that register_device_for_push_notification posts its form to.
    /// </summary>
    private static readonly String URL_SPEAR_SERVICES_USERS = "http://services.example/apps/spike_masters/service/users.php";

    /// <summary>
    /// Public PlayerPrefs key strings. The string value, not the field name, names the stored data,
    /// so changing a string leaves earlier saved values unreachable and the getters fall back to
    /// their defaults.
    /// </summary>
    public static readonly String USER_TEAM = "team_user";
    public static readonly String COMPUTER_TEAM = "team_opponent";
    public static readonly String SHOW_PLAYER_NAMES = "show_player_names";
    public static readonly String SHOW_PLAYER_SHADOWS = "show_player_shadows";
    public static readonly String USER_COURT_SIDE = "user_court_side";
    public static readonly String COURT_TYPE = "court_type";
    public static readonly String SHOW_HINTS = "show_hints";
    public static readonly String PLAY_SOUND = "play_sound";
    public static readonly String FIRST_SERVE = "first_serve";
    public static readonly String POINTS_IN_MATCH = "points_in_match";
    public static readonly String NR_OF_SETS = "nr_of_sets";
    public static readonly String SHOW_AUDIENCE = "show_audience";
    public static readonly String LAST_SAVED_VERSION = "last_saved_version";
    public static readonly String APP_START_FIRST_TIME = "app_start_first_time"
        ;
    public static readonly String UNLOCK_SCREEN_DISPLAYED = "unclock_screen_displayed";
    public static readonly String VOLLEY_MARCATO_DISPLAY_TIME = "volleymarcato_display_time";
    public static readonly String EXTRA_TEST_CODE = "extra_test_code";
    public static readonly String BALL_TYPE = "ball_type";

    public static readonly String LIBERO_USE = "libero_use";
    public static readonly String SHOT_CONTROL_USE = "shot_control_use";
    public static readonly String STATS_USE = "stats_use";
    public static readonly String CHALLENGE_USE = "challenge_use";
    public static readonly String LANGUAGE_TYPE = "language_type";
    public static readonly String HIDE_RESUME_WARNING = "hide_resume_warning";
    
    /// <summary>
    /// Starts false, so the first push registration call in a session always returns false and only
    /// launches a connectivity check. Only CheckConnectionToMasterServer writes it.
    /// </summary>
    private static bool isNetworkAvailable;

    /// <summary>
    /// Falls back to team id 4 when nothing is stored; GetInt with a default does not write that
    /// default back, so it stays implicit until setUserTeamID runs.
    /// </summary>
    public static int getUserTeamID() {
        return PlayerPrefs.GetInt(USER_TEAM, 4);
    }

    public static void setUserTeamID(int teamId) {
        PlayerPrefs.SetInt(USER_TEAM, teamId);
    }

    /// <summary>
    /// Stored as an int; with no saved value the default 0 yields false.
    /// </summary>
    public static bool GetHideResumeWarning() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(HIDE_RESUME_WARNING, 0));
    }

    public static void SetHideResumeWarning(bool value) {
        PlayerPrefs.SetInt(HIDE_RESUME_WARNING, Convert.ToInt32(value));
    }

    /// <summary>
    /// Falls back to team id 18 when no opponent has been stored.
    /// </summary>
    public static int getOpponentTeamID() {
        return PlayerPrefs.GetInt(COMPUTER_TEAM, 18);
    }

    public static void setOpponentTeamID(int teamId) {
        PlayerPrefs.SetInt(COMPUTER_TEAM, teamId);
    }

    /// <summary>
    /// Plain string with the fallback "up"; the setter stores any string it is given without
    /// checking it.
    /// </summary>
    public static string getUserCourtSide() {
        return PlayerPrefs.GetString(USER_COURT_SIDE, "up");
    }

    public static void setUserCourSide(string side) {
        PlayerPrefs.SetString(USER_COURT_SIDE, side);
    }

    /// <summary>
    /// Falls back to "user" when no first-serve choice has been saved.
    /// </summary>
    public static string getFirstServe() {
        return PlayerPrefs.GetString(FIRST_SERVE, "user");
    }

    public static void setFirstServe(string value) {
        PlayerPrefs.SetString(FIRST_SERVE, value);
    }

    /// <summary>
    /// Reads the POINTS_IN_MATCH key with the fallback 10; setPointInSet writes the same key.
    /// </summary>
    public static int getPointsInSet() {
        return PlayerPrefs.GetInt(POINTS_IN_MATCH, 10);
    }

    public static void setPointInSet(int value) {
        PlayerPrefs.SetInt(POINTS_IN_MATCH, value);
    }

    /// <summary>
    /// Falls back to 1 set when nothing is stored.
    /// </summary>
    public static int getNumberOFSets() {
        return PlayerPrefs.GetInt(NR_OF_SETS, 1);
    }

    public static void setNumberOFSets(int value) {
        PlayerPrefs.SetInt(NR_OF_SETS, value);
    }

    /// <summary>
    /// The default 1 makes the audience setting read true until it is set to false.
    /// </summary>
    public static bool getShowAudiance() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(SHOW_AUDIENCE, 1));
    }

    public static void setShowAudiance(bool value) {
        PlayerPrefs.SetInt(SHOW_AUDIENCE, Convert.ToInt32(value));
    }

    public static bool getShowPlayerNames() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(SHOW_PLAYER_NAMES, 1));
    }

    public static void setShowPlayerNames(bool value) {
        PlayerPrefs.SetInt(SHOW_PLAYER_NAMES, Convert.ToInt32(value));
    }

    //shadow

    public static bool getShowPlayerShadows() {
        // Unlike names and audience, shadows default to 0, so they read false until switched on.
        return Convert.ToBoolean(PlayerPrefs.GetInt(SHOW_PLAYER_SHADOWS, 0));
    }

    public static void setShowPlayerShadows(bool value) {
        PlayerPrefs.SetInt(SHOW_PLAYER_SHADOWS, Convert.ToInt32(value));
    }

    // Hints
    public static bool getShowHints() {
        // Hints and sound both default to 1, so both read true when no value has been stored.
        return Convert.ToBoolean(PlayerPrefs.GetInt(SHOW_HINTS, 1));
    }

    public static bool getPlaySound() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(PLAY_SOUND, 1));
    }

    public static void setShowHints(bool value) {
        PlayerPrefs.SetInt(SHOW_HINTS, Convert.ToInt32(value));
    }

    public static void setPlaySound(bool value) {
        PlayerPrefs.SetInt(PLAY_SOUND, Convert.ToInt32(value));
    }

    /// <summary>
    /// Returns the string "0" when no token has been stored; register_device_for_push_notification
    /// sends whatever this returns.
    /// </summary>
    public static String getGcmToken() {
        return PlayerPrefs.GetString(PROPERTY_GCM_TOKEN, "0");
    }

    public static void setGcmToken(String token) {
        PlayerPrefs.SetString(PROPERTY_GCM_TOKEN, token);
    }

    /// <summary>
    /// Falls back to "0"; this value is posted as the "ver" field during push registration.
    /// </summary>
    public static String getDefinedAppVersion() {
        return PlayerPrefs.GetString(PROPERTY_APP_VERSION, "0");
    }

    public static void setDefinedAppVersion(String appVersion) {
        PlayerPrefs.SetString(PROPERTY_APP_VERSION, appVersion);
    }

    public static void setUserTokenRegistered(bool value) {
        PlayerPrefs.SetInt(PROPERTY_TOKEN_REGISTERED, Convert.ToInt32(value));
    }

    /// <summary>
    /// Reads false until something stores true, as register_device_for_push_notification does on a
    /// reply it accepts.
    /// </summary>
    public static bool getUserTokenRegistered() {
        return Convert.ToBoolean(PlayerPrefs.GetInt(PROPERTY_TOKEN_REGISTERED,
        0));
    }

    /// <summary>
    /// Returns "Wood" here, and "Classic" for the ball below, when nothing is stored.
    /// </summary>
    public static string getCourtType() {
        return PlayerPrefs.GetString(COURT_TYPE, "Wood");
    }

    public static void setCourtType(string value) {
        PlayerPrefs.SetString(COURT_TYPE, value);
    }

    public static string getBallType() {
        return PlayerPrefs.GetString(BALL_TYPE, "Classic");
    }

    public static void setBallType(string value) {
        PlayerPrefs.SetString(BALL_TYPE, value);
    }

    public static void setLanguageType(string value) {
        PlayerPrefs.SetString(LANGUAGE_TYPE, value);
    }

    /// <summary>
    /// Logs the stored language, then reads PlayerPrefs again for the return value; both reads use
    /// the fallback "en-US".
    /// </summary>
    public static string getLanguageType() {
        Debug.Log("Zovem get language type: " + PlayerPrefs.GetString(
        LANGUAGE_TYPE, "en-US"));
        return PlayerPrefs.GetString(LANGUAGE_TYPE,
        "en-US");
    }

    /// <summary>
    /// Kept as an int, not a bool; falls back to 1 when the key was never written, and
    /// setAppStartFistTime stores any int.
    /// </summary>
    public static int getAppStartFirstTime() {
        return PlayerPrefs.GetInt(APP_START_FIRST_TIME, 1);
    }

    /// <summary>
    /// Posts the push token and app version and reports whether the server accepted them. The reply
    /// is split on ':' and must have exactly two parts; the second part is parsed as an int.
    /// Example: "ok:2" splits into "ok" and "2", parses to 2 and returns true, while "ok:3", "ok"
    /// (one part) or "ok:x" (parse fails, value stays 0) return false. Only a 1 or 2 writes the
    /// registered flag.
    /// </summary>
    public static bool register_device_for_push_notification() {
        // Skips the request entirely when the last connectivity check did not succeed, and starts
        // a new check for the next call.
        if (!isNetworkAvailable) {
            // Settings is not a MonoBehaviour, so the ping coroutine runs on GameControl.control.
            // A throwaway instance is needed only because CheckConnectionToMasterServer is an
            // instance method. A later call sees the result, not this one.
            GameControl.control.StartCoroutine(new Settings().CheckConnectionToMasterServer());
            return false;
        }
        List < KeyValuePair < String, String >> param 
            
            = new
        List < KeyValuePair < String, String >> ();
        // Fields are sent in this order under the names action, ver and a_push.
        param.Add(new KeyValuePair < String, String > ("action", "push_update"));
        param.Add(new KeyValuePair < String, String > ("ver", getDefinedAppVersion()));
        param.Add(new KeyValuePair < String, String > ("a_push", getGcmToken()));

        string response = postRequest(URL_SPEAR_SERVICES_USERS, param);
        // postRequest returns null when any exception occurs, and that counts as a failed
        // registration.
        if (response == null) {
            return false;
        }

        string[] splitted = response.Split(':');
        if (splitted != null && splitted.Length == 2) {
            int retValue = 0;
            // A non-numeric second part throws here; the catch leaves retValue at 0, which falls
            // through to false.
            try {
                retValue = Convert.ToInt32(splitted[1]);
            } catch (Exception e) { };
            if (retValue == 1 || retValue == 2) {
                setUserTokenRegistered(true);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a form from the pairs in list order, waits for the reply and returns its text.
    /// Exceptions are swallowed, so the caller sees only the returned string.
    /// </summary>
    private static String postRequest(string URL, List < KeyValuePair < String, String >> 
    nameValuePairList) {
        // Stays null if anything below throws, so callers get one failure signal.
        string response = null;

        try {
            WWWForm form = new WWWForm();
            foreach(KeyValuePair < String, String > nameValuePair in nameValuePairList) {
                form.AddField(nameValuePair.Key, nameValuePair.Value);
            }

            // The using block disposes the WWW after its text has been read.
            using (WWW www = new WWW(URL, form)) {
                // Polls isDone on the calling thread, so the method returns only after the request
                // has finished.
                while (!www.isDone) { }
                response = www.text;
            }
        } catch (Exception e) {  }
        return response;
    }

    /// <summary>
    /// True only when store.liberoPurchased or unlock.libero is set and the user switch is on. With
    /// no saved switch the default 0 makes it false even after purchase.
    /// </summary>
    public static bool liberoUse() {
        return (GameControl.control.store.liberoPurchased || GameControl.control.unlock.libero) 
        && Convert.ToBoolean(PlayerPrefs.GetInt(LIBERO_USE, 0));
    }

    public static void setLiberoUse(bool value) {
        PlayerPrefs.SetInt(LIBERO_USE, Convert.ToInt32(value));
    }

    public static void setAppStartFistTime(int value) {
        PlayerPrefs.SetInt(APP_START_FIRST_TIME, value);
    }

    /// <summary>
    /// Same rule as liberoUse. GetInt without a default yields 0 for a missing key, so the switch
    /// is off until set.
    /// </summary>
    public static bool shotControlUse() {
        return (GameControl.control.store.shotControlPurchased || GameControl.control
        .unlock.shotControl) && Convert
        .ToBoolean(PlayerPrefs.GetInt(
        SHOT_CONTROL_USE));
    }

    public static void setShotControlUse(bool value) {
        PlayerPrefs.SetInt(SHOT_CONTROL_USE, Convert.ToInt32(value));
    }

    /// <summary>
    /// StatManager.Awake reads this to decide whether stats are recorded.
    /// </summary>
    public static bool statsUse() {
        return (GameControl.control.store.statsPurchased || GameControl.control.unlock
        .stats) && Convert.ToBoolean(PlayerPrefs
        .GetInt(STATS_USE));
    }

    public static void setStatsUse(bool value) {
        PlayerPrefs.SetInt(STATS_USE, Convert.ToInt32(value));
    }

    /// <summary>
    /// Same purchase-or-unlock and switch rule as the other feature checks, with the switch off
    /// when never saved.
    /// </summary>
    public static bool challengeUse() {
        return (GameControl.control.store.challengePurchased || GameControl.control.unlock
        .challenge) && Convert
        .ToBoolean(PlayerPrefs.GetInt(
        CHALLENGE_USE));
    }

    public static void setChallengeUse(bool value) {
        PlayerPrefs.SetInt(CHALLENGE_USE, Convert.ToInt32(value));
    }

    /// <summary>
    /// Pings a fixed address and polls every 0.1 s for up to 5 seconds of Time.time. The flag
    /// depends only on whether the ping finished inside that window; the measured round-trip time
    /// is not looked at.
    /// </summary>
    IEnumerator CheckConnectionToMasterServer() {
        Ping pingMasterServer = new Ping("74.125.79.99");
        Debug.Log(pingMasterServer.ip);
        float startTime = Time.time;
        // Wait until the ping is done or the timout is reached
        while (!pingMasterServer.isDone && Time.time < startTime + 5)
            yield return new WaitForSeconds(.1f);

        if (pingMasterServer.isDone)
            isNetworkAvailable = true;
        else
            isNetworkAvailable = false;
    }

}
