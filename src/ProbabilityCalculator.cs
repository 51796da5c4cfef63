/*
 * Loads hit scenarios once from an XML text resource into a static map, keyed first by move type
 * and then by action side as an int, each key holding a list of HitScenario objects.
 * GetHitLocation rolls a value between 0 and 1 through RandomGenerator, walks the scenarios'
 * cumulative probabilities to pick one, stores it in lastHitScenario and lets that scenario
 * produce the location. The other helpers shift a court or side point by a random offset whose
 * largest radius shrinks as player precision rises. init has to run before any lookup, because the
 * map starts as null.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class ProbabilityCalculator {

	/// <summary>
	/// Move type name, then (int)Player.ActionSide, then the scenarios for that side, in file
	/// order; the list order sets the cumulative probability bands.
	/// </summary>
	static Dictionary<string, Dictionary<int, ArrayList>> hitScenarios = null;

	/// <summary>
	/// Set by GetHitLocation each time a scenario is picked, and left unchanged when it returns
	/// null.
	/// </summary>
	public static HitScenario lastHitScenario;
   
	public static void init() {
		// The null check makes repeated calls load the resource only once.
		if(hitScenarios == null) {
			loadHitScenarios();
			if(!verifyProbabilities()) {
			}
		}
	}
	
	public static Dictionary<string, Dictionary<int, ArrayList>> GetHitScenariosForTest(){
		return hitScenarios;
	}
	
	/// <summary>
	/// True when the roll is at or below probability, so 0.3 gives true for a roll of 0.25 and
	/// false for 0.4.
	/// </summary>
	public static bool getProbabilityResult(float probability, Player p) {
		float val = RandomGenerator.GetRange(0f, 1f, p);
		if(val <= probability)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Throws KeyNotFoundException if the type or the side was never loaded.
	/// </summary>
	public static ArrayList getHitScenariosForTypeAndActionSide(string type, Player.ActionSide actionSide) {
		Dictionary<int, ArrayList> types = hitScenarios[type];
		return types[(int)actionSide];
	}
	
	static bool verifyProbabilities() {
		bool foundError = false;
		return !foundError;
	}
	
	public static void debugHitScenarios() {
		ArrayList allScenarios = new ArrayList();
		// Flattens every side list of every move type into one list, then logs each probability.
		foreach(Dictionary<int, ArrayList> dict in (new List<Dictionary<int, ArrayList>>(hitScenarios.Values)).ToArray()) {
			foreach(ArrayList list in (new List<ArrayList>(dict.Values)).ToArray()) {
				allScenarios.AddRange(list);
			}
		}
		
		foreach(HitScenario hs in allScenarios) {
			Debug.Log(hs.probability);
		}
	}
	
	//Shift a location in a random direction, around the destination point. Location may remain in its side or pass to the other side of the net (smash/overhead)
	public static CourtPoint GetRandomLocationAroundDest(CourtPoint cp, Player p) {
		// The same precision-based radius as GetRandomLocationAroundPoint, but userInput is not
		// passed to RandomGenerator here.
		float maxDistance = GetMaxLocationDistanceForPrecision(p.precision);
		
		float randomMag = RandomGenerator.GetRange(0f, maxDistance, p);
		float randomVecX = RandomGenerator.GetRange(-1f, 1f, p);
		float randomVecY = RandomGenerator.GetRange(-1f, 1f, p);
		// Both axes are drawn from -1 to 1 and normalized, so only the direction comes from them;
		// the length is drawn uniformly between 0 and maxDistance, and Unity's normalized gives a
		// zero vector when both draws are near zero.
		Vector3 randomVector = (new Vector3(randomVecX, randomVecY, 0f)).normalized * randomMag;
		
		//Reflect random shift in case of multiplayer on the same side
		if(p.team.match.isMultiplayerOnSameSide) {
			// Negating x and y turns the offset through 180 degrees; the size stays the same.
			randomVector.x = -randomVector.x;
			randomVector.y = -randomVector.y;
		}
		
		// Clone keeps cp unchanged; only the copy gets the shifted vector.
		CourtPoint newLocation = cp.Clone();
		newLocation.vector = cp.vector + randomVector;
		
		return newLocation;
	}

    public static CourtPoint GetRandomLocationAroundPoint(CourtPoint cp, Player p, bool userInput)
    {
        float maxDistance = GetMaxLocationDistanceForPrecision(p.precision);
        return GetRandomLocationAroundPoint(cp, maxDistance, p, userInput);
    }

	public static float GetMaxLocationDistanceForPrecision(float playerPrecision){
		// Distance grows in a straight line with the precision shortfall: at playerMaxPrecision
		// the result is exactly probabilityCalculatorMinPlayerPrecisionDistance, and each unit
		// below it adds probabilityCalculatorPlayerPrecisionDistanceCoef.
		return Constants.probabilityCalculatorMinPlayerPrecisionDistance + Constants.probabilityCalculatorPlayerPrecisionDistanceCoef * (Constants.playerMaxPrecision - playerPrecision);
	}
	
	//Shift a location in a random direction, around the destination point. Location remains in the same side
	public static CourtPoint GetRandomLocationAroundPoint(CourtPoint cp, float maxDistance, Player p, bool userInput) {
		float randomMag = RandomGenerator.GetRange(0f, maxDistance, p, userInput);
		float randomVecX = RandomGenerator.GetRange(-1f, 1f, p, userInput);
		float randomVecY = RandomGenerator.GetRange(-1f, 1f, p, userInput);
		Vector3 randomVector = (new Vector3(randomVecX, randomVecY, 0f)).normalized * randomMag;
		
		CourtPoint newLocation = cp.Clone();
		newLocation.vector = cp.vector + randomVector;
		
		return newLocation;
	}

	public static SidePoint GetRandomLocationAroundPoint(SidePoint sp, float maxDistance, Player p){
		float randomMag = RandomGenerator.GetRange(0f, maxDistance, p);
		float randomVecX = RandomGenerator.GetRange(-1f, 1f, p);
		float randomVecY = RandomGenerator.GetRange(-1f, 1f, p);
		Vector3 randomVector = (new Vector3(randomVecX, randomVecY, 0f)).normalized * randomMag;
		
		SidePoint newLocation = sp.Clone();
		newLocation.vector = sp.vector + randomVector;
		return newLocation;
	}
	
	public static CourtPoint GetHitLocation(string type, Player player) {
		return GetHitLocation(type, player, false, false, false);
	}

	public static CourtPoint GetHitLocation(string type, Player player, bool addExtraAngle, bool multipleTries, bool userInput) {
		// Each call makes a single roll, and both passes below test it against running sums. With
		// ANY probabilities of 0.5 and 0.5, a roll of 0.7 fails at 0.5 and picks the second
		// scenario at 1.0.
		float probability = RandomGenerator.GetRange(0f, 1f, player, userInput);
		float currProb = 0.0f;
		
		//first check if there are general cases for this move type
		if(hitScenarios[type].ContainsKey((int)Player.ActionSide.ANY)) {
			foreach(HitScenario hc in hitScenarios[type][(int)Player.ActionSide.ANY]) {
				currProb += hc.probability;
				if(probability <= currProb) {
					lastHitScenario = hc;
					return hc.getRandomLocation(player, addExtraAngle, multipleTries, false, userInput);
				}
			}
		}
		
		//if no general cases for this move type, then choose specific cases
		if(Mathf.Abs(currProb) < 0.0001) {
			foreach(HitScenario hc in hitScenarios[type][(int)player.GetActionSide()]) {
				currProb += hc.probability;
				if(probability <= currProb) {
					lastHitScenario = hc;
					return hc.getRandomLocation(player, addExtraAngle, multipleTries, false, userInput);
				}
			}
		}
		
		// Reached when the roll is above the total probability of the list that was walked.
		return null;
	}
	
	static void loadHitScenarios() {
		try { 
			
			TextAsset hitScenariosText = (TextAsset)Resources.Load("XML/hit_scenarios", typeof(TextAsset)); 
			StringReader stringReader = new StringReader (hitScenariosText.text);
			XmlReader reader = XmlReader.Create (stringReader);
			
			Dictionary<int, ArrayList> scenariosByActionSide = new Dictionary<int, ArrayList>();
			ArrayList scenariosList = new ArrayList();
			HitScenario hs = null;
			// xmlElement holds the last opened element's name, so the text node that follows is
			// routed to the matching field of the current scenario.
			string xmlElement = null;
			string xmlType = null;
			string moveType = null;
			hitScenarios = new Dictionary<string, Dictionary<int, ArrayList>>();
			
			while(reader.Read()) {
				// Every element refreshes xmlType from its own type attribute, so the relative
				// flags below depend only on the attribute of that min element.
				if(XmlNodeType.Element.Equals(reader.NodeType))	{
					xmlElement = reader.Name;
					xmlType = reader.GetAttribute("type");
					if(xmlElement.Equals("type")) {
						scenariosByActionSide = new Dictionary<int, ArrayList>();
						moveType = reader.GetAttribute("name");
						// Dictionary.Add throws ArgumentException when a type name repeats, and
						// the catch below handles only UnityException.
						hitScenarios.Add(moveType, scenariosByActionSide);
						
					} else if(xmlElement.Equals("actionSide")) {
						scenariosList = new ArrayList();
						switch(reader.GetAttribute("name")) {
						case "left":
							scenariosByActionSide.Add((int)Player.ActionSide.Left, scenariosList);
							break;
						case "middle":
							scenariosByActionSide.Add((int)Player.ActionSide.Middle, scenariosList);
							break;
						case "right":
							scenariosByActionSide.Add((int)Player.ActionSide.Right, scenariosList);
							break;
						case "any":
							scenariosByActionSide.Add((int)Player.ActionSide.ANY, scenariosList);
							break;
						default:
							// An unrecognised side name still gets a fresh list, but that list is
							// never added to the map, so its scenarios are left out of every
							// lookup.
							break;
						}
					} else if(xmlElement.Equals("scenario")) {
						hs = new HitScenario();
						hs.type = moveType;
						// The scenario joins the list of the most recent actionSide, and its type
						// is the most recent type name.
						scenariosList.Add(hs);
					}
				} else if(XmlNodeType.Text.Equals(reader.NodeType)) {
					string value = reader.Value;
					if(xmlElement.Equals("name")) {
						hs.name = value;
					} else if(xmlElement.Equals("probability")) {
						// InvariantCulture makes the parse read "." as the decimal separator
						// whatever the device locale.
						hs.probability = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("minX")) {
						hs.minX = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
						if(xmlType != null && xmlType.Equals("relative")) {
							hs.relativeX = true;
						}
					} else if(xmlElement.Equals("maxX")) {
						hs.maxX = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("minY")) {
						hs.minY = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
						if(xmlType != null && xmlType.Equals("relative")) {
							hs.relativeY = true;
						}
					} else if(xmlElement.Equals("maxY")) {
						hs.maxY = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("minZ")) {
						hs.minZ = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
						if(xmlType != null && xmlType.Equals("relative")) {
							hs.relativeZ = true;
						}
					} else if(xmlElement.Equals("maxZ")) {
						hs.maxZ = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("minAngle")) {
						hs.minAngle = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
						if(xmlType != null && xmlType.Equals("relativeToCurrent")) {
							hs.relativeToCurrentAngle = true;
						}
						if(xmlType != null && xmlType.Equals("relativeToMin")) {
							hs.relativeToMinAngle = true;
						}
					} else if(xmlElement.Equals("maxAngle")) {
						hs.maxAngle = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("minSpin")) {
						hs.minSpin = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					} else if(xmlElement.Equals("maxSpin")) {
						hs.maxSpin = float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
					}
				} else if(XmlNodeType.EndElement.Equals(reader.NodeType))	{}
			}
		} catch(UnityException e) {
			Debug.Log(e);
		}
	}
}
