/*
 * Holds the game's tuning numbers, grouped by comment headings for physics, players, court, ball,
 * challenge, net, hints, rewards and unlocks. Nearly all are compile-time constants. The two serve
 * force vectors are static fields instead, since a Vector3 cannot be a C# const, so code can
 * overwrite them at runtime. Within these files, ChallengeManager reads courtHalf,
 * challengeGoodDecisionPercent and challengeOpponentPercentForNonEligableFloorHits.
 */
using UnityEngine;

/// <summary>
/// A plain class with no instance state; every member is read through the type name, as in
/// Constants.courtHalf.
/// </summary>
public class Constants
{
    //World
    public const float timeScale = 1.0f;

    //Probability calculator
    public const float probabilityCalculatorPlayerPrecisionDistanceCoef = 0.31f;
    public const float probabilityCalculatorMinPlayerPrecisionDistance = 0.58f;
    public const float probabilityCalculatorPrecisionHintExpand = 0.1f;

    //Player
    public const float playerUserTeamBallOutTreshold = 0.24f;
    /// <summary>
    /// The user team's ball-out threshold (0.24) is larger than the computer team's (0.14).
    /// </summary>
    public const float playerComputerTeamBallOutTreshold = 0.14f;
    public const float playerBallOutPrecisionDistanceCoef = 0.08f;

    public const float playerDestinationHeadingTreshold = 0.9f;

    //Player speed
    public const float playerUserTeamStandardSpeed = 4.6f;
    /// <summary>
    /// The computer team's standard speed is 4.7 and the user team's is 4.6.
    /// </summary>
    public const float playerComputerTeamStandardSpeed = 4.7f;
    public const float playerAgilityToSpeedCoef = 0.65f;
    public const float playerStandardAcceleration = 7.8f;
    /// <summary>
    /// The value 17.35 is repeated in playerQuickSetDecelaration and playerSpikeServeDecelaration
    /// as separate constants, so changing one leaves the others alone.
    /// </summary>
    public const float playerStandardDeceleration = 17.35f;

    //Player random points
    public const float playerMaxPrecision = 5;
    /// <summary>
    /// The two counts are 3 for the above-4 tier and 2 for the above-3 tier. playerMaxPrecision
    /// above is declared float even though it holds a whole number.
    /// </summary>
    public const int playerNrRandomPointsForPrecisionAbove4 = 3;
    public const int playerNrRandomPointsForPrecisionAbove3 = 2;
    public const int playerMinDistForRandomPointCalc = 4;

    //Player missed ball shot angle increase from random points
    public const float playerPrecisionAbove4ExtraAngleForUser = 1.0f;
    /// <summary>
    /// The user's extra angle grows as the precision tier falls: 1.0, 2.1, 3.2, 3.55, 3.9.
    /// </summary>
    public const float playerPrecisionAbove3ExtraAngleForUser = 2.1f;
    public const float playerPrecisionAbove2ExtraAngleForUser = 3.20f;
    public const float playerPrecisionAbove1ExtraAngleForUser = 3.55f;
    public const float playerPrecisionEqualOrLEssThan1ExtraAngleForUser = 3.9f;

    /// <summary>
    /// At every tier the computer value is smaller than the user value, for example 0.7 against 1.0
    /// and 3.6 against 3.9.
    /// </summary>
    public const float playerPrecisionAbove4ExtraAngleForComputer = 0.7f;
    public const float playerPrecisionAbove3ExtraAngleForComputer = 1.7f;
    public const float playerPrecisionAbove2ExtraAngleForComputer = 3.1f;
    public const float playerPrecisionAbove1ExtraAngleForComputer = 3.4f;
    public const float playerPrecisionEqualOrLEssThan1ExtraAngleForComputer = 3.6f;

    public const float playerPrecisionToBallSpinCoefForUser = 0.06f;
    /// <summary>
    /// The computer coefficient 0.052 is below the user's 0.06.
    /// </summary>
    public const float playerPrecisionToBallSpinCoefForComputer = 0.052f;

    //Player ball collision
    public const float playerBallCollisionDefaultMinZ = 0.95f;
    public const float playerBallCollisionDefaultMaxZ = 3.0f;

    public const float playerMaxAngleIncreaseWhenUserDidntSelectLocation = 20.0f;


    //Player sprite
    public const double playerShadowRadius = 0.55; //m
    /// <summary>
    /// These two are double while most neighbours are float, so assigning them to a float needs an
    /// explicit cast.
    /// </summary>
    public const double playerSpriteCenterOffsetInMeters = 0.4;

    //Player rotation
    public const float playerRotationSpeed = 240.0f; //eg. 240 degree per second
    /// <summary>
    /// At 240 degrees per second, a 180 degree turn takes 0.75 s.
    /// </summary>
    public const float playerRotatingDecreaseCoef = 0.77f;
    public const float playerHeadingTreshold = 8.0f;
    public const float playerKeepDestinationHeadingAngleTreshold = 30.0f;
    public const float playerMaxBackwardMotionWithoutRotation = -2.8f;
    public const float playerMaxSidewaysMotionWithoutRotation = 1.5f;
    /// <summary>
    /// The backward limit is negative (-2.8) while the sideways (1.5) and forward (0.9) limits are
    /// positive.
    /// </summary>
    public const float playerMaxForwardMotionWithoutRotation = 0.9f;

    //Player collision
    public const double playerCollisionDistance = 0.35;

    //Player destination
    public const double playerDestinationReachedTreshold = 0.08;

    //Player pancake
    public const double playerPancakeMaxTimeTreshold = 1.5;
    /// <summary>
    /// Together with the maximum of 1.5, the pancake time window runs from -0.5 to 1.5.
    /// </summary>
    public const double playerPancakeMinTimeTreshold = -0.5; //player should start moving before floor hit
    public const double playerPancakeJumpDistance = 2.2;
    public const double playerPancakeMinHelpDistance = 2.0;
    public const float playerPancakeBallCollisionMinZ = 0.010f;
    public const float playerPancakeBallCollisionMaxZ = 0.6f;
    public const float playerPancakeBallCollisionOffsetX = -0.36f;
    public const float playerPancakeBallCollisionOffsetY = 1.2f;
    public const float playerPancakeBallCatchZ = 0.15f;
    public const float playerPancakeHelperDistance = 1.4f;
    public const float playerPancakeSpeedCoef = 1.5f;

    //Player receive serve
    public const float playerReceivingServeDuration = 1.0f;

    //Player block
    public const float playerBlockJumpPreTime = 0.6f;
    public const float playerBlockMaxDistance = 1.0f;
    public const float playerBlockProbabilityForUserBasic = 0.29f;
    public const float playerBlockProbabilityForUserGoodPrediction = 0.7f;
    /// <summary>
    /// The block probabilities lie in 0..1: 0.29 for a basic user block, 0.7 with a good
    /// prediction, and 0.57 for the computer.
    /// </summary>
    public const float playerBlockProbabilityForComputer = 0.57f;
    public const float playerBlockCmToPercentRate = 1.0f;
    public const float playerBlockLocationDistanceTreshold = 0.6f;
    public const float playerBlockBallCollisionMinZ_Added = -0.50f;
    public const float playerBlockBallCollisionOffsetX = 0.0f;
    public const float playerBlockBallCollisionOffsetY = 0.6f;
    public const float playerBlockStartFrameToDrawAboveNet = 10.0f;
    public const float playerBlockEndFrameToDrawAboveNet = 24.0f;
    public const float playerBlockDefaultYLocation = 7.9f;
    public const float playerBlockDefaultXCorrectionRight = 0.3f;
    /// <summary>
    /// The right and left corrections mirror each other at +0.3 and -0.3.
    /// </summary>
    public const float playerBlockDefaultXCorrectionLeft = -0.3f;

    //Player quick set
    public const float playerQuickSetSetDuration = 1.7f;
    /// <summary>
    /// The Alma variants mostly match the regular ones. Set duration is 1.7 and timing 1.08 in
    /// both, but time to brake is 1.09 against 1.08 and second-ball timing is 0.4 against 0.35.
    /// </summary>
    public const float playerQuickSetSetDurationAlma = 1.7f;
    public const float playerQuickSetSecondBallTiming = 0.35f;
    public const float playerQuickSetAlmaSecondBallTiming = 0.4f;
    public const float playerQuickSetAnimationTime = 0.88f;
    public const float playerQuickSetAlmaAnimationTime = 1.0f;
    public const float playerQuickSetTiming = 1.08f;
    public const float playerQuickSetTimingAlma = 1.08f;
    public const float playerQuickSetTimeToBrake = 1.08f;
    public const float playerQuickSetTimeToBrakeAlma = 1.09f;
    public const float playerQuickSetStartLocationYoffset = -2.2f;
    public const float playerQuickSetStartLocationXoffsetRight = 1.2f;
    /// <summary>
    /// The start offsets mirror each other at ±1.2, like the hand offsets of ±0.25 below.
    /// </summary>
    public const float playerQuickSetStartLocationXoffsetLeft = -1.2f;
    public const float playerQuickSetMaxHeadingDiff = 30f;
    public const float playerQuickSetBallCollisionOffsetXRightHand = 0.25f;
    public const float playerQuickSetBallCollisionOffsetXLeftHand = -0.25f;
    public const float playerQuickSetBallCollisionOffsetY = 0.5f;
    public const float playerQuickSetBallCollisionMaxZ_subtracted_from_spike_reach = 0.1f;
    public const float playerQuickSetAlmaProbability = 0.37f;
    public const float playerQuickSetBallHeight = 0.1f;
    public const float playerQuickSetMaxSpeed = 3.9333f;
    public const float playerQuickSetAcceleration = 7.6333f;
    /// <summary>
    /// The quick-set run figures agree with each other. 7.6333 × 0.515 ≈ 3.93 reaches the max
    /// speed, and ½ × 7.6333 × 0.515² ≈ 1.01 gives the acceleration distance.
    /// </summary>
    public const float playerQuickSetAccelerationTime = 0.515f;
    public const float playerQuickSetAccelerationDistance = 1.01f;
    public const float playerQuickSetDecelaration = 17.35f;
    /// <summary>
    /// Braking from 3.9333 at 17.35 takes about 0.227 s and covers 3.9333² / (2 × 17.35) ≈ 0.45.
    /// Adding 1.01 and 0.44 gives the 1.45 minimum full-speed distance.
    /// </summary>
    public const float playerQuickSetBrakingTime = 0.226f;
    public const float playerQuickSetBrakingDistance = 0.44f;
    public const float playerQuickSetMinFullSpeedDistance = 1.45f;

    //Player moving pattern
    public const float playerMovingPatternBlockXSpan = 0.3f;
    public const float playerMovingPatternTypeAproximateMaxDistance = 0.7f;
    public const float playerMovingPatternTypeAttackStartMaxDistance = 0.25f;

    //Player ground serve
    public const float playerGroundServeInitialBallHeight = 1.0f;

    public const double playerGroundServeFirstBallHitOffset = 0.15;
    public const float playerGroundServeFirstBallSpin = 0.9f;
    public const float playerGroundServeFirstBallHeigh = 2.3f;
    /// <summary>
    /// The right and left first-ball forces differ only in the sign of x (-0.7 against 0.7).
    /// </summary>
    public static Vector3 playerGroundServeRightFirstBallForce = new Vector3(-0.7f, 0.2f, 6.0f);
    public static Vector3 playerGroundServeLeftFirstBallForce = new Vector3(0.7f, 0.2f, 6.0f);


    public const double playerGroundServeSecondBallHitOffset = 1.0;

    // Player spike
    public const double playerSpikeMinYDistanceFromBall = 1.0;
    public const double playerSpikeTimeToBrake = 1.0;
    public const float playerSpikeTimeToJump = 1.04f;
    public const float playerSpikeMaxTimeToSmash = 1.5f;
    public const float playerSpikeMinDistanceToSpike = 1.4f;
    public const float playerSpikeMaxDistanceToSpike = 4.0f;
    public const float playerSpikeSpeedCoef = 0.8f;
    public const float playerSpikeBallCollisionOffsetX = 0.6f;
    public const float playerSpikeBallCollisionOffsetY = 0.2f;
    public const float playerSpikeBallCollisionMinZ = 2.5f;
    public const float playerBumpShotBallCollisionMinZ = 0.2f;
    public const float playerBumpShotBallCollisionMaxZ_Added = -0.25f;
    public const float playerBumpShotTiming = 0.4f;
    public const float playerBumpOrSetShotMaxBallDistance = 2.5f;
    public const float playerBumpShotZ = 1.0f;
    public const float playerBumpThirdBallMinAngle = 55.0f;
    /// <summary>
    /// The third-ball bump angles span 55 to 75, and the bump-instead-of-spike angles further down
    /// span 70 to 84.
    /// </summary>
    public const float playerBumpThirdBallMaxAngle = 75.0f;
    public const float playerBumpBallCollisionOffsetX = 0f;
    public const float playerBumpBallCollisionOffsetY = 0.6f;
    public const float playerHardReceptionRightBallCollisionOffsetX = 0.3f;
    public const float playerHardReceptionRightBallCollisionOffsetY = 0.6f;
    public const float playerHardReceptionLeftBallCollisionOffsetX = -0.3f;
    /// <summary>
    /// The right and left reception offsets mirror each other in x (±0.3) and share a y of 0.6.
    /// </summary>
    public const float playerHardReceptionLeftBallCollisionOffsetY = 0.6f;

    public const float playerBumpShotStateDuration = 1.0f;
    /// <summary>
    /// Unlike its neighbours, this name gives milliseconds; 400 ms is 0.4 s.
    /// </summary>
    public const float playerBumpShotIntervalBetweenTwoShotsInMiliseconds = 400f;
    public const float playerBumpShotInsteadOfSpikeMinAngle = 70.0f;
    public const float playerBumpShotInsteadOfSpikeMaxAngle = 84.0f;
    public const float playerBumpShotCheckBallDestinationAtHeight = 2.43f;

    //Player Set Shot

    public const float playerSetShotTiming = 0.45f;
    public const float playerSetShotBallCollisionMinZ = 2.3f;
    public const float playerSetShotBallCollisionMaxZ = 2.9f;
    public const float playerSetShotAttackBallCollisionMinZ = 2.45f;
    public const float playerSetShotAttckBallCollisionMaxZ = 3f;
    public const float playerSetShotDesiredHeight = 2.7f;
    public const float playerSetShotStateDuration = 0.8f;
    public const float playerSetShotAttackStateDuration = 0.75f;
    public const float playerSetShotAddedAngleForNonSetter = 5.0f;
    public const float playerSetShotErrorCoef = 0.0016f;

    //quick hit
    public const float minXForGoodReception = 1.4f;
    /// <summary>
    /// The good-reception box spans x from 1.4 to 2.7 and y from 7.4 to 8.99, just below courtHalf.
    /// </summary>
    public const float maxXForGoodReception = 2.7f;
    public const float minYForGoodReception = 7.4f;
    public const float maxYForGoodReception = 8.99f;
    /// <summary>
    /// The perfect point lies inside that box. 2.05 is exactly (1.4 + 2.7) / 2, and 8.2 is close to
    /// (7.4 + 8.99) / 2 ≈ 8.195.
    /// </summary>
    public const float perfectXForGoodReception = 2.05f;
    public const float perfectYForGoodReception = 8.2f;

    // Spike serve

    public const float playerSpikeServeMaxSpeed = 4.05f;
    public const float playerSpikeServeAcceleration = 7.6f;
    /// <summary>
    /// The serve-run acceleration time matches max speed over acceleration: 4.05 / 7.6 ≈ 0.53.
    /// </summary>
    public const float playerSpikeServeAccelerationTime = 0.53f;
    public const float playerSpikeServeAccelerationDistance = 1.1f;
    public const float playerSpikeServeDecelaration = 17.35f;
    public const float playerSpikeServeBrakingTime = 0.226f;
    /// <summary>
    /// 4.05² / (2 × 17.35) ≈ 0.47 gives this braking distance.
    /// </summary>
    public const float playerSpikeServeBrakingDistance = 0.47f;
    public const float playerSpikeServeMinFullSpeedDistance = 1.54f;

    public const float playerSpikeServeBallThrowZHeight = 3.05f;
    public const float playerSpikeServeBallThrowZAngle = 69.0f;
    public const float playerSpikeServeBallThrowSpin = 1.1f;
    public const float playerSpikeServePlayerYDestinationOffset = 0.5f;
    public const float playerSpikeServeBallCollisionOffsetX = 0.1f;
    public const float playerSpikeServeBallCollisionOffsetY = 0.6f;
    public const float playerSpikeServeBallCollisionMinZ = 2.5f;
    public const float playerSpikeServeBallCollisionMaxZ_Added = 1.5f;
    public const float playerSpikeBallCollisionOffsetXRightHand = 0.6f;
    /// <summary>
    /// The right and left hand offsets mirror each other at ±0.6.
    /// </summary>
    public const float playerSpikeBallCollisionOffsetXLeftHand = -0.6f;
    public const float playerSpikeServeFirstBallHitOffset = 0.4f;
    public const float playerSpikeServeStartRunningOffset = 0.35f;
    public const float playerSpikeServeSecondBallHitOffset = 1.4f;

    //Match
    public const double matchPointDurationForSetterToReceiveBalls = 1.5;

    //Court
    public const float courtInnerHeight = 18.0f;
    /// <summary>
    /// courtHalf is courtInnerHeight / 2 (18 / 2 = 9). IsOnTeamsSide in ChallengeManager gives y
    /// &lt; 9 to the DOWN team and everything else to UP.
    /// </summary>
    public const float courtHalf = 9.0f;
    public const float courtInnerWidth = 9.0f;
    /// <summary>
    /// The inner and outer heights are both 18, while the widths differ (9 against 12).
    /// </summary>
    public const float courtOuterHeight = 18.0f;
    public const float courtOuterWidth = 12.0f;
    public const float courtRelativeSize = 0.75f;
    public const float courtRelativeSize240X320 = 0.65f;
    public const float courtRelativeSize720X1280 = 0.8f;
    public const float courtAccelaration = 24.0f;
    public const float courtMaxSpeed = 15.0f;
    public const float courtMinSpeed = 2.0f;
    public const float courtCameraHeight = 12.0f;
    /// <summary>
    /// The background colour components are ints, each within 0..255.
    /// </summary>
    public const int courtBackgroundRed = 23;
    public const int courtBackgroundGreen = 102;
    public const int courtBackgroundBlue = 162;

    //Ball
    public const float ballGravity = 9.9f;
    public const float ballSize = 0.22f;
    /// <summary>
    /// The floor-hit size (0.2) is a little smaller than the ball size (0.22).
    /// </summary>
    public const float ballFloorHitSize = 0.2f;
    public const float ballFloorHitRandomWhenUsingChallenge = 0.1f;
    public const float ballHorizontalFrictionCoef = 0.72f;
    public const float ballVerticalFrictionCoef = 0.86f;
    public const float ballMinHitHorizontalDistance = 0.52f;
    public const float ballVerticalHitHeight = 4.0f;
    public const float ballMinBallTravelTime = 0.25f;
    public const float ballMaxZBelowPlayers = 0.4f;
    public const float ballMaxZBelowNet = 1.4f;
    public const float ballNoSpin = 0.85f;
    public const float ballSpinIncreaseOnFirstFloorHit = 1.12f;
    public const double ballCloseHitAngle = 87;
    public const double ballMaxHitHeight = 8.4;
    public const double ballMaxSecondBallHeight = 6.0;
    public const double ballStopTreshold = 0.05;

    //Challenge 
    public const float challengeErrorPercent = 0.12f;
    /// <summary>
    /// Decide compares Random.Range(0, 1) against this value. Below it (for example 0.40) the
    /// challenge is good; at or above it (for example 0.70) it is bad.
    /// </summary>
    public const float challengeGoodDecisionPercent = 0.58f;
    /// <summary>
    /// Chance that the computer challenges a floor hit that cannot change the outcome.
    /// </summary>
    public const float challengeOpponentPercentForNonEligableFloorHits = 0.5f;

    //Net
    public const float netCollisionDuration = 0.3f;
    public const float netMinBallCollisionZ = 0.1f;
    public const float netMaxBallCollisionZReturn = 2.42f;
    /// <summary>
    /// The tip-over height limit (2.465) is slightly above the return limit (2.42).
    /// </summary>
    public const float netMaxBallCollisionZTipOver = 2.465f;
    public const float netMinBallCollisionY = 8.72f;
    /// <summary>
    /// The net's y band from 8.72 to 9.28 is centred on courtHalf (9 ± 0.28).
    /// </summary>
    public const float netMaxBallCollisionY = 9.28f;
    public const float netMinBallCollisionX = -1.0f;
    /// <summary>
    /// The x band runs one unit past each side of the 0..9 inner width.
    /// </summary>
    public const float netMaxBallCollisionX = 10.0f;
    public const float netMinTipOverDeltaX = -1.0f;
    public const float netMaxTipOverDeltaX = 1.0f;
    public const float netMinTipOverDeltaY = 0.3f;
    public const float netFrictionXCoef = 0.6f;
    public const float netFrictionYCoef = 0.22f;
    public const float netFrictionZCoef = 0.92f;
    public const float netFrictionSpinCoef = 0.85f;

    //Hints
    public const double hintPulsePeriod = 1.01;
    public const int hintMinTransparency = 20;
    public const int hintMaxTransparency = 95;
    /// <summary>
    /// These transparency values are ints; the shot-control maximum of 150 is above the general
    /// maximum of 95.
    /// </summary>
    public const int hintShotControlMaxTransparency = 150;
    public const int hintPaintRed = 204;
    public const int hintPaintGreen = 0;
    public const int hintPaintBlue = 102;
    public const int hintChoicePaintRed = 204;
    public const int hintChoicePaintGreen = 0;
    /// <summary>
    /// The choice paint uses the same three components as the plain hint paint.
    /// </summary>
    public const int hintChoicePaintBlue = 102;
    /// <summary>
    /// These hint sizes are doubles and their names give metres.
    /// </summary>
    public const double hintAttackZoneSizeInMeters = 0.9;
    public const double hintOpponentFieldIndent = 0.3;
    public const double hintOpponentFieldEdgeRadius = 0.1;
    public const double hintBallDestinationDuration = 4;
    public const double hintAttackChoiceDuration = 3;
    public const double hintBlockChoiceDuration = 3;
    public const double hintBlockWidthHalfInMeters = 1.2;
    public const double hintBlockHeightHalfInMeters = 0.8;
    public const double hintBlockEdgeRadius = 0.2;

    //Match
    public const int statsTopCount = 20;
    public const float matchCelebrationTime = 4.0f; //time to start the celebration some frame duration should be subtracted
    public const float matchComputerTeamServingTime = 2.5f;


    //Stars per level of difficulty of Match and Tournament
    public const int starsForShortMatchWin = 1;
    public const int starsForMediumMatchWin = 2;
    public const int starsForLongMatchWin = 3;
    /// <summary>
    /// A video ad gives the same stars (3) as a long match win.
    /// </summary>
    public const int starsForVideoAd = 3;

    //Stars per level of difficulty of Match and Tournament
    public const int starsForShortTournamentWin = 3;
    public const int starsForMediumTournamentWin = 5;
    /// <summary>
    /// Tournament rewards rise from 3 to 5 to 10 stars.
    /// </summary>
    public const int starsForLongTournamentWin = 10;

    //Unlock limits
    public const int unlockMaximumItemsToUnlock = 5;

    public const int unlockLimit1 = 25;
    public const int unlockLimit2 = 50;
    public const int unlockLimit3 = 75;
    public const int unlockLimit4 = 100;
    public const int unlockLimit5 = 150;
    /// <summary>
    /// The unlock limits rise from 25 to 250, with gaps growing from 25 to 100.
    /// </summary>
    public const int unlockLimit6 = 250;

    // Probability of Attack for
    public const float attackProbabilityPosition1 = 10;
    public const float attackProbabilityPosition2 = 23;
    public const float attackProbabilityPosition3 = 23;
    public const float attackProbabilityPosition4 = 34;
    public const float attackProbabilityPosition6 = 9;
    /// <summary>
    /// The six attack values add up to 100 (10 + 23 + 23 + 34 + 9 + 1).
    /// </summary>
    public const float attackProbabilitySetter = 1;

    // Random generator fixed seed
    public const int randomGenFixedSeedBall = 150;
    /// <summary>
    /// The two seeds are different values; a fixed seed makes a pseudo-random generator repeat the
    /// same sequence on every run.
    /// </summary>
    public const int randomGenFixedSeedBallChallenge = 250;
}
