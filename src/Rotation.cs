/*
 * Holds one of a team's six court rotations: which player stands in each numbered zone, which
 * player attacks from each attack zone, and the moving patterns that give each zone's player a
 * target spot. LoadRotations builds all six from XML text resources. Callers then run CheckLibero
 * or restoreState to derive activePlayers from standardPlayers, with the libero swapped in for a
 * back-row middle blocker. MovePlayers or SetPlayerLocations then send each active player to a
 * point from the chosen pattern. getPreciseLocation turns a pattern entry into a concrete point
 * and adds per-player randomness.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.IO;
using System.Xml;

public class Rotation
{
  public string name;
	public Team team;
	/// <summary>
	/// Zone number to player, as read from the formation section; this class only adds to it while
	/// loading, and activePlayers is rebuilt from it.
	/// </summary>
	public Dictionary<int, Player> standardPlayers = new Dictionary<int, Player>();
	public Dictionary<int, Player> activePlayers = new Dictionary<int, Player>(); // subset du standardPlayers  with a a libero substitution
  /// <summary>
  /// Attack zone number, from a formation position's attack_zone attribute, to the player at that
  /// position; only zones above zero are stored, and GetQuickHitter reads zone 3.
  /// </summary>
  public Dictionary<int, Player> attackerFromZone = new Dictionary<int, Player>();
  /// <summary>
  /// Filled only while loading, so MovePlayers and SetPlayerLocations throw KeyNotFoundException
  /// for a pattern type the XML did not define.
  /// </summary>
  private Dictionary<MovingPattern.PatternType, MovingPattern> movingPatterns;
	public MovingPattern currentMovingPattern;
  /// <summary>
  /// Cleared and refilled by MovePlayers and SetPlayerLocations with the players whose pattern
  /// entry is typed block.
  /// </summary>
  public List<Player> blockers = new List<Player>();
	public bool liberoOnCourt;
	
	public Rotation (Team team)
	{
    this.team = team;
    movingPatterns = new Dictionary<MovingPattern.PatternType, MovingPattern>();
	}

	public void CheckLibero(Team servingTeam, bool useLibero)
	{
		liberoOnCourt = false;
		// Starts from a fresh copy each time, so a libero swap from an earlier call never carries
		// over; any deactivated lineup player is then reactivated.
		activePlayers = new Dictionary<int, Player>(standardPlayers);		
		foreach (Player player in activePlayers.Values) 
		{
			if (!player.gameObject.activeSelf)
			{
				player.gameObject.SetActive(true);
			}
		}
		
		// With the libero unused, it is deactivated and parked at (25, 25, 0), the same spot a
		// swapped-out middle blocker is moved to.
		if (!useLibero)
		{
			team.f_libero.gameObject.SetActive(false);
			team.f_libero.transform.localPosition = new Vector3(25, 25, 0);
			return;
		}
		
		// The receiving side always takes the libero.
		if (team != servingTeam) 
		{
			SendLiberoToCourt(useLibero);  
			liberoOnCourt = true;
		}
		else
		{
			// When a middle blocker serves, the libero stays off, because SendLiberoToCourt checks
			// zone 1 first and would otherwise replace the server.
			if (GetServer() == team.f_middle_blocker_1 || GetServer() == team.f_middle_blocker_2) 
			{
				team.f_libero.gameObject.SetActive(false);
				team.f_libero.transform.localPosition = new Vector3(25, 25, 0);
			} 
			else
			{
				SendLiberoToCourt(useLibero);        
				liberoOnCourt = true;
			}
		}
	}

	/// <summary>
	/// Checks zones 1, 5 and 6 in that order and replaces only the first one holding a middle
	/// blocker. The replaced player is set idle and parked at (25, 25, 0), and the libero is set
	/// idle and activated. Example: middle_blocker_2 in zone 5 and no middle blocker in zone 1
	/// gives activePlayers[5] = libero. Only activePlayers changes, so standardPlayers keeps the
	/// real lineup. Keys 1, 5 and 6 must exist.
	/// </summary>
	private void SendLiberoToCourt(bool useLibero)
	{
		if (!useLibero)
			return;

		if (activePlayers[1] == team.f_middle_blocker_1 || activePlayers[1] == team.f_middle_blocker_2)
		{
			activePlayers[1].SetStateUnconditional(Transition.IDLE, null);
			activePlayers[1].transform.localPosition = new Vector3(25, 25, 0);
			activePlayers [1] = team.f_libero;
			team.f_libero.SetStateUnconditional (Transition.IDLE, null);
			team.f_libero.gameObject.SetActive (true);
		}
		else if (activePlayers[5] == team.f_middle_blocker_1 || activePlayers[5] == team.f_middle_blocker_2) {

			activePlayers[5].SetStateUnconditional(Transition.IDLE, null);
			activePlayers[5].transform.localPosition = new Vector3(25, 25, 0);
			activePlayers [5] = team.f_libero;
			team.f_libero.SetStateUnconditional (Transition.IDLE, null);
			team.f_libero.gameObject.SetActive (true);
		}
		else if (activePlayers[6] == team.f_middle_blocker_1 || activePlayers[6] == team.f_middle_blocker_2) {
			activePlayers[6].SetStateUnconditional(Transition.IDLE, null);
			activePlayers[6].transform.localPosition = new Vector3(25, 25, 0);
			activePlayers [6] = team.f_libero;
			team.f_libero.SetStateUnconditional (Transition.IDLE, null);
			team.f_libero.gameObject.SetActive (true);
		}
	}
	
	/// <summary>
	/// Reads the active lineup, so the result depends on the last CheckLibero or restoreState call.
	/// </summary>
	public Player GetServer()
	{
		return activePlayers [1];
	}

	public Player GetSetter()
	{
		return team.f_setter;
	}

  /// <summary>
  /// Throws KeyNotFoundException if no formation position declared attack_zone 3.
  /// </summary>
  public Player GetQuickHitter()
  {
    return attackerFromZone[3];
  }
	
	
	public void MovePlayers(MovingPattern.PatternType movingPatternType, bool moveHitter)
	{
    // Each key of the pattern must also be a key of activePlayers, or the lookup below throws.
    currentMovingPattern = movingPatterns[movingPatternType];
		blockers.Clear();
    foreach (int key in currentMovingPattern.playerLocations.Keys)
		{
			Player player = activePlayers[key];
			PlayerLocation playerLocation = currentMovingPattern.playerLocations[key];
			
      // The next hitter is still recorded as a blocker when its entry says block; only its
      // movement is skipped.
      if (playerLocation.type != null && playerLocation.type == "block")
			{
        blockers.Add(player);				
			}
			
			// Pour eviter de deplacer l'attaquant (ex: dans le cas du service)
      bool isHitter = (player == team.nextHitter);
			
      if (isHitter && !moveHitter)
				continue;

			SidePoint p = getPreciseLocation(playerLocation, player);
			player.SetDesiredDestination(p);
		}
	}

	// Utilise par les blocs IA
  public void SetPlayerLocations(MovingPattern.PatternType movingPatternType)
  {
    // Same walk as MovePlayers, but every player, the hitter included, is placed at once through
    // SetPosition instead of being given a destination.
    currentMovingPattern = movingPatterns[movingPatternType];
    blockers.Clear();
    foreach (int key in currentMovingPattern.playerLocations.Keys)
    {
      Player player = activePlayers[key];
      PlayerLocation playerLocation = currentMovingPattern.playerLocations[key];

      if (playerLocation.type != null && playerLocation.type == "block")
      {
        blockers.Add(player);       
      }

      SidePoint p = getPreciseLocation(playerLocation, player);

      player.SetPosition(p);
    }
  }
	
	/// <summary>
	/// Chooses how to derive the point from the entry's type string. A null or unrecognised type
	/// returns the stored point unchanged. The other types draw random values through the player,
	/// so two calls for the same entry can give different points.
	/// </summary>
	public SidePoint getPreciseLocation(PlayerLocation pl, Player p)
	{
		if (pl.type != null)
		{
			if (pl.type == "approximate")
			{
				// Pour les joueurs qui ont une marge de manoeuvre
				SidePoint res = ProbabilityCalculator.GetRandomLocationAroundPoint(pl.sp, Constants.playerMovingPatternTypeAproximateMaxDistance, p);
				
				// Clamps each axis to 0..9; for example, a draw at x = 9.3 becomes 9 and one at y
				// = -0.2 becomes 0.
				if (res.vector.x < 0)
					res.vector = new Vector3(0, res.vector.y, res.vector.z);
				
				if (res.vector.x > 9)
					res.vector = new Vector3(9, res.vector.y, res.vector.z);
				
				if (res.vector.y < 0)
					res.vector = new Vector3(res.vector.x, 0, res.vector.z);
				
				if (res.vector.y > 9)
					res.vector = new Vector3(res.vector.x, 9, res.vector.z);

				// The random point takes the pattern's heading, not whatever heading the draw
				// produced.
				res.Heading = pl.sp.Heading;
				
				return res;
			}
			else if (pl.type == "attack_start")
			{
				
				// Pour les general au debut de l'attaque
				SidePoint res = null;
				
				// Left-handed players use the xl/yl/headingl point, so any attack_start entry for
				// a lefty needs those attributes in the XML.
				if (p.lefty)
				{
					res = ProbabilityCalculator.GetRandomLocationAroundPoint(pl.spLeft, Constants.playerMovingPatternTypeAttackStartMaxDistance, p);
					res.Heading = pl.spLeft.Heading;
				}
				else
				{
					res = ProbabilityCalculator.GetRandomLocationAroundPoint(pl.sp, Constants.playerMovingPatternTypeAttackStartMaxDistance, p);
					res.Heading = pl.sp.Heading;
				}
				
				return res;
			}
      else if (pl.type == "min_max")
      {
        // Scales the range by a draw from GetRange(0, 1); with min_x 2, max_x 4 and a draw of
        // 0.25, x = 2 + 0.25 * 2 = 2.5.
        float x = pl.min_x + RandomGenerator.GetRange(0, 1, p, false) * (pl.max_x - pl.min_x);
        float y = pl.min_y + RandomGenerator.GetRange(0, 1, p, false) * (pl.max_y - pl.min_y);

        SidePoint res = new SidePoint(new Vector3(x, y, 0), pl.sp.Heading);

        return res;
      }
      else if (pl.type == "block")
      {
        // Shifts x left by 0.15, then adds a draw up to the block span; with sp.x = 4 and a draw
        // of 0.1, x = 3.95, while y stays fixed.
        float x = pl.sp.vector.x - 0.15f + RandomGenerator.GetRange(0, Constants.playerMovingPatternBlockXSpan, p, false);
        float y = pl.sp.vector.y;

        SidePoint res = new SidePoint(new Vector3(x, y, 0), pl.sp.Heading);

        return res;
      }
      else 
			{
				// SidePoint is a reference type, so this hands back the stored object itself, not
				// a copy.
				return pl.sp;
			}		
		}
		else
		{
			return pl.sp;
		}
	}

	/// <summary>
	/// Index 0 to 5 of the result holds rotation_1 to rotation_6; an entry is null if its load
	/// caught a UnityException.
	/// </summary>
	public static List<Rotation> LoadRotations(Team team)
	{
		List<Rotation> rotations = new List<Rotation>();
		
		rotations.Add(LoadRotation("rotation_1", team));
		rotations.Add(LoadRotation("rotation_2", team));
		rotations.Add(LoadRotation("rotation_3", team));
		rotations.Add(LoadRotation("rotation_4", team));
		rotations.Add(LoadRotation("rotation_5", team));
		rotations.Add(LoadRotation("rotation_6", team));
		
		return rotations;
	}
	
	/// <summary>
	/// Streams the XML element by element. levelName records whether the last section tag was
	/// formation or moving_patterns, because a position element means a lineup slot in one and a
	/// pattern point in the other. The rotation element must come before both sections, and each
	/// moving_pattern before its positions, since later branches write into those objects.
	/// </summary>
	private static Rotation LoadRotation(string name, Team team)
	{
		try
		{
			var settings = new XmlReaderSettings();

			// ----------------------------------------------------
			TextAsset textXml = (TextAsset )Resources.Load ("XML/"+ name, typeof(TextAsset));
			StringReader strRader = new StringReader(textXml.text);
			XmlReader reader = XmlReader.Create(strRader);
			// ---------------------------------------------------

			string nodeName = null;
			string type = null;
			Rotation rotation = null;
			MovingPattern movingPattern = null;
			string levelName = null;

			// Only element starts are handled, so levelName stays set until the next section tag,
			// not until the section closes.
			while (reader.Read())
			{
				if (XmlNodeType.Element.Equals(reader.NodeType))
				{
					nodeName = reader.Name;
					type = reader.GetAttribute("type");

					if (nodeName.Equals("rotation"))
					{
						rotation = new Rotation(team);
					}
					else if (nodeName.Equals("formation"))
					{
						levelName = "formation";
					}
					else if (nodeName.Equals("moving_patterns"))
					{
						levelName = "moving_patterns";        
					}
					else if (nodeName.Equals("position") && levelName.Equals("formation"))
					{
						int positionNr = Convert.ToInt32(reader.GetAttribute("name"));
						string playerName = reader.GetAttribute("player");
            string alternate = reader.GetAttribute("alternate");

            // An unrecognised player name adds nothing for that position.
            if (playerName.Equals("setter"))
						{
							rotation.standardPlayers.Add(positionNr, team.f_setter);
						}
						else if (playerName.Equals("middle_blocker_1"))
						{
							rotation.standardPlayers.Add(positionNr, team.f_middle_blocker_1);
						}
						else if (playerName.Equals("middle_blocker_2"))
						{
							rotation.standardPlayers.Add(positionNr, team.f_middle_blocker_2);
						}
						else if (playerName.Equals("left_hitter_1"))
						{
							rotation.standardPlayers.Add(positionNr, team.f_left_hitter_1);
						}
						else if (playerName.Equals("right_hitter"))
						{
							rotation.standardPlayers.Add(positionNr, team.f_right_hitter);
						}
            else if (playerName.Equals("left_hitter_2"))
            {
              rotation.standardPlayers.Add(positionNr, team.f_left_hitter_2);
            }

            if (reader.GetAttribute("attack_zone") != null)
            {
              string attackZone = reader.GetAttribute("attack_zone");

              if (attackZone != null && attackZone != string.Empty)
              {
                // Reads the player added just above, so the position must name one of the six
                // recognised players.
                int attackZoneAsInt = Convert.ToInt32(attackZone);

                if (attackZoneAsInt > 0)
                { 
                  rotation.attackerFromZone.Add(attackZoneAsInt, rotation.standardPlayers[positionNr]);
                }
              }
            }                   
          }

					if (nodeName.Equals("moving_pattern") && levelName.Equals("moving_patterns"))
					{
						movingPattern = new MovingPattern();
            // The type attribute is an integer cast to the enum; a second pattern with the same
            // type makes Add throw.
            movingPattern.type = (MovingPattern.PatternType)Convert.ToInt32(reader.GetAttribute("type"));
            rotation.movingPatterns.Add(movingPattern.type, movingPattern);
					}
					
					if (nodeName.Equals("position") && levelName.Equals("moving_patterns"))
					{
						SidePoint pos = new SidePoint(Vector3.zero);
						int positionNr = Convert.ToInt32(reader.GetAttribute("name"));

            // Without x the point stays at the origin, and y is read only together with x.
            if (reader.GetAttribute("x") != null) 
						{
              pos.vector.x = float.Parse(reader.GetAttribute("x"), CultureInfo.InvariantCulture);
              pos.vector.y = float.Parse(reader.GetAttribute("y"), CultureInfo.InvariantCulture);
						}
						
						// heading is required on every pattern position.
						pos.Heading = float.Parse(reader.GetAttribute("heading"), CultureInfo.InvariantCulture);
						
						// Cas ou il y a specificite par rapport a la position d'attaque gauche/droite
						PlayerLocation posLoc = new PlayerLocation();
						posLoc.sp = pos;
						
						if (reader.GetAttribute("xl") != null)
						{
							SidePoint posl = new SidePoint(Vector3.zero);
            				posl.vector.x = float.Parse(reader.GetAttribute("xl"), CultureInfo.InvariantCulture);
							posl.vector.y = float.Parse(reader.GetAttribute("yl"), CultureInfo.InvariantCulture);	
							posl.Heading = float.Parse(reader.GetAttribute("headingl"), CultureInfo.InvariantCulture);
							posLoc.spLeft = posl;
						}
						
						// The entry is added before its type is set; the later assignments still
						// reach it, because the same object is stored.
						movingPattern.playerLocations.Add(positionNr, posLoc);

						string nodeType = reader.GetAttribute("type");
						
						// type was read from this same element when it was reached, so it equals
						// nodeType.
						if (type != null)
            {
              posLoc.type = nodeType;
              if (type.Equals("min_max"))
              {               
                posLoc.min_x = float.Parse(reader.GetAttribute("min_x"), CultureInfo.InvariantCulture);
                posLoc.max_x = float.Parse(reader.GetAttribute("max_x"), CultureInfo.InvariantCulture);
                posLoc.min_y = float.Parse(reader.GetAttribute("min_y"), CultureInfo.InvariantCulture);
                posLoc.max_y = float.Parse(reader.GetAttribute("max_y"), CultureInfo.InvariantCulture);
              }
            }
					}
				}
			}

			// Null if the resource had no rotation element.
			return rotation;
		}
		catch (UnityException e)
		{
			Debug.Log(e);
		}
		return null;
	}

  /// <summary>
  /// Rebuilds activePlayers from the lineup and, when asked, reapplies the libero swap to the
  /// dictionary alone, leaving player states, positions and active flags unchanged.
  /// </summary>
  public void restoreState(bool liberoOnCourt)
  {
    activePlayers = new Dictionary<int, Player>(standardPlayers);

    this.liberoOnCourt = liberoOnCourt;
    if (liberoOnCourt) 
      sendLiberoToCourt(liberoOnCourt);
  }

  /// <summary>
  /// Uses the same zone order 1, 5, 6 as SendLiberoToCourt but only rewrites dictionary entries.
  /// </summary>
  private void sendLiberoToCourt(bool useLibero)
  {
    if (!useLibero)
      return;

    if (activePlayers[1] == team.f_middle_blocker_1 || activePlayers[1] == team.f_middle_blocker_2)
    {
      if (activePlayers.ContainsKey(1))
      {
        activePlayers[1] = team.f_libero;
      }
      else
      {
        activePlayers.Add(1, team.f_libero);
      }
    }
    else if (activePlayers[5] == team.f_middle_blocker_1 || activePlayers[5] == team.f_middle_blocker_2)
    {
      if (activePlayers.ContainsKey(5))
      {
        activePlayers[5] = team.f_libero;
      }
      else
      {
        activePlayers.Add(5, team.f_libero);
      }
    }
    else if (activePlayers[6] == team.f_middle_blocker_1 || activePlayers[6] == team.f_middle_blocker_2)
    {
      if (activePlayers.ContainsKey(6))
      {
        activePlayers[6] = team.f_libero;
      }
      else
      {
        activePlayers.Add(6, team.f_libero);
      }
    }
  }

}
