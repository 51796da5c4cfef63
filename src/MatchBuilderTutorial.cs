using UnityEngine;
using UnityEngine.UI;
using System;


/// <summary>
/// Loads a training match into the training scene.
/// </summary>
public class MatchBuilderTutorial : MonoBehaviour {
  /* all used prefabs */
  public GameObject prefabTeam;
  public GameObject prefabPlayerSolid;
  public GameObject prefabPlayerVertical;
  public GameObject prefabPlayerHorizontal;
  public GameObject prefabPlayerLabel;
  public GameObject canvas;
  public GameObject canvasFloor;
  public Text logText;

  public HintManager hintManager;
  public ChallengeManager challengeManager;
  public RectTransform buttonBack;

  /* Local vars */
  int orderInLayer;

  /* The object defining the game */
  Match match;

  /* Teams UI elements */
  public Text teamUp;
  public Text teamDown;
  public Text rotationUp;
  public Text rotationDown;
  public Text setsUp;
  public Text setsDown;
  public Text pointsUp;
  public Text pointsDown;

  /* Set use to be overwritten from Unity prefab manually */
  public Color colorS = Color.red;
  public Color colorLH1 = new Color(0.58f, 0.68f, 0.87f);
  public Color colorLH2 = Color.green;
  public Color colorMB1 = Color.cyan;
  public Color colorMB2 = new Color(0.98f, 0.66f, 0.95f);
  public Color colorRH = Color.white;
  public Color colorLB = Color.magenta;

  /// <summary>
  /// Creates all needed objects.
  /// </summary>
  void Start() {
    // Runs only in tutorial mode, so this component can sit in a shared scene without building a
    // second match.
    if (!GameControl.control.isTutorialGame) {
      return;
    }

    // Any failure during setup is logged rather than thrown, which leaves the scene partly built;
    // START_MATCH is then never posted.
    try {
      // Resets time scale in case an earlier scene left the game paused or slowed.
      Time.timeScale = 1;

      ProbabilityCalculator.init();

      orderInLayer = 0;

      /* create game objects */
      match = GameObject.Find("Match").GetComponent<Match>();
      // The random generator needs the match instance, so it must be initialised after the Match
      // lookup and before LoadTeam, which draws random player positions.
      RandomGenerator.Init(match); // create random numbers generator

      StatManager statMgr = GameObject.Find("StatManager").GetComponent<StatManager>();

      // load match info
      int matchId = statMgr.getNewMatchId();
      match.type = Match.MatchType.SINGLE;

      MatchInfo matchInfo = new MatchInfo();
      matchInfo.type = MatchInfo.MatchType.SINGLE;
      matchInfo.matchId = matchId;
      matchInfo.userTeamId = 15;
      matchInfo.opponentTeamId = 2;
      // Zero-based index into the loaded rotations; the displayed rotation number is this plus one
      // (4 shows as 5).
      matchInfo.userTeamCurrentRotation = 4;
      matchInfo.opponentTeamCurrentRotation = 1;
      matchInfo.userTeamSide = Court.Side.UP;
      matchInfo.opponentTeamSide = Court.Side.DOWN;
      matchInfo.useStats = false;
      statMgr.isEnabled = matchInfo.useStats;
      matchInfo.useLibero = false;
      matchInfo.useShotControl = false;
      matchInfo.pointsInSet = 10;
      matchInfo.nrOfSets = 1;
      matchInfo.whoIsServing = Settings.getFirstServe();
      matchInfo.status = MatchInfo.Status.NOT_STARTED;
      // Result takes the opponent team first here, in line with the opponent serving first below.
      matchInfo.result = new Result(matchInfo.opponentTeamId, matchInfo.userTeamId,
                                    matchInfo.nrOfSets, matchInfo.pointsInSet, true);

      hintManager.userSide = Court.Side.UP;

      match.matchInfo = matchInfo;

      // load crowd according to settings
      if (!Settings.getShowAudiance())
      {
        GameObject crowd = GameObject.Find("Crowd");   
        if (crowd != null)
        {
          crowd.SetActive(false);
        }
      }

      // load teams
      int userId = matchInfo.userTeamId;
      Court.Side userSide = matchInfo.userTeamSide;
      // The user team is loaded before the opponent, so its player sprites get the lower
      // sortingOrder values.
      match.userTeam = LoadTeam("UserTeam", userId, userSide, true);

      int oppId = matchInfo.opponentTeamId;
      Court.Side oppSide = matchInfo.opponentTeamSide;
      match.opponentTeam = LoadTeam("OpponentTeam", oppId, oppSide, false);

      // Each team keeps a reference to the other; both teams must exist before these links are
      // set.
      match.userTeam.opponent = match.opponentTeam;
      match.opponentTeam.opponent = match.userTeam;

      // load user team in statistics
      statMgr.userTeamId = userId;

      // Load rotations and set them to the starting rotations of the match
      match.userTeam.rotations = Rotation.LoadRotations(match.userTeam);
      // Rotations must be loaded before indexing; the index must be within the list returned by
      // LoadRotations.
      match.userTeam.currentRotation = match.userTeam.rotations[matchInfo.userTeamCurrentRotation];
      match.userTeam.currentRotationNr = matchInfo.userTeamCurrentRotation + 1;

      match.opponentTeam.rotations = Rotation.LoadRotations(match.opponentTeam);
      match.opponentTeam.currentRotation = match.opponentTeam.rotations[matchInfo.opponentTeamCurrentRotation];
      match.opponentTeam.currentRotationNr = matchInfo.opponentTeamCurrentRotation + 1;

      // assign the score text components to the teams
      match.userTeam.rotationLabel = rotationUp;
      match.opponentTeam.rotationLabel = rotationDown;

      match.userTeam.teamNameLabel = teamUp;
      match.opponentTeam.teamNameLabel = teamDown;

      match.userTeam.pointsLabel = pointsUp;
      match.opponentTeam.pointsLabel = pointsDown;

      match.userTeam.setsLabel = setsUp;
      match.opponentTeam.setsLabel = setsDown;

      // Labels are assigned before this, so teamNameLabel is only non-null from this point on.
      match.userTeam.teamNameLabel.text = match.userTeam.short_name;
      match.opponentTeam.teamNameLabel.text = match.opponentTeam.short_name;

      match.userTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(match.userTeam.id));
      match.opponentTeam.updateRotationLabel(matchInfo.result.GetChallengesLeft(match.opponentTeam.id));

      // the opponent serves first; decide liberos role
      match.whoIsServingFirst = match.opponentTeam;
      // CheckLibero depends on whoIsServingFirst, so the serving team must be set first.
      match.userTeam.currentRotation.CheckLibero(match.whoIsServingFirst, false);
      match.opponentTeam.currentRotation.CheckLibero(match.whoIsServingFirst, false);

      GameObject adSingleton = GameObject.Find("AdsSingleton");
      // Ads are set up only when the ads object is in the scene; without it the tutorial still
      // runs.
      if (adSingleton != null)
      {
        GameControl.control.showInterstitial = true;
        AdMobControl admobController = adSingleton.GetComponent<AdMobControl>();
        admobController.RequestInterstitial();
        admobController.LoadBanner();
      }
      // Posted last, so listeners see fully built teams, labels and rotations.
      NotificationCenter.Instance().PostNotification(null, Event.START_MATCH);
    }
    catch (Exception e)
    {
      Debug.LogException(e);
    }
  }

  /// <summary>
  /// Loads the team.
  /// </summary>
  /// <param name="name">Name.</param>
  /// <param name="id">Identifier.</param>
  /// <param name="side">Side.</param>
  /// <param name="isUserTeam">If set to <c>true</c> is user team.</param>
  public Team LoadTeam(string name, int id, Court.Side side, bool isUserTeam)
  {
    GameObject goTeam;

    /* Load team object from prefab */

    // one team must be moved up because of their position on the court during the game
    if (side == Court.Side.DOWN) {
        goTeam = Instantiate(prefabTeam, new Vector3(0, 0, 0), Quaternion.identity);
    } else {
        goTeam = Instantiate(prefabTeam, new Vector3(9f, 18f, 0), Quaternion.Euler(0,0,180));
    }

    goTeam.name = name;
    Team team = goTeam.GetComponent<Team>();

    team.isUserTeam = isUserTeam;

    /* Load team details from database and save to Team object */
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
    /* Load players to this team */
    foreach (Player dbPlayer in dbTeam.players)
    {
      // Players are created in the order of the database list; this order sets their sprite
      // sorting order.
      LoadPlayer(goTeam, team, dbPlayer);
    }

    return team;
  }

  /// <summary>
  /// Loads the player.
  /// </summary>
  /// <param name="goTeam">Team game object.</param>
  /// <param name="team">Team.</param>
  /// <param name="dbPlayer">Player details from database.</param>
  public void LoadPlayer(GameObject goTeam, Team team, Player dbPlayer)
  {
    /* Load the player prefab */
    GameObject goPlayer;
    // Any jersey type that is neither SOLID nor HORIZONTAL uses the vertical prefab.
    switch (team.jersey_type)
    {
      case (int)MatchBuilder.JerseyPattern.SOLID:
        goPlayer = Instantiate(prefabPlayerSolid, 
                               new Vector3(0,0,0), Quaternion.identity);
        break;
      case (int)MatchBuilder.JerseyPattern.HORIZONTAL:
        goPlayer = Instantiate(prefabPlayerHorizontal, 
                               new Vector3(0,0,0), Quaternion.identity);
        break;
      default:
        goPlayer = Instantiate(prefabPlayerVertical, 
                               new Vector3(0,0,0), Quaternion.identity);
        break;
    }

    /* Set the instantiated object first */
    goPlayer.transform.parent = goTeam.transform;

    /* Modify the new player with info from DB */
    Player player = goPlayer.GetComponent<Player>();

    // Prevent order-in-layer artifacts between the body/skin/hair/jersey sprites:
    goPlayer.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
    goPlayer.transform.Find("Skin").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
    goPlayer.transform.Find("Jersey").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;
    goPlayer.transform.Find("Hair").GetComponent<SpriteRenderer>().sortingOrder = orderInLayer++;

    player.team = team;

    PlayerMove move = goPlayer.GetComponent<PlayerMove>();
    // The list is created on the first player, so each team's move list holds its players in load
    // order.
    if (player.team.movePlayers == null) {
      player.team.movePlayers = new System.Collections.ArrayList();
    }
    player.team.movePlayers.Add(move);

    /* Load Player details from database and save to Player object */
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

    /* Create skin and hair color */
    GameObject skin = player.gameObject.transform.Find("Skin").gameObject;
    skin.GetComponent<SpriteRenderer>().color = player.GetSkinColor();

    GameObject hair = player.gameObject.transform.Find("Hair").gameObject;
    hair.GetComponent<SpriteRenderer>().color = player.GetHairColor();

    /* Set Jersey color. If player = Libero, then override default team jersey color 
     * with libero color 
     */
    GameObject jersey = player.gameObject.transform.Find("Jersey").gameObject;
    // Liberos jersey can be a different color
    if (player.positionId == Player.Position.LIBERO)
    {
      jersey.GetComponent<SpriteRenderer>().color = team.libero_color;
    }
    else if (player.positionId != Player.Position.LIBERO)
    {
      jersey.GetComponent<SpriteRenderer>().color = team.jersey_color;
    }

    /* Randomize players starting position X and Y */
    float locationX = RandomGenerator.GetRange(0f, 9f, player);
    float locationY = RandomGenerator.GetRange(0f, 9f, player);
    goPlayer.transform.localPosition = new Vector3(locationX, locationY, 0);

    goPlayer.transform.localRotation = Quaternion.Euler(0, 0, 0);

    /**
     * Show or hide names and shadows depending on settings
     */
    if (Settings.getShowPlayerNames())
    {
      // The label lives on the floor canvas, not under the player, so PlayerLabel is handed the
      // player object to follow.
      GameObject playerLabel = Instantiate(prefabPlayerLabel);

      playerLabel.transform.SetParent(canvasFloor.transform, false);
      playerLabel.GetComponent<Text>().text = player.short_name.ToUpper();
      playerLabel.GetComponent<PlayerLabel>().player = goPlayer;

      // remove the outline component
      if (!Settings.getShowPlayerShadows())
      {
        // Destroy is deferred to the end of the frame, so the outline still exists for the rest of
        // this call.
        Destroy(playerLabel.GetComponent<Outline>());
      }

      // set the label color according to the position
      switch (player.positionId) {
        case Player.Position.PASSER:
          playerLabel.GetComponent<Text>().color = colorS;
          break;
        case Player.Position.LEFTY_HITTER_1:
          playerLabel.GetComponent<Text>().color = colorLH1;
          break;
        case Player.Position.LEFTY_HITTER_2:
          playerLabel.GetComponent<Text>().color = colorLH2;
          break;
        case Player.Position.MIDDLE_HITTER_1:
          playerLabel.GetComponent<Text>().color = colorMB1;
          break;
        case Player.Position.MIDDLE_HITTER_2:
          playerLabel.GetComponent<Text>().color = colorMB2;
          break;
        case Player.Position.RIGHT_HITTER:
          playerLabel.GetComponent<Text>().color = colorRH;
          break;
        case Player.Position.LIBERO:
          playerLabel.GetComponent<Text>().color = colorLB;
          break;
      }
    }


    /* Init players speed params + player state */
    player.move.InitSpeedParams();

    /* Init player state machine */
    player.MakeFSM();

    /* Add the player to the team */
    team.AddPlayer(player);

  }

  public Match getMatch () {
    return match;
  }
}
