/*
 * Builds the volleyball match scene from stored match data and user settings. In single and
 * tournament play, Start does all of it: it reuses or creates the match record, places both teams
 * on their court halves, links each team to the up or down score texts, restores the saved
 * rotations and point winners, then posts a notification that starts or resumes play. For
 * multiplayer, Start returns at once. The public steps run instead: InitAndLoadUserTeam, then
 * InitMatchInfo, then LoadOpponentTeam (its result must be stored in match.opponentTeam), then
 * SetRotationsAndLabels. Every player loaded shares the orderInLayer counter for sprite sorting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds the scene objects named "Match", "StatManager", "Crowd" and "AdsSingleton" by name at
/// runtime, so those names must match the scene.
/// </summary>
public class MatchBuilder : MonoBehaviour {

    /// <summary>
    /// Instantiated once per team; LoadTeam and LoadOpponentTeam position and rotate it by court
    /// side.
    /// </summary>
    public GameObject prefabTeam;           // Team prefab
    /// <summary>
    /// The three player prefabs are chosen by team.jersey_type: solid and horizontal stripes have
    /// their own cases, and any other value falls back to the vertical prefab.
    /// </summary>
    public GameObject prefabPlayerSolid;    // Player prefab
    public GameObject prefabPlayerVertical;    // Player prefab
    public GameObject prefabPlayerHorizontal;    // Player prefab
    /// <summary>
    /// Instantiated under canvasFloor for each player, only when player names are enabled in
    /// settings.
    /// </summary>
    public GameObject prefabPlayerLabel;    // PlayerLabel prefab
    public GameObject canvas;
    public GameObject canvasFloor;
    public Text logText;
    /// <summary>
    /// Its userSide is set from the court-side setting in Start and InitMatchInfo.
    /// </summary>
    public HintManager hintManager;
    /// <summary>
    /// Handed to the waiting splash that InitAndLoadUserTeam shows.
    /// </summary>
    public ChallengeManager challengeManager;

    public RectTransform buttonBack;

    /// <summary>
    /// Running sprite sorting order shared by all players of both teams. Each player takes four
    /// values in a row (Body, Skin, Jersey, Hair), so later players draw over earlier ones. For
    /// example, the third player loaded gets 8 to 11. It is reset to 0 by Start and
    /// InitAndLoadUserTeam.
    /// </summary>
    private int orderInLayer;
    /// <summary>
    /// Set by Start or InitAndLoadUserTeam. InitMatchInfo, SetRotationsAndLabels and the loaders
    /// dereference it, so one of those two must run first.
    /// </summary>
    private Match match;

    /// <summary>
    /// Each Up/Down pair of texts is split between the teams by court side. The team on the UP side
    /// gets the Up texts.
    /// </summary>
    public Text teamUp;
    public Text teamDown;

    public Text rotationUp;
    public Text rotationDown;

    public Text setsUp;
    public Text setsDown;

    public Text pointsUp;
    public Text pointsDown;

    /// <summary>
    /// Colors for the name labels, one per playing position, applied by the position switch in the
    /// player loaders.
    /// </summary>
    public Color colorS = Color.red;
    public Color colorLH1 = new Color(0.58f, 0.68f, 0.87f);
    public Color colorLH2 = Color.green;
    public Color colorMB1 = Color.cyan;
    public Color colorMB2 = new Color(0.98f, 0.66f, 0.95f);
    public Color colorRH = Color.white;
    public Color colorLB = Color.magenta;

    /// <summary>
    /// Values equal the Team jersey constants, so casting between this enum and jersey_type keeps
    /// the same meaning.
    /// </summary>
    public enum JerseyPattern
    {
        SOLID = Team.JERSEY_TYPE_SOLID,
        VERTICAL = Team.JERSEY_TYPE_VERTICAL_STRIPES,
        HORIZONTAL = Team.JERSEY_TYPE_HORIZONTAL_STRIPES
    }

    // Use this for initialization
    void Start () {
        // Multiplayer matches are assembled through the public step methods below instead.
        if (GameControl.control.isMultiplayer) {
            return;
        }

        // Any exception during setup is logged and swallowed, which can leave the scene half built
        // with no further error.
        try {
            // Makes the match run at normal speed whatever earlier code did to Time.timeScale.
            Time.timeScale = 1.0f;
            Debug.Log("MatchBuilder Time scale: " + Time.timeScale);

            ProbabilityCalculator.init();

            // Restarts sprite ordering so the first player's Body gets order 0.
            this.orderInLayer = 0;

            this.match = GameObject.Find("Match").GetComponent<Match>();
            // Must run before LoadTeam, because every player placement calls
            // RandomGenerator.GetRange.
            RandomGenerator.Init(match);

            MatchInfo matchInfo;
            StatManager statManager = GameObject.Find("StatManager").GetComponent<StatManager>();
            // A fresh id is drawn even when resuming; it is used only if a new MatchInfo is
            // created below.
            int id = statManager.getNewMatchId();
            
            // Choose match
            if (GameControl.control.currentMatchType == Match.MatchType.SINGLE) {
                match.type = Match.MatchType.SINGLE;
                if (GameControl.control.startNewMatch) {
                    GameControl.control.singleMatchInfo
                        = MatchInfo.Create(id, MatchInfo.MatchType.SINGLE);
                }
                matchInfo = GameControl.control.singleMatchInfo;
            } else {
                match.type = Match.MatchType.TOURNAMENT;
                if (GameControl.control.startNewMatch) {
                    GameControl.control.tournamentMatchInfo
                        = MatchInfo.Create(id, MatchInfo.MatchType.TOURNAMENT);
                }
                matchInfo = GameControl.control.tournamentMatchInfo;
            }

            // The court side always comes from settings and overwrites any side stored in the
            // match info. Any value other than "down" puts the user on the UP side.
            if (Settings.getUserCourtSide() == "down") {
                matchInfo.userTeamSide = Court.Side.DOWN;
                this.hintManager.userSide = Court.Side.DOWN;
                matchInfo.opponentTeamSide = Court.Side.UP;
            } else {
                matchInfo.userTeamSide = Court.Side.UP;
                this.hintManager.userSide = Court.Side.UP;
                matchInfo.opponentTeamSide = Court.Side.DOWN;
            }
            matchInfo.useShotControl = Settings.shotControlUse();
            match.matchInfo = matchInfo;

            // The null check lets scenes without a Crowd object still load.
            if (Settings.getShowAudiance() == false) {
                GameObject goCrowd = GameObject.Find("Crowd");
                if (goCrowd != null) {
                    goCrowd.SetActive(false);
                }
            }

            // Load user team
            int userTeamID = matchInfo.userTeamId;
            Court.Side userTeamSide = matchInfo.userTeamSide;
            match.userTeam = LoadTeam("UserTeam", userTeamID, userTeamSide, true);

            // Load computer team
            int opponentTeamID = matchInfo.opponentTeamId;
            Court.Side opponentTeamSide = matchInfo.opponentTeamSide;
            match.opponentTeam = LoadTeam("OpponentTeam", opponentTeamID, opponentTeamSide, false);

            // Each team needs a reference to the other, and these are set only once both exist.
            match.userTeam.opponent = match.opponentTeam;
            match.opponentTeam.opponent = match.userTeam;
            statManager.userTeamId = userTeamID;

            
            // On resume, the saved winner strings are mapped back to teams: "user" gives the user
            // team, and any other non-empty string gives the opponent. Null or empty leaves the
            // field unassigned. nrRestarts counts how many times this match has been resumed.
            if (GameControl.control.startNewMatch == false) {
                if (matchInfo.pointWinner != null && matchInfo.pointWinner.Length > 0) {
                    if (matchInfo.pointWinner == "user") {
                        match.pointWinner = match.userTeam;
                    } else {
                        match.pointWinner = match.opponentTeam;
                    }
                }
                if (matchInfo.previousPointWinner != null && matchInfo.previousPointWinner.Length > 0) {
                    if (matchInfo.previousPointWinner == "user") {
                        match.previousPointWinner = match.userTeam;
                    } else {
                        match.previousPointWinner = match.opponentTeam;
                    }
                }
                matchInfo.nrRestarts += 1;
            }

            // Set rotaions
            match.userTeam.rotations = Rotation.LoadRotations(match.userTeam);
            match.userTeam.currentRotation =
                match.userTeam.rotations[matchInfo.userTeamCurrentRotation];
            match.userTeam.currentRotationNr =
                matchInfo.userTeamCurrentRotation + 1;

            match.opponentTeam.rotations = Rotation.LoadRotations(match.opponentTeam);
            match.opponentTeam.currentRotation =
                match.opponentTeam.rotations[matchInfo.opponentTeamCurrentRotation];
            match.opponentTeam.currentRotationNr =
                matchInfo.opponentTeamCurrentRotation + 1;

            // Labels are assigned by the user team's side so that each team's name, points and
            // sets appear on its own half of the screen.
            if (match.userTeam.side == Court.Side.UP) {
                match.userTeam.rotationLabel = this.rotationUp;
                match.opponentTeam.rotationLabel = this.rotationDown;

                match.userTeam.teamNameLabel = this.teamUp;
                match.opponentTeam.teamNameLabel = this.teamDown;

                match.userTeam.pointsLabel = pointsUp;
                match.opponentTeam.pointsLabel = pointsDown;

                match.userTeam.setsLabel = setsUp;
                match.opponentTeam.setsLabel = setsDown;
            } else {
                match.userTeam.rotationLabel = this.rotationDown;
                match.opponentTeam.rotationLabel = this.rotationUp;

                match.userTeam.teamNameLabel = this.teamDown;
                match.opponentTeam.teamNameLabel = this.teamUp;

                match.userTeam.pointsLabel = pointsDown;
                match.opponentTeam.pointsLabel = pointsUp;

                match.userTeam.setsLabel = setsDown;
                match.opponentTeam.setsLabel = setsUp;
            }

            match.userTeam.teamNameLabel.text = match.userTeam.short_name;
            match.opponentTeam.teamNameLabel.text = match.opponentTeam.short_name;
            // The rotation label also shows how many challenges each team has left, looked up by
            // team id in the match result.
            match.userTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(match.userTeam.id));
            match.opponentTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(match.opponentTeam.id));

            // Compared case-insensitively. Any value other than "user" makes the opponent serve
            // first.
            if (matchInfo.whoIsServing.ToLower() == "user") {
                match.whoIsServingFirst = match.userTeam;
            } else {
                match.whoIsServingFirst = match.opponentTeam;
            }

            // check libero
            match.userTeam.currentRotation.CheckLibero(match.whoIsServingFirst, matchInfo.useLibero);
            match.opponentTeam.currentRotation.CheckLibero(match.whoIsServingFirst, matchInfo.useLibero);

            //update intersticial vars
            GameObject goAdMob = GameObject.Find("AdsSingleton");
            if (goAdMob != null) {
                GameControl.control.showInterstitial = true;
                AdMobControl ad = goAdMob.GetComponent<AdMobControl>();
                ad.RequestInterstitial();
                ad.LoadBanner();
            }

            if (GameControl.control.startNewMatch) {
                NotificationCenter.Instance().PostNotification(null, Event.START_MATCH);
            } else {
                // After the increment above, a count over 1 means the match was resumed again. The
                // current point is then given to the opponent, and end-of-point handling runs at
                // once instead of a normal restart. For example, a stored count of 1 becomes 2 and
                // takes this branch.
                if (matchInfo.nrRestarts > 1) {
                    match.pointWinner = match.opponentTeam;
                    matchInfo.pointWinner = "opponent";
                    match.state = Match.State.END_OF_POINT;
                    match.HandleEndOfPointOnScreen(match.opponentTeam, false);
                    StartCoroutine(match.HandleEndOfPointOnDevice(match.opponentTeam, 0f));
                } else {
                    // After a first resume, the score display is refreshed and the team that won
                    // the last point starts the next one. A non-null value other than "user",
                    // including an empty string, posts COMPUTER_TEAM_STARTS_POINT; null posts
                    // START_MATCH.
                    match.RefreshResult();
                    if (matchInfo.pointWinner != null) {
                        if (matchInfo.pointWinner == "user") {
                            NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_STARTS_POINT);
                        } else {
                            NotificationCenter.Instance().PostNotification(this, Event.COMPUTER_TEAM_STARTS_POINT);
                        }
                    } else {
                        NotificationCenter.Instance().PostNotification(null, Event.START_MATCH);
                    }
                }
            }
        } catch (System.Exception ex) {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Places a team on its half: DOWN at the origin unrotated, UP at (9, 18) turned 180 degrees
    /// about Z, so both teams use the same local coordinates. With the prefab at unit scale, a
    /// player at local (2, 3) lands at world (2, 3) for DOWN and (7, 15) for UP. The team's fields
    /// are then copied from the team database entry for id, and each of its players is spawned.
    /// </summary>
    public Team LoadTeam(string name, int id, Court.Side side, bool isUserTeam) {
        GameObject goTeam;
        if (side == Court.Side.DOWN) {
            goTeam = Instantiate(
                this.prefabTeam, new Vector3(0f, 0f, 0f),
                Quaternion.identity);
        } else {
            goTeam = Instantiate(
                this.prefabTeam, new Vector3(9f, 18f, 0f),
                Quaternion.Euler(0, 0, 180));
        }
        goTeam.name = name;
        Team team = goTeam.GetComponent<Team>();
        team.isUserTeam = isUserTeam;

        // id must be a key of the dictionary returned by Team.GetTeamsDict(false).
        Team dbTeam = Team.GetTeamsDict(false)[id];
        team.side = side;
        team.id = dbTeam.id;
        team.id = dbTeam.id;
        team.short_name = dbTeam.short_name;
        team.name = dbTeam.name;
        team.sku = dbTeam.sku;
        team.enabled = dbTeam.enabled;
        team.jersey_type = dbTeam.jersey_type;
        team.jersey_color = dbTeam.jersey_color;
        team.libero_color = dbTeam.libero_color;
        team.strength_type = dbTeam.strength_type;

        // Every player in the database team is spawned as a child of this team object.
        foreach (Player dbPlayer in dbTeam.players) {
            LoadPlayer(goTeam, team, dbPlayer);
        }

        return team;
    }

    /// <summary>
    /// Spawns one player under goTeam, copies its attributes from the database player, colors its
    /// sprites, gives it a random starting spot and an optional name label, then sets up its
    /// movement and state machine and registers it with the team.
    /// </summary>
    public void LoadPlayer(GameObject goTeam, Team team, Player dbPlayer) {
        // Spawn the player
        GameObject goPlayer;
        // Uses the team's jersey type, which LoadTeam has already copied, so the team must be
        // filled in before players are loaded.
        switch (team.jersey_type) {
            case Team.JERSEY_TYPE_SOLID:
                goPlayer = Instantiate(this.prefabPlayerSolid, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
            case Team.JERSEY_TYPE_HORIZONTAL_STRIPES:
                goPlayer = Instantiate(this.prefabPlayerHorizontal, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
            default:
                goPlayer = Instantiate(this.prefabPlayerVertical, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
        }

        // Parenting comes first so that the localPosition and localRotation set later are relative
        // to the team's half and orientation.
        goPlayer.transform.parent = goTeam.transform;
        Player player = goPlayer.GetComponent<Player>();

        // Four consecutive sorting values give this order within a player: Body below Skin, below
        // Jersey, below Hair.
        goPlayer.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Skin").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Jersey").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Hair").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;

        player.team = team;

        PlayerMove move = goPlayer.GetComponent<PlayerMove>();
        // The list is created when the first player of a team is loaded, then shared by the rest
        // of that team's players.
        if (player.team.movePlayers == null) {
            player.team.movePlayers = new System.Collections.ArrayList();
        }

        player.team.movePlayers.Add(move);

        player.positionId = dbPlayer.positionId;
        player.short_name = dbPlayer.short_name;
        player.long_name = dbPlayer.long_name;
        player.real_name = dbPlayer.real_name;
        player.agility = dbPlayer.agility;
        player.height = dbPlayer.height;
        player.spikeHeight = dbPlayer.spikeHeight;
        player.blockHeight = dbPlayer.blockHeight;
        player.precision = dbPlayer.precision;
        player.serveType = dbPlayer.serveType;
        player.servePosition = dbPlayer.servePosition;
        player.ballDistributionPercent = dbPlayer.ballDistributionPercent;
        player.skin_color = dbPlayer.skin_color;
        player.hair_color = dbPlayer.hair_color;
        player.lefty = dbPlayer.lefty;

        // set the skin color
        var goSkin = player.gameObject.transform.Find("Skin").gameObject;
        // Colors are applied only after skin_color and hair_color are copied, because the getters
        // read them.
        goSkin.GetComponent<SpriteRenderer>().color = player.GetSkinColor();

        // set the hair color
        var goHair = player.gameObject.transform.Find("Hair").gameObject;
        goHair.GetComponent<SpriteRenderer>().color = player.GetHairColor();

        var goJersey = player.gameObject.transform.Find("Jersey").gameObject;
        // The libero wears the team's libero color; every other position wears the jersey color.
        if (player.positionId == Player.Position.LB) {    // If it is libero
            goJersey.GetComponent<SpriteRenderer>().color = team.libero_color;
        } else if (player.positionId != Player.Position.LB) {
            goJersey.GetComponent<SpriteRenderer>().color = team.jersey_color;
        }

        // Gives a random starting point from 0 to 9 on each axis of the team's local frame, which
        // is that team's half of the court. The player is passed to the generator along with the
        // range.
        float x = RandomGenerator.GetRange(0f, 9f, player, false);
        float y = RandomGenerator.GetRange(0f, 9f, player, false);
        goPlayer.transform.localPosition = new Vector3(x, y, 0);
        // Identity rotation relative to the team, so players on the UP team inherit its 180 degree
        // turn.
        goPlayer.transform.localRotation = Quaternion.identity.normalized;

        // Make label
        if (Settings.getShowPlayerNames()) {
            GameObject goPlayerLabel = Instantiate(this.prefabPlayerLabel);
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new canvas parent.
            goPlayerLabel.transform.SetParent(this.canvasFloor.transform, false);
            goPlayerLabel.GetComponent<Text>().text = player.short_name.ToUpper();
            // Links the label to its player object.
            goPlayerLabel.GetComponent<PlayerLabel>().player = goPlayer;
            // The outline component is removed when shadows are turned off in settings.
            if (!Settings.getShowPlayerShadows()) {
                Destroy(goPlayerLabel.GetComponent<UnityEngine.UI.Outline>());
            }
            // A position id not listed here keeps the label's prefab color.
            switch (player.positionId) {
                case Team.POSITION_ID_SETTER:
                    goPlayerLabel.GetComponent<Text>().color = this.colorS;
                    break;
                case Team.POSITION_ID_LEFT_HITTER_1:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLH1;
                    break;
                case Team.POSITION_ID_LEFT_HITTER_2:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLH2;
                    break;
                case Team.POSITION_ID_MIDDLE_BLOCKER_1:
                    goPlayerLabel.GetComponent<Text>().color = this.colorMB1;
                    break;
                case Team.POSITION_ID_MIDDLE_BLOCKER_2:
                    goPlayerLabel.GetComponent<Text>().color = this.colorMB2;
                    break;
                case Team.POSITION_ID_RIGHT_HITTER:
                    goPlayerLabel.GetComponent<Text>().color = this.colorRH;
                    break;
                case Team.POSITION_ID_LIBERO:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLB;
                    break;
            }
        }

        // Done last, after the stats and team link above are in place, and before the player joins
        // the team.
        player.move.InitSpeedParams();
        player.MakeFSM();

        team.AddPlayer(player);
    }

    /// <summary>
    /// Returns null until Start or InitAndLoadUserTeam has found the Match.
    /// </summary>
    public Match getMatch() {
        return match;
    }

    /// <summary>
    /// First multiplayer step. It resets speed, sorting order and randomness, shows the waiting
    /// splash, and loads only the user team. The team id and side come straight from settings, not
    /// from match info.
    /// </summary>
    public void InitAndLoadUserTeam() {
        Time.timeScale = 1.0f;
        this.orderInLayer = 0;
        ProbabilityCalculator.init();

        this.match = GameObject.Find("Match").GetComponent<Match>();
        RandomGenerator.Init(match);
        // The challenge manager is passed to the waiting splash.
        match.splash.Show(Splash.SplashType.WAIT_OPPONENT, this.challengeManager);

        // Load user team
        int userTeamID = Settings.getUserTeamID();
        Court.Side userTeamSide = Settings.getUserCourtSide() == "down" ? Court.Side.DOWN : Court.Side.UP;
        match.userTeam = LoadTeam("UserTeam", userTeamID, userTeamSide, true);

        if (Settings.getShowAudiance() == false) {
            GameObject goCrowd = GameObject.Find("Crowd");
            goCrowd.SetActive(false);
        }
    }

    /// <summary>
    /// Second multiplayer step. It needs match.userTeam from InitAndLoadUserTeam, because its id is
    /// handed to StatManager. A new match info holding the opponent id and first server is created
    /// only when startNewMatch is set. Shot control is always off here, whatever the setting.
    /// </summary>
    public void InitMatchInfo(int oppTeamId, bool isUserServeFirst) {
        MatchInfo matchInfo;
        StatManager statManager = GameObject.Find("StatManager").GetComponent<StatManager>();
        statManager.userTeamId = match.userTeam.id;
        int id = statManager.getNewMatchId();

        // Choose match
        if (GameControl.control.currentMatchType == Match.MatchType.SINGLE) {
            match.type = Match.MatchType.SINGLE;
            if (GameControl.control.startNewMatch) {
                GameControl.control.singleMatchInfo
                    = MatchInfo.Create(id, MatchInfo.MatchType.SINGLE, oppTeamId, isUserServeFirst);
            }
            matchInfo = GameControl.control.singleMatchInfo;
        } else {
            match.type = Match.MatchType.TOURNAMENT;
            if (GameControl.control.startNewMatch) {
                GameControl.control.tournamentMatchInfo
                    = MatchInfo.Create(id, MatchInfo.MatchType.TOURNAMENT, oppTeamId, isUserServeFirst);
            }
            matchInfo = GameControl.control.tournamentMatchInfo;
        }

        // Same side logic as Start: anything other than "down" puts the user on the UP side.
        if (Settings.getUserCourtSide() == "down") {
            matchInfo.userTeamSide = Court.Side.DOWN;
            this.hintManager.userSide = Court.Side.DOWN;
            matchInfo.opponentTeamSide = Court.Side.UP;
        } else {
            matchInfo.userTeamSide = Court.Side.UP;
            this.hintManager.userSide = Court.Side.UP;
            matchInfo.opponentTeamSide = Court.Side.DOWN;
        }
        matchInfo.useShotControl = false;
        match.matchInfo = matchInfo;
    }

    /// <summary>
    /// Builds the opponent team from received multiplayer data, using the same side placement as
    /// LoadTeam. The team is returned, not stored, so the caller must assign match.opponentTeam
    /// before SetRotationsAndLabels.
    /// </summary>
    public Team LoadOpponentTeam(Court.Side side, MultiplayerTeam oppTeam) {
        GameObject goTeam;
        if (side == Court.Side.DOWN) {
            goTeam = Instantiate(
                this.prefabTeam, new Vector3(0f, 0f, 0f),
                Quaternion.identity);
        } else {
            goTeam = Instantiate(
                this.prefabTeam, new Vector3(9f, 18f, 0f),
                Quaternion.Euler(0, 0, 180));
        }
        goTeam.name = "OpponentTeam";
        Team team = goTeam.GetComponent<Team>();
        team.isUserTeam = false;

        team.side = side;
        team.id = oppTeam.id;
        team.short_name = oppTeam.short_name;
        team.name = oppTeam.name;
        team.sku = oppTeam.sku;
        team.enabled = oppTeam.enabled;
        team.jersey_type = oppTeam.jersey_type;
        // Received colors are four-element float arrays read as red, green, blue, alpha, in index
        // order 0 to 3.
        team.jersey_color = new UnityEngine.Color(oppTeam.jersey_color[0], oppTeam.jersey_color[1], 
            oppTeam.jersey_color[2], oppTeam.jersey_color[3]);
        team.libero_color = new UnityEngine.Color(oppTeam.libero_color[0], oppTeam.libero_color[1],
            oppTeam.libero_color[2], oppTeam.libero_color[3]);
        team.strength_type = oppTeam.strength_type;

        // Each received player is spawned through LoadMultiplayer, which shares the orderInLayer
        // counter with the user team's players.
        foreach (Multiplayer oppPlayer in oppTeam.players) {
            LoadMultiplayer(goTeam, team, oppPlayer);
        }

        return team;
    }

    /// <summary>
    /// Same as LoadPlayer but from received data: the serve type comes from a ground-serve flag,
    /// ground when true, jump otherwise.
    /// </summary>
    private void LoadMultiplayer(GameObject goTeam, Team team, Multiplayer oppPlayer) {
        // Spawn the player
        GameObject goPlayer;
        // Same prefab choice as LoadPlayer, with vertical stripes as the fallback.
        switch (team.jersey_type) {
            case Team.JERSEY_TYPE_SOLID:
                goPlayer = Instantiate(this.prefabPlayerSolid, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
            case Team.JERSEY_TYPE_HORIZONTAL_STRIPES:
                goPlayer = Instantiate(this.prefabPlayerHorizontal, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
            default:
                goPlayer = Instantiate(this.prefabPlayerVertical, new Vector3(0f, 0f, 0f), Quaternion.identity);
                break;
        }

        goPlayer.transform.parent = goTeam.transform;
        Player player = goPlayer.GetComponent<Player>();

        // Continues the shared sorting counter, so opponent sprites draw above any players loaded
        // before them.
        goPlayer.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Skin").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Jersey").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
        goPlayer.transform.Find("Hair").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;

        player.team = team;

        // The move list is created when the first opponent player is loaded.
        PlayerMove move = goPlayer.GetComponent<PlayerMove>();
        if (player.team.movePlayers == null) {
            player.team.movePlayers = new System.Collections.ArrayList();
        }

        player.team.movePlayers.Add(move);

        player.positionId = oppPlayer.positionId;
        player.short_name = oppPlayer.short_name;
        player.long_name = oppPlayer.long_name;
        player.real_name = oppPlayer.real_name;
        player.agility = oppPlayer.agility;
        player.height = oppPlayer.height;
        player.spikeHeight = oppPlayer.spikeHeight;
        player.blockHeight = oppPlayer.blockHeight;
        player.precision = oppPlayer.precision;
        player.serveType = oppPlayer.isGroundServeType == true ? Player.ServeType.GROUND : Player.ServeType.JUMP;
        player.servePosition = oppPlayer.servePosition;
        player.ballDistributionPercent = oppPlayer.ballDistributionPercent;
        player.skin_color = oppPlayer.skin_color;
        player.hair_color = oppPlayer.hair_color;
        player.lefty = oppPlayer.lefty;

        // set the skin color
        var goSkin = player.gameObject.transform.Find("Skin").gameObject;
        goSkin.GetComponent<SpriteRenderer>().color = player.GetSkinColor();

        // set the hair color
        var goHair = player.gameObject.transform.Find("Hair").gameObject;
        goHair.GetComponent<SpriteRenderer>().color = player.GetHairColor();

        var goJersey = player.gameObject.transform.Find("Jersey").gameObject;
        // Libero gets the libero color; everyone else gets the jersey color.
        if (player.positionId == Player.Position.LB) {    // If it is libero
            goJersey.GetComponent<SpriteRenderer>().color = team.libero_color;
        } else if (player.positionId != Player.Position.LB) {
            goJersey.GetComponent<SpriteRenderer>().color = team.jersey_color;
        }

        // A random starting spot from 0 to 9 on each axis of the team's half, as in LoadPlayer.
        float x = RandomGenerator.GetRange(0f, 9f, player, false);
        float y = RandomGenerator.GetRange(0f, 9f, player, false);
        goPlayer.transform.localPosition = new Vector3(x, y, 0);
        goPlayer.transform.localRotation =     Quaternion.identity.normalized;

        // Make label
        if (Settings.getShowPlayerNames()) {
            // The name label is built only when names are enabled, and is colored by position
            // below.
            GameObject goPlayerLabel = Instantiate(this.prefabPlayerLabel);
            goPlayerLabel.transform.SetParent(this.canvasFloor.transform, false);
            goPlayerLabel.GetComponent<Text>().text = player.short_name.ToUpper();
            goPlayerLabel.GetComponent<PlayerLabel>().player = goPlayer;
            if (!Settings.getShowPlayerShadows()) {
                Destroy(goPlayerLabel.GetComponent<UnityEngine.UI.Outline>());
            }
            switch (player.positionId) {
                case Team.POSITION_ID_SETTER:
                    goPlayerLabel.GetComponent<Text>().color = this.colorS;
                    break;
                case Team.POSITION_ID_LEFT_HITTER_1:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLH1;
                    break;
                case Team.POSITION_ID_LEFT_HITTER_2:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLH2;
                    break;
                case Team.POSITION_ID_MIDDLE_BLOCKER_1:
                    goPlayerLabel.GetComponent<Text>().color = this.colorMB1;
                    break;
                case Team.POSITION_ID_MIDDLE_BLOCKER_2:
                    goPlayerLabel.GetComponent<Text>().color = this.colorMB2;
                    break;
                case Team.POSITION_ID_RIGHT_HITTER:
                    goPlayerLabel.GetComponent<Text>().color = this.colorRH;
                    break;
                case Team.POSITION_ID_LIBERO:
                    goPlayerLabel.GetComponent<Text>().color = this.colorLB;
                    break;
            }
        }

        // Movement and state machine are set up last, after all attributes are copied.
        player.move.InitSpeedParams();
        player.MakeFSM();

        team.AddPlayer(player);
    }

    /// <summary>
    /// Final multiplayer step, matching the second half of Start but reading match.matchInfo. It
    /// needs match.userTeam, match.opponentTeam and match.matchInfo all set; it restores winners on
    /// resume, sets rotations and labels, chooses the first server, checks liberos and posts the
    /// start or resume notification.
    /// </summary>
    public void SetRotationsAndLabels() {
        if (GameControl.control.startNewMatch == false) {
            // "user" maps to the user team and any other non-empty string to the opponent; null or
            // empty leaves the field untouched.
            if (match.matchInfo.pointWinner != null && match.matchInfo.pointWinner.Length > 0) {
                if (match.matchInfo.pointWinner == "user") {
                    match.pointWinner = match.userTeam;
                } else {
                    match.pointWinner = match.opponentTeam;
                }
            }
            if (match.matchInfo.previousPointWinner != null && match.matchInfo.previousPointWinner.Length > 0) {
                if (match.matchInfo.previousPointWinner == "user") {
                    match.previousPointWinner = match.userTeam;
                } else {
                    match.previousPointWinner = match.opponentTeam;
                }
            }
            match.matchInfo.nrRestarts += 1;
        }

        // Set rotaions
        match.userTeam.rotations = Rotation.LoadRotations(match.userTeam);
        // The stored index is zero-based; the displayed number is one higher.
        match.userTeam.currentRotation = match.userTeam.rotations[match.matchInfo.userTeamCurrentRotation];
        match.userTeam.currentRotationNr = match.matchInfo.userTeamCurrentRotation + 1;

        match.opponentTeam.rotations = Rotation.LoadRotations(match.opponentTeam);
        match.opponentTeam.currentRotation = match.opponentTeam.rotations[match.matchInfo.opponentTeamCurrentRotation];
        match.opponentTeam.currentRotationNr = match.matchInfo.opponentTeamCurrentRotation + 1;

        if (match.userTeam.side == Court.Side.UP) {
            match.userTeam.rotationLabel = this.rotationUp;
            match.opponentTeam.rotationLabel = this.rotationDown;

            match.userTeam.teamNameLabel = this.teamUp;
            match.opponentTeam.teamNameLabel = this.teamDown;

            match.userTeam.pointsLabel = pointsUp;
            match.opponentTeam.pointsLabel = pointsDown;

            match.userTeam.setsLabel = setsUp;
            match.opponentTeam.setsLabel = setsDown;
        } else {
            match.userTeam.rotationLabel = this.rotationDown;
            match.opponentTeam.rotationLabel = this.rotationUp;

            match.userTeam.teamNameLabel = this.teamDown;
            match.opponentTeam.teamNameLabel = this.teamUp;

            match.userTeam.pointsLabel = pointsDown;
            match.opponentTeam.pointsLabel = pointsUp;

            match.userTeam.setsLabel = setsDown;
            match.opponentTeam.setsLabel = setsUp;
        }

        match.userTeam.teamNameLabel.text = match.userTeam.short_name;
        match.opponentTeam.teamNameLabel.text = match.opponentTeam.short_name;
        match.userTeam.updateRotationLabel(match.matchInfo.result.GetChallengesLeft(match.userTeam.id));
        match.opponentTeam.updateRotationLabel(match.matchInfo.result.GetChallengesLeft(match.opponentTeam.id));

        // Case-insensitive. Anything other than "user" makes the opponent serve first.
        if (match.matchInfo.whoIsServing.ToLower() == "user") {
            match.whoIsServingFirst = match.userTeam;
        } else {
            match.whoIsServingFirst = match.opponentTeam;
        }

        // check libero
        match.userTeam.currentRotation.CheckLibero(match.whoIsServingFirst, match.matchInfo.useLibero);
        match.opponentTeam.currentRotation.CheckLibero(match.whoIsServingFirst, match.matchInfo.useLibero);

        //update intersticial vars
        GameObject goAdMob = GameObject.Find("AdsSingleton");
        // Only the interstitial is requested here; no banner is loaded.
        if (goAdMob != null) {
            GameControl.control.showInterstitial = true;
            AdMobControl ad = goAdMob.GetComponent<AdMobControl>();
            ad.RequestInterstitial();
        }

        if (GameControl.control.startNewMatch) {
            NotificationCenter.Instance().PostNotification(null, Event.START_MATCH);
        } else {
            // After the increment, a count over 1 awards the point to the opponent and runs
            // end-of-point handling at once, as in Start.
            if (match.matchInfo.nrRestarts > 1) {
                match.pointWinner = match.opponentTeam;
                match.matchInfo.pointWinner = "opponent";
                match.state = Match.State.END_OF_POINT;
                match.HandleEndOfPointOnScreen(match.opponentTeam, false);
                StartCoroutine(match.HandleEndOfPointOnDevice(match.opponentTeam, 0f));
            } else {
                match.RefreshResult();
                if (match.matchInfo.pointWinner != null) {
                    if (match.matchInfo.pointWinner == "user") {
                        NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_STARTS_POINT);
                    } else {
                        NotificationCenter.Instance().PostNotification(this, Event.COMPUTER_TEAM_STARTS_POINT);
                    }
                } else {
                    NotificationCenter.Instance().PostNotification(null, Event.START_MATCH);
                }
            }
        }
    }
}
