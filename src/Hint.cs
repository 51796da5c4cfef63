/*
 * A Unity component that places a sprite marker at a court point and picks its image from the hint
 * category. On Start it moves to the point, turns half a turn and picks the ball-destination,
 * field, block or attack sprite. FixSize swaps the ball-destination image and scales the marker by
 * player precision. The rendering methods toggle and read the SpriteRenderer on the same object.
 */
using UnityEngine;

public class Hint : MonoBehaviour
{

	/// <summary>
	/// Attack values sit in the 100s and block values in the 200s, with a tens digit of 1 marking
	/// the CHOICE variants.
	/// </summary>
	public enum HintType
	{
		ZONE1_ATTACK = 101,
		ZONE2_ATTACK = 102,
		ZONE3_ATTACK = 103,
		ZONE4_ATTACK = 104,
		ZONE6_ATTACK = 106,
		ZONE2_SETTER_ATTACK = 107,
		ZONE3_ALMA_ATTACK = 108,
		ZONE1_ATTACK_CHOICE = 111,
		ZONE2_ATTACK_CHOICE = 112,
		ZONE3_ATTACK_CHOICE = 113,
		ZONE4_ATTACK_CHOICE = 114,
		ZONE6_ATTACK_CHOICE = 116,
		ZONE2_SETTER_ATTACK_CHOICE = 117,
		ZONE3_ALMA_ATTACK_CHOICE = 118,

		ZONE2_BLOCK = 202,
		ZONE3_BLOCK = 203,
		ZONE4_BLOCK = 204,
		ZONE2_BLOCK_CHOICE = 212,
		ZONE3_BLOCK_CHOICE = 213,
		ZONE4_BLOCK_CHOICE = 214,

		OPPONENT_FIELD = 7,
		BALL_DESTINATION = 8
	}

	public Sprite attackSprite;
	public Sprite blockSprite;
	public Sprite fieldSprite;
	public Sprite ballDestinationSpriteMedium;
	public Sprite ballDestinationSpriteLarge;
	public Sprite ballDestinationSpriteXL;
	public Sprite ballDestinationSpriteXXL;
	public Sprite ballDestinationUnknownSprite;
	public Sprite hintSprite;
	public HintType type;
	public Court.Side userSide;
	public float playerPrecision;
	public CourtPoint location;
	public string text;

	void Start ()
	{
		gameObject.transform.localPosition = location.vector;
		// Turns 180 degrees about its own up axis through its current position, so it flips in
		// place without moving.
		gameObject.transform.RotateAround (transform.position, transform.up, 180.0f);
		if (type == HintType.BALL_DESTINATION) {
			hintSprite = ballDestinationSpriteMedium;
		} else if (type == HintType.OPPONENT_FIELD) {
			hintSprite = fieldSprite;
			// Field hints are drawn at double width and height.
			transform.localScale = new Vector3 (2f, 2f, 1f);
		} else if (type == HintType.ZONE2_BLOCK ||
		         type == HintType.ZONE3_BLOCK ||
		         type == HintType.ZONE4_BLOCK ||
		         type == HintType.ZONE2_BLOCK_CHOICE ||
		         type == HintType.ZONE3_BLOCK_CHOICE ||
		         type == HintType.ZONE4_BLOCK_CHOICE) {
			hintSprite = blockSprite;
		} else {
			// Every attack and attack-choice value ends up here.
			hintSprite = attackSprite;
		}
		gameObject.GetComponent<SpriteRenderer> ().sprite = hintSprite;
	}

	public void FixSize() {
		// Zero means unknown precision, which gets the unknown sprite and is sized as if it were
		// 3.5. Otherwise, for example, 4.0 gives Large and 1.5 gives XXL.
		if (playerPrecision == 0) {
			playerPrecision = 3.5f;
			hintSprite = ballDestinationUnknownSprite;
		} else if (playerPrecision >= 4.5f) {
			hintSprite = ballDestinationSpriteMedium;
		} else if (playerPrecision >= 3.5f) {
			hintSprite = ballDestinationSpriteLarge;
		} else if (playerPrecision >= 2.0f) {
			hintSprite = ballDestinationSpriteXL;
		} else {
			hintSprite = ballDestinationSpriteXXL;
		}
		gameObject.GetComponent<SpriteRenderer> ().sprite = hintSprite;
		
		// The distance is a radius, so the scale is doubled, e.g. a radius of 0.75 gives a 1.5 × 1.5
		// marker.
		float radius = ProbabilityCalculator.GetMaxLocationDistanceForPrecision (playerPrecision);
		gameObject.transform.localScale = new Vector3 (radius*2, radius*2, 0f);
	}
	
	public void startRendering(){
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;

		if (type == HintType.BALL_DESTINATION) {
			// Only ball-destination hints re-read location here, so a point set after Start takes
			// effect when shown.
			gameObject.transform.localPosition = location.vector;
		}
	}
	
	public void stopRendering(){
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
	}

	public bool isRendering(){
		return gameObject.GetComponent<SpriteRenderer> ().enabled;
	}
}
