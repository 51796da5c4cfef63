/*
 * Decides, after a rally ends on a floor hit near a line, whether the losing team may challenge
 * the call, settles the result in advance, and passes it to a ChallengeController animation.
 * CheckForChallenge stores the floor hit, move vector, team ids and name in fields, then runs its
 * gates in turn: challenges enabled, challenges left, hit near a line, and hit on a challengeable
 * side. Decide then picks the result and may move the stored point. For the user's team the two
 * buttons are enabled and Click starts the animation; for the computer a coroutine starts it after
 * 1 to 2 seconds. Animate reads only the stored fields, so CheckForChallenge must run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class ChallengeManager : MonoBehaviour
{
    public GameObject challengeBtn1;
    public GameObject challengeBtn2;
    public GameObject backBtn1;
    public GameObject backBtn2;
    public Match match;
    public FloorHit floorHit;

    /// <summary>
    /// CourtPoint is a class, so this is the caller's own object; when Decide overwrites its
    /// vector, the caller sees the changed point too.
    /// </summary>
    private CourtPoint cpFloorHit;
    private Vector3 ballMoveVector;
    private string challengerTeamName;

    public int loserId;
    public int userTeamId;

    public Result.Set challengeSet;
    /// <summary>
    /// Set by Decide before any animation, so the outcome is fixed before the user clicks or the
    /// computer's delay ends.
    /// </summary>
    public bool goodChallenge = false;

    /// <summary>
    /// True only when every gate in CheckForChallenge passed.
    /// </summary>
    public bool challengeOportunity = false;

    [Header("Event which is rasied when challeneg animation stars. Consumed by Match")]
    public UnityEngine.Events.UnityEvent AnimationStarted;

    public ChallengeController challengeController;

    /// <summary>
    /// When true, Decide uses decideChallenge instead of a random draw, but only for floor hits
    /// eligible for changing outcome; ineligible hits stay bad challenges.
    /// </summary>
    public bool testMode = false;

    // 0 - don't change
    // 1 - change
    public int decideChallenge = 0;


    /// <summary>
    /// With challenges enabled, the challenge buttons move to x = 1.43 and the back buttons to x =
    /// -1.43, keeping their y. Otherwise only the challenge buttons are hidden and the back buttons
    /// keep their position.
    /// </summary>
    void Start()
    {
        if (Settings.challengeUse()) {
            challengeBtn1.GetComponent<RectTransform>().anchoredPosition = new Vector2 (1.43f, challengeBtn1.GetComponent<RectTransform>().anchoredPosition.y);
            challengeBtn2.GetComponent<RectTransform>().anchoredPosition = new Vector2 (1.43f, challengeBtn2.GetComponent<RectTransform>().anchoredPosition.y);

            backBtn1.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-1.43f, backBtn1.GetComponent<RectTransform>().anchoredPosition.y);
            backBtn2.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-1.43f, backBtn2.GetComponent<RectTransform>().anchoredPosition.y);
        } else {
            challengeBtn1.SetActive(false);
            challengeBtn2.SetActive(false);
        }
    }


    /// <summary>
    /// The flags are reset and the fields stored before any gate, so a rally that returns early
    /// never keeps the previous rally's result.
    /// </summary>
    public void CheckForChallenge(CourtPoint cpFloorHit, Vector3 floorHitMoveVector, int loserId, int winnerId, int userTeamId, int lastHitterTeamId, Court.Side loserCourtSide, string loserTeamName)
    {
        // Reset challange opportunity
         goodChallenge = false;
        challengeOportunity = false;

        this.cpFloorHit = cpFloorHit;
        ballMoveVector = floorHitMoveVector;
        challengerTeamName = loserTeamName;
        this.loserId = loserId;
        this.userTeamId = userTeamId;
        challengeSet = match.matchInfo.result.currentSet;

        // If challeneg is not on, skip
        if (!Settings.challengeUse()) {
            return;
        }
        if (!match.matchInfo.result.HasChallengesLeft(loserId))
        {
            return;
        }

        // Check if floor hit is on the line. If not, skip.
        if (!floorHit.IsAroundLine(cpFloorHit.vector))
        {
            return;
        }

        // Check if floor hit is challengable
        // Challenge only if floor hit is out of field on the team's side or in field on opponents side.
        if (this.IsChallengeOpportunity(cpFloorHit.vector, loserId, loserCourtSide, lastHitterTeamId))
        {
            // Only computer losers are filtered here; a user loser is always offered the
            // challenge.
            if (loserId != userTeamId && !floorHit.IsEligibleForChangingOutcome(cpFloorHit.vector))
            {
                // Computer team only ask for a challenge in ~50% cases when ball is not eligable for changing outcome
                if (UnityEngine.Random.Range(0.0f, 1.0f) > Constants.challengeOpponentPercentForNonEligableFloorHits)
                {
                    Debug.Log("Ball not eligable for changing outcome. computer will pass this opportunity!");
                    return;
                }
                else
                {
                    Debug.Log("Computer knows it is not eligable for changing outcome, but asking for challenge anyway");
                }
                
            }

            // Challenge result is made
            challengeOportunity = true;
            // Decide runs before the branch, so both the user and the computer path animate a
            // result that has already been chosen.
            Decide(loserId, userTeamId);

            if (loserId == userTeamId)
            {
                // Player's team - set buttons to activated
                EnableChallengeButtonsForUser();
            }
            else {
                // Computer team - start challenge
                StartCoroutine(StartChallengeForComputer(loserId, userTeamId));
            }

        }
    }

    /// <summary>
    /// Example with the loser on DOWN: a ball at (4, 4) is inside and on the loser's half, so it is
    /// true if the opponent hit last. A ball at (10, 15) is outside and on the other half, so it is
    /// true. A ball out on the loser's own half returns false.
    /// </summary>
    private bool IsChallengeOpportunity(Vector3 floorHit, int loserId, Court.Side loserCourtSide, int lastHitterTeamId) {
        // Ball bounce inside court and on the losing team's side, and the losing team was not the last hitter
        if ((loserId!=lastHitterTeamId) && IsInsideCourt(floorHit) && IsOnTeamsSide(floorHit, loserCourtSide))
        {
            return true;
        }
        // Ball bounce outside court and not on the losing team's side
        if ((!IsInsideCourt(floorHit)) && (!IsOnTeamsSide(floorHit, loserCourtSide)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only x and y are checked and z is ignored. For example, x = 9.05 counts as inside and x =
    /// 9.15 as outside.
    /// </summary>
    private bool IsInsideCourt(Vector3 floorHit) {
        // Check if point is between net and end line
        // for point to be inside court it should be inside court lines, which are boundary lines 
        // (including point exactly on those lines) (x between -0.1 and 9.1, y between -0.1 and 18.1)
        if ((floorHit.x >= -0.1f) && (floorHit.x <= 9.1f) && (floorHit.y >= -0.1f) && (floorHit.y <= 18.1f)){
            return true;
        }

        return false;

    }

    /// <summary>
    /// The delay is drawn once per call from Random.Range(1f, 2f), and the buttons are never
    /// touched.
    /// </summary>
    private IEnumerator StartChallengeForComputer(int loserId, int userId)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
        this.Animate();
    }
    /// <summary>
    /// y = 9 exactly belongs to UP, because DOWN needs y &lt; courtHalf. Any side other than DOWN
    /// is treated as UP.
    /// </summary>
    private bool IsOnTeamsSide(Vector3 floorHit, Court.Side teamSide) {

        // Bottom team owns the half below the middle of the court, top team the rest
        if (teamSide == Court.Side.DOWN)
        {
            if (floorHit.y < Constants.courtHalf)
            {
                return true;
            }
            else {
                return false;
            }
        }
        else
        {
            if (floorHit.y < Constants.courtHalf)
            {
                return false;
            }
            else
            {
                return true;
            }
       
        }
    }

    /// <summary>
    /// Ineligible hits are always bad. For eligible hits in normal play, a draw below 0.58 (say
    /// 0.40) is good and moves the point, while 0.70 is bad.
    /// </summary>
    private void Decide(int loserId, int userId)
    {
        if (!floorHit.IsEligibleForChangingOutcome(cpFloorHit.vector))
        {
            goodChallenge = false;
        }
        else if (testMode)
        {
            if (decideChallenge == 1)
            {
                goodChallenge = true;
                cpFloorHit.vector = floorHit.ChangePointOutcome(cpFloorHit.vector);
            }
            else
            {
                goodChallenge = false;
            }
        }
        else if (UnityEngine.Random.Range(0.0f, 1.0f) < Constants.challengeGoodDecisionPercent)
        {
            goodChallenge = true;

            cpFloorHit.vector = floorHit.ChangePointOutcome(cpFloorHit.vector);
        }
        else
        {
            goodChallenge = false;
        }

    }

    public void EnableChallengeButtonsForUser()
    {
        ChallengeButton challengeBtn1Script = challengeBtn1.GetComponent<ChallengeButton>();
        ChallengeButton challengeBtn2Script = challengeBtn2.GetComponent<ChallengeButton>();

        challengeBtn1Script.Enable();
        challengeBtn2Script.Enable();
    }

    /// <summary>
    /// No draw happens here; it animates the result Decide already stored and then disables both
    /// buttons.
    /// </summary>
    public void Click() {
        this.Animate();

        ChallengeButton challengeBtn1Script = challengeBtn1.GetComponent<ChallengeButton>();
        ChallengeButton challengeBtn2Script = challengeBtn2.GetComponent<ChallengeButton>();

        challengeBtn1Script.Disable();
        challengeBtn2Script.Disable();

    }

    public bool ChallengeButtonsActive() {
        ChallengeButton challengeBtn1Script = challengeBtn1.GetComponent<ChallengeButton>();
        ChallengeButton challengeBtn2Script = challengeBtn2.GetComponent<ChallengeButton>();
        // State 1 counts as active, and one active button is enough.
        return ((challengeBtn1Script.GetState() == 1) || (challengeBtn2Script.GetState() == 1));
    }

    public bool IsActive() {
        return challengeController.IsActive();
    }

    private void Animate() {
        challengeController.m_challengePoint = cpFloorHit.vector;
        challengeController.m_ballSpin = cpFloorHit.ballSpin;
        challengeController.m_ballMoveVector = ballMoveVector;
        challengeController.text1 = challengerTeamName + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("IsChallengingTheBall");

        if (goodChallenge)
        {
            challengeController.text2 = SmartLocalization.LanguageManager.Instance.GetTextValue("GoodChallenge") + "\n" + challengerTeamName + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("Has") + " " + match.matchInfo.result.GetChallengesLeft(loserId) + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("ChallengesLeft");
        }
        else
        {
            // For a bad challenge the shown count is GetChallengesLeft minus one. A good challenge
            // shows the count unchanged, for example 2 left showing as 1 or as 2.
            challengeController.text2 = SmartLocalization.LanguageManager.Instance.GetTextValue("BadChallenge") + "\n" + challengerTeamName + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("Has") + " " + (match.matchInfo.result.GetChallengesLeft(loserId)-1) + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("ChallengesLeft");
        }

        challengeController.StartChallenge();
        // Raised after StartChallenge, so listeners run once the controller has its point, spin,
        // vector and texts.
        AnimationStarted.Invoke();
    }
}
