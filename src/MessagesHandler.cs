/*
 * Synchronises a two-device volleyball match by sending the local player's touches to the opponent
 * and applying both sides' touches at agreed frames, using either the WiFiNetwork queue or a
 * PhotonEventTouch component. On enable it loads and sends the user team, then keeps the court
 * hidden until OpponentTeamReceive builds the opponent team. The Send methods stamp each user
 * action with a future frame and transmit it, and HandleMessage stores the opponent's actions with
 * their frames. ProcessMessages starts the serve once its tick time passes and fires touch
 * notifications when match.currFrame reaches a stored frame. Pending values use int.MaxValue or
 * long.MaxValue to mean nothing pending, and InitAllTouches restores them.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;




public class MessagesHandler : MonoBehaviour
{
    /// <summary>
    /// Taken from matchBuilder in OnEnable; nearly every method reads it, so OnEnable must run
    /// before any message is handled.
    /// </summary>
    public Match match{ get; set; }
    public MatchBuilder matchBuilder;

    /// <summary>
    /// Assigned only on the Photon path in OnEnable, so in WiFi games it stays null and every use
    /// sits behind an isWiFiGame check.
    /// </summary>
    private PhotonEventTouch photonTouch;
    public object[] currOpponentMsg;
    public SortedList<int, object[]> opponentMessages = new SortedList<int, object[]>();


    /// <summary>
    /// UTC tick at which the local serve begins; long.MaxValue means not yet known, and
    /// ProcessMessages holds the serve until the clock passes it.
    /// </summary>
    public long serveTickTime { get; set; }
    /// <summary>
    /// Taken from the first REPLY to OPPONENT_TIMESTAMP and added to the opponent's serve time;
    /// until it is known, incoming SERVE messages are ignored. Reset after each serve starts.
    /// </summary>
    private long opponentTickDelay = long.MaxValue;
    /// <summary>
    /// Serve point in local court coordinates, kept before any mirroring for the opponent.
    /// </summary>
    public CourtPoint serveCourtPoint { get; set; }

    /// <summary>
    /// Frames at which the user's block, attack and destination take effect; int.MaxValue means no
    /// touch pending.
    /// </summary>
    public int userBlockFrame { get; set; }
    public int userAttackFrame { get; set; }
    public int userDestFrame { get; set; }

    public int userBlockZone { get; set; }
    public int userAttackZone { get; set; }
    public Vector3 userDestAttack { get; set; }



    /// <summary>
    /// Opponent touch frames filled by HandleMessage; a slot accepts one message only while it
    /// holds int.MaxValue, so resent duplicates are dropped.
    /// </summary>
    public int oppBlockFrame { get; set; }
    public int oppAttackFrame { get; set; }
    public int oppDestFrame { get; set; }

    public int oppBlockZone { get; set; }
    public int oppAttackZone { get; set; }
    public Vector3 oppDestAttack { get; set; }


    /// <summary>
    /// True once the opponent has ended the point or is treated as having ended it; user touches
    /// are not sent while it is set.
    /// </summary>
    public bool isOppFinishPoen { get; private set; }
    /// <summary>
    /// True once this side has ended the point; ProcessMessages then returns early and
    /// HandleMessage drops further touch messages.
    /// </summary>
    public bool isUserFinishPoen { get; set; }
    /// <summary>
    /// Winner id reported by the opponent; HandleEndOfPoint runs only when it equals the local
    /// match.pointWinner id.
    /// </summary>
    public int receivedPointWinnerId { get; set; }

    public bool isOpponentReady { get; set; }
    public bool isMatchReady { get; private set; }
    public bool isOpponentLeavedRoom { get; set; }


    /// <summary>
    /// True when both teams report the same Court.Side; outgoing coordinates are then mirrored as
    /// width minus x and height minus y.
    /// </summary>
    public bool isMultiplayerOnSameSide { get; private set; }


    /// <summary>
    /// Serve start time for the current point: UTC ticks on WiFi, Photon network seconds truncated
    /// to long otherwise, or the opponent's value from SERVE. long.MaxValue means none.
    /// </summary>
    public long pointSeed { get; set; }
    /// <summary>
    /// The pointSeed of the rally in play, kept for the tie-break after pointSeed is cleared.
    /// </summary>
    public long rallySeed { get; private set; }
    

    /// <summary>
    /// Puts every pending frame and time back to its sentinel and clears the finish, reply and
    /// resend flags. Zones, destinations and isOpponentReady are left unchanged.
    /// </summary>
    public void InitAllTouches()
    {
        serveTickTime = long.MaxValue;
        opponentTickDelay = long.MaxValue;
        pointSeed = long.MaxValue;

        userBlockFrame = int.MaxValue;
        userAttackFrame = int.MaxValue;
        userDestFrame = int.MaxValue;

        oppBlockFrame = int.MaxValue;
        oppAttackFrame = int.MaxValue;
        oppDestFrame = int.MaxValue;

        isOppFinishPoen = false;
        isUserFinishPoen = false;
        isEndOfPoenReplied = false;
        sentNumber = 0;
    }
    
    /// <summary>
    /// Converts milliseconds to DateTime ticks; with 10,000 ticks per millisecond, 800 gives
    /// 8,000,000. The int is widened to long before multiplying.
    /// </summary>
    public long GetTicks(int miliSec)
    {
        return miliSec * TimeSpan.TicksPerMillisecond;
    }

    // Use this for initialization
    public void OnEnable()
    {
        // Clears pending state before the team is loaded. The team is serialized before being
        // hidden, and it stays hidden with the floor until OpponentTeamReceive re-enables both.
        InitAllTouches();
        
        matchBuilder.InitAndLoadUserTeam();
        match = matchBuilder.getMatch();
        byte[] userTeamByteArray = MultiplayerTeam.SerializeTeam(match.userTeam);
        Debug.Log(" Serialized Team Size(bytes) " + userTeamByteArray.Length);

        match.userTeam.gameObject.SetActive(false);
        matchBuilder.canvasFloor.gameObject.SetActive(false);

        if (GameControl.control.isWiFiGame)
        {
            WiFiNetwork.SendMessage(MSG_TYPE.TEAM, 0, 0, userTeamByteArray);
        }
        else
        {
            // The Photon component is enabled and pointed back at this handler before the team is
            // sent, and only then does it start listening for events.
            photonTouch = GetComponent<PhotonEventTouch>();
            photonTouch.enabled = true;
            photonTouch.msgHandler = this;
            photonTouch.SendMessage(MSG_TYPE.TEAM, userTeamByteArray);
            photonTouch.RegisterMsgListener();
        }
    }

    void OnDisable()
    {
        // Only the Photon path registered a listener, so only it unregisters.
        if (!GameControl.control.isWiFiGame)
        {
            photonTouch.UnregisterMsgListener();
        }
    }

    



    public void OpponentTeamReceive(byte[] oppTeam, bool isMaster)
    {
        // Expects the UTF-8 JSON produced by MultiplayerTeam.SerializeTeam on the other device.
        MultiplayerTeam multiTeam = MultiplayerTeam.DeserializeTeam(oppTeam);

        match.userTeam.gameObject.SetActive(true);
        matchBuilder.canvasFloor.gameObject.SetActive(true);
        
        if (!isMaster) // on Master initially Team is serialized and connected to Match-> setNumberAndPointsOfSets
        {
            Settings.setNumberOFSets(multiTeam.numberOfSets);
            Settings.setPointInSet(multiTeam.numberOfPoints);
        }

        // Match info is built from the opponent's team id before the opponent team is loaded on
        // match.matchInfo.opponentTeamSide, so the side is known when loading.
        matchBuilder.InitMatchInfo(multiTeam.id, isMaster);

        match.opponentTeam = matchBuilder.LoadOpponentTeam(match.matchInfo.opponentTeamSide, multiTeam);
        match.userTeam.opponent = match.opponentTeam;
        match.opponentTeam.opponent = match.userTeam;

        matchBuilder.SetRotationsAndLabels();
        
        // Comparing the received team's side with the user's decides whether outgoing coordinates
        // are mirrored for the rest of the match.
        isMultiplayerOnSameSide = multiTeam.side == match.userTeam.side;
        isMatchReady = true;
        match.splash.Hide();
    }

    public void EndOfPoenReceive(int pointWinnerId)
    {
        // Reached only from HandleMessage while isOppFinishPoen is false, so each point is
        // processed once.
        receivedPointWinnerId = pointWinnerId;

        // The opponent ended the point while this side was still waiting to serve. This side
        // records its own team as winner, replies on WiFi with winner byte 1, and marks itself
        // finished.
        if (match.state == Match.State.COMPUTER_TEAM_STARTS_POINT)
        {
            if (GameControl.control.isWiFiGame)
            {
                WiFiNetwork.SendMessage(MSG_TYPE.END_OF_POINT, (short)match.matchInfo.result.totalPoints, match.currFrame, new byte[] {1});
                WiFiNetwork.sentTimestamp = DateTime.UtcNow.Ticks;
                sentNumber = 1;
            }

            isOpponentReady = false;
            match.pointWinner = match.userTeam;
            isUserFinishPoen = true;

            // Write To files
            RandomGenerator.WritePoenToFile();
        }
        
        // When both sides have finished, the point is scored only if both agree. For example, an
        // opponent byte of 0 maps to userTeam.id, and with a local pointWinner of userTeam,
        // HandleEndOfPoint(userTeam) runs. On a mismatch the state still moves to END_OF_POINT
        // without scoring.
        if (isUserFinishPoen)
        {
            if (receivedPointWinnerId == match.pointWinner.id)
            {
                if (receivedPointWinnerId == match.userTeam.id)
                {
                    match.HandleEndOfPoint(match.userTeam);
                }
                else
                {
                    match.HandleEndOfPoint(match.opponentTeam);
                }
            }

            if (match.state != Match.State.END_OF_POINT)
            {
                match.state = Match.State.END_OF_POINT;
            }
            // The point is decided now, so the end-of-point steps (match end, 4 s wait) count
            // from here.
            match.stateDuration = 0;
        }

        // Set last so that a SendEndOfPoen call made afterwards sees the opponent as finished and
        // scores the point itself.
        isOppFinishPoen = true;
    }

    public void SendServeTouch(CourtPoint cpServe)
    {
        // The local copy is cloned before mirroring, so serveCourtPoint keeps this side's
        // coordinates while cpServe carries the opponent's view.
        serveCourtPoint = cpServe.Clone();

        if (isMultiplayerOnSameSide)
        {
            cpServe.vector.x = Constants.courtInnerWidth - cpServe.vector.x;
            cpServe.vector.y = Constants.courtInnerHeight - cpServe.vector.y;
        }

        if (GameControl.control.isWiFiGame)
        {
            // WiFi serve is planned 800 ms ahead in UTC ticks. serveTickTime stays unset until the
            // opponent's REPLY to SERVE copies pointSeed into it, which lets both devices start at
            // the same planned moment.
            long serveStartTime = DateTime.UtcNow.Ticks + GetTicks(800);
            pointSeed = serveStartTime;

            WiFiNetwork.SendServis((short)match.matchInfo.result.totalPoints, 0, cpServe, serveStartTime);
            sentNumber = 1;
        }
        else
        {
            // Photon uses shared network time: at 1234.56 s the serve is set for 1235.36 s and
            // pointSeed becomes 1235. The local serveTickTime is set directly, 800 ms ahead,
            // without waiting for a reply.
            double serverTimeNow = photonTouch.GetNetworkTime();
            double serveStartTime = serverTimeNow + 0.8;
            pointSeed = (long) serveStartTime;

            serveTickTime = DateTime.UtcNow.Ticks + GetTicks(800);
            photonTouch.SendMessage(MSG_TYPE.SERVE, new object[] { cpServe.vector, cpServe.ballAngle, cpServe.ballSpin, serveStartTime });
        }
    }

    
    
    public void SendBlockTouch(int opponent_attack_from_zone)
    {
        // The touch is scheduled a few frames ahead so both devices can apply it on the same
        // frame; with currFrame 100 and a delay of 6 it fires at 106. The local schedule is kept
        // even when nothing is sent.
        userBlockFrame = match.currFrame + match.GetFrameDelay();
        userBlockZone = opponent_attack_from_zone;

        if (!isOppFinishPoen)
        {
            if (GameControl.control.isWiFiGame)
            {
                // The zone travels as one byte, so only zones 0–255 survive the trip.
                WiFiNetwork.SendMessage(MSG_TYPE.BLOCK, (short)match.matchInfo.result.totalPoints, userBlockFrame, new byte[] { (byte)userBlockZone });
            }
            else
            {
                photonTouch.SendMessage(MSG_TYPE.BLOCK, new object[] { (byte)userBlockZone, userBlockFrame });
            }
        }
    }

    public void SendAttackTouch(int attackZone)
    {
        // Scheduled the same way as a block, and it is stored locally even after the opponent has
        // finished.
        userAttackFrame = match.currFrame + match.GetFrameDelay();
        userAttackZone = attackZone;


        if (!isOppFinishPoen)
        {
            if (GameControl.control.isWiFiGame)
            {
                WiFiNetwork.SendMessage(MSG_TYPE.ATTACK, (short)match.matchInfo.result.totalPoints, userAttackFrame, new byte[] { (byte)attackZone });
            }
            else
            {
                photonTouch.SendMessage(MSG_TYPE.ATTACK, new object[] { (byte)attackZone, userAttackFrame });
            }
        }
    }

    public void SendDestinationTouch(CourtPoint destination)
    {
        // userDestAttack is a Vector3, so it keeps an unmirrored copy for local playback.
        userDestFrame = match.currFrame + match.GetFrameDelay();
        userDestAttack = destination.vector;

        if (!isOppFinishPoen)
        {
            if (isMultiplayerOnSameSide)
            {
                // The point is cloned before mirroring so the caller's CourtPoint keeps local
                // coordinates.
                destination = destination.Clone();
                destination.vector.x = Constants.courtInnerWidth - destination.vector.x;
                destination.vector.y = Constants.courtInnerHeight - destination.vector.y;
            }

            if (GameControl.control.isWiFiGame)
            {
                WiFiNetwork.SendMessage(MSG_TYPE.DESTINATION, (short)match.matchInfo.result.totalPoints, userDestFrame,
                WiFiNetwork.GetBytes(destination.vector));
            }
            else
            {
                photonTouch.SendMessage(MSG_TYPE.DESTINATION, new object[] { destination.vector, userDestFrame });
            }
        }
    }

    public void SendEndOfPoen()
    {
        // Clearing this flag lets the opponent's next PLAYER_READY start the serve timer in
        // HandleMessage.
        isOpponentReady = false;

        // Disconnection flags are read from PhotonLauncher only in Photon games; on WiFi they are
        // always false here.
        bool disconnectedUser = GameControl.control.isWiFiGame ? false : PhotonLauncher.isUserDisconnected;
        bool disconnectedOpp = GameControl.control.isWiFiGame ? false : PhotonLauncher.isOppDisconnected;

        // The opponent is awarded the point when there is no ball, this side has not started its
        // serve, or the user has dropped. receivedPointWinnerId is preset so the agreement check
        // below can pass without a reply.
        if (match.ball == null || match.state == Match.State.USER_TEAM_STARTS_POINT || disconnectedUser)
        {
            if (!GameControl.control.isWiFiGame)
            {
                isOppFinishPoen = true;
            }

            match.pointWinner = match.opponentTeam;
            receivedPointWinnerId = match.opponentTeam.id;
        } 
        else if (disconnectedOpp)
        {
            match.pointWinner = match.userTeam;
            isOppFinishPoen = true;
            receivedPointWinnerId = match.userTeam.id;
        }
        else
        {
            match.pointWinner = match.DeterminePointWinner();
        }


        // Byte 1 means the sender's own team won; the receiver maps 1 to its opponent team.
        byte pointWinnerByte = (match.pointWinner.id == match.userTeam.id) ? (byte) 1 : (byte) 0;


        if (GameControl.control.isWiFiGame)
        {
            WiFiNetwork.SendMessage(MSG_TYPE.END_OF_POINT, (short)match.matchInfo.result.totalPoints, match.currFrame, new byte[] { pointWinnerByte });
            sentNumber = 1;
            WiFiNetwork.sentTimestamp = DateTime.UtcNow.Ticks;
        }
        else
        {
            photonTouch.SendMessage(MSG_TYPE.END_OF_POINT, pointWinnerByte);
        }
        
        // Scores now only if the opponent's end-of-point already arrived; otherwise
        // EndOfPoenReceive scores it later, because isUserFinishPoen is set below.
        if (isOppFinishPoen)
        {
            if (receivedPointWinnerId == match.pointWinner.id)
            {
                if (match.pointWinner.id == match.userTeam.id)
                {
                    match.HandleEndOfPoint(match.userTeam);
                }
                else
                {
                    match.HandleEndOfPoint(match.opponentTeam);
                }
            }
        }
        
        // Set whether or not scoring happened, which freezes ProcessMessages and drops late
        // touches for this point.
        isUserFinishPoen = true;
        match.state = Match.State.END_OF_POINT;
        match.stateDuration = 0;
        

        // Write To files
        RandomGenerator.WritePoenToFile();

    }

   
    

    public void SendPlayerReady()
    {
        // Because the flag is set here, a PLAYER_READY received later from the opponent does not
        // start the serve timer on this device.
        isOpponentReady = true;
        if (GameControl.control.isWiFiGame)
        {
            WiFiNetwork.SendPlayerReady((short)match.matchInfo.result.totalPoints, match.currFrame);
            sentNumber = 1;
        }
        else
        {
            photonTouch.SendMessage(MSG_TYPE.PLAYER_READY, (byte)1);
        }
    }
    
 
    private void Update_WIFI_Messages()
    {
        // Handles at most one queued message per call, so a backlog drains one message per
        // ProcessMessages call. Only the dequeue is locked.
        if (WiFiNetwork.receivedMessages.Count > 0)
        {
            object[] receivedMsg = null;
            lock (WiFiNetwork.receivedMessages)
            {
                receivedMsg = WiFiNetwork.receivedMessages.Dequeue();
            }

            HandleMessage(receivedMsg);
        }
    }

    /// <summary>
    /// Handles one received message in the WiFi queue's form; PhotonEventTouch hands its events here too.
    /// </summary>
    public void HandleMessage(object[] receivedMsg)
    {
        {
            // Message layout: [0] type; for touches [1] frame, [2] point counter as short, [3]
            // payload, [4] serve ticks. For END_OF_POINT and REPLY, [2] is a byte. For TEAM, [1]
            // is the serialized team.
            MSG_TYPE msg_type = (MSG_TYPE)receivedMsg[0];

            switch (msg_type)
            {
                case MSG_TYPE.END_OF_POINT:
                    if (!isOppFinishPoen)
                    {
                        var receivedPointWinner = ((byte)receivedMsg[2] == 1) ? match.opponentTeam.id : match.userTeam.id;
                        EndOfPoenReceive(receivedPointWinner);
                    }
                    break;
                case MSG_TYPE.PLAYER_READY:
                    if (!isOpponentReady)
                    {
                        isOpponentReady = true;
                        // Only the first PLAYER_READY of a point starts the serve timer; repeats
                        // are ignored while isOpponentReady is true.
                        StartCoroutine(match.StartServeTimer(5));
                    }
                    break;
                case MSG_TYPE.REPLY:
                    if ((byte)receivedMsg[2] == (byte)MSG_TYPE.END_OF_POINT) // reply for end-of poen
                    {
                        isEndOfPoenReplied = true;
                    }
                    else if ((byte)receivedMsg[2] == (byte)MSG_TYPE.OPPONENT_TIMESTAMP) // reply for i-am-here message
                    {
                        // Only the first delay per point is kept; ProcessMessages clears it after
                        // the serve starts.
                        if (opponentTickDelay == long.MaxValue)
                        {
                            opponentTickDelay = (long)receivedMsg[3];
                        }
                    }
                    else if ((byte)receivedMsg[2] == (byte)MSG_TYPE.SERVE) // reply for serve 
                    {
                        if (serveTickTime == long.MaxValue)
                        {
                            // The serving side starts at the time it planned and sent, so both
                            // clocks aim at the same moment.
                            serveTickTime = pointSeed;
                        }
                    }
                    break;
                case MSG_TYPE.TEAM:
                    OpponentTeamReceive((byte[])receivedMsg[1], WiFiNetwork.isMasterClient);
                    break;


                // for any case
                default:

                    // Touches from another point, or arriving after this side ended the point, are
                    // dropped by comparing the point counter in receivedMsg[2].
                    if (isUserFinishPoen || match.matchInfo.result.totalPoints != ((short)receivedMsg[2]))
                    {
                        break;
                    }

                    // Each touch is accepted only into an empty slot. An arrival already behind
                    // the current frame is still stored and fires on the next ProcessMessages
                    // pass, and the lag is logged.
                    if (msg_type == MSG_TYPE.ATTACK && oppAttackFrame == int.MaxValue)
                    {
                        oppAttackFrame = (int)receivedMsg[1];
                        oppAttackZone = (byte)receivedMsg[3];

                        if (oppAttackFrame < match.currFrame)
                        {
                            Debug.LogError("Attack delay : " + (match.currFrame - oppAttackFrame) + " frames");
                        }
                    }
                    else if (msg_type == MSG_TYPE.BLOCK && oppBlockFrame == int.MaxValue)
                    {
                        oppBlockFrame = (int)receivedMsg[1];
                        oppBlockZone = (byte)receivedMsg[3];

                        if (oppBlockFrame < match.currFrame)
                        {
                            Debug.LogError("Block delay : " + (match.currFrame - oppBlockFrame) + " frames");
                        }
                    }
                    else if (msg_type == MSG_TYPE.DESTINATION && oppDestFrame == int.MaxValue)
                    {
                        oppDestFrame = (int)receivedMsg[1];
                        oppDestAttack = (Vector3)receivedMsg[3];

                        if (oppDestFrame < match.currFrame)
                        {
                            Debug.LogError("Attack Destination delay : " + (match.currFrame - oppDestFrame) + " frames");
                        }
                    }
                    else if (msg_type == MSG_TYPE.SERVE && serveTickTime == long.MaxValue && opponentTickDelay != long.MaxValue)
                    {
                        // Serve time is the opponent's planned ticks plus the measured delay; for
                        // example 5,000,000,000 plus 20,000 gives 5,000,020,000. Without a delay
                        // the message is dropped, and the sender's resend retries it.
                        serveTickTime = (long)receivedMsg[4] + opponentTickDelay;
                        serveCourtPoint = ((CourtPoint)receivedMsg[3]).Clone();
                        pointSeed = (long)receivedMsg[4];

                        long currentTimeTicks = DateTime.UtcNow.Ticks;
                        if (currentTimeTicks - serveTickTime > 0)
                        {
                            Debug.LogError("Serve delay, milicec: " + TimeSpan.FromTicks(currentTimeTicks - serveTickTime).TotalMilliseconds.ToString("F3"));
                        }
                    }
                    break;
            }
        }
    }

    public void ProcessMessages()
    {
        // Handle the messages that we have received in WiFi Multiplayer game
        if (GameControl.control.isWiFiGame)
        {
            Update_WIFI_Messages();
        }



        // Handled after the queue, so replies and end-of-point messages are still processed after
        // this side has finished.
        if (isUserFinishPoen)
        {
            // User pushed end-of-poen for the poen once so, don't go forward
            return;
        }

        if (match.state == Match.State.COMPUTER_TEAM_STARTS_POINT || match.state == Match.State.USER_TEAM_STARTS_POINT)
        {
            // While the match is interrupted the serve is held back, and serveTickTime is kept so
            // the serve can start once play resumes.
            if (match.IsMatchInterrupted())
            {
                return;
            }

            // didn't receive tick of the opp to start the serve
            if (serveTickTime == long.MaxValue || DateTime.UtcNow.Ticks < serveTickTime)
            {
                return;
            }

            if (match.state == Match.State.COMPUTER_TEAM_STARTS_POINT)
            {
                NotificationCenter.Instance().PostNotification(null, Event.COMPUTER_TEAM_SERVING, serveCourtPoint);
            }
            else
            {
                NotificationCenter.Instance().PostNotification(null, Event.USER_TEAM_SERVING, serveCourtPoint);
            }
            
            // remains some message for services and printed out
            if (GameControl.control.isWiFiGame)
            {
                lock (WiFiNetwork.receivedMessages)
                {
                    WiFiNetwork.receivedMessages.Clear();
                }
            }

            // Pending serve state is cleared and currFrame restarts at 0, so every touch frame in
            // the rally counts from the serve. pointSeed moves to rallySeed before it is cleared.
            serveTickTime = long.MaxValue;
            rallySeed = pointSeed;
            pointSeed = long.MaxValue;
            opponentTickDelay = long.MaxValue;
            
            isEndOfPoenReplied = false;
            sentNumber = 0;

            match.currFrame = 0;

            return;
        }
        
        // The else-if chain applies at most one opponent touch per call, and another due touch
        // waits for the next call. Each slot is cleared even if the team state rejects it, so that
        // touch is dropped.
        if (match.currFrame >= oppAttackFrame)
        {
            if (match.opponentTeam.state == Team.State.DEFENCING_SHOT ||
                    match.opponentTeam.state == Team.State.ATTACK_FIRST_BALL)
            {
                NotificationCenter.Instance().PostNotification(null, Event.MULTIPLAYER_CHOSE_ATTACK_ZONE, oppAttackZone);
            }
            oppAttackFrame = int.MaxValue;
        }
        else if (match.currFrame >= oppBlockFrame)
        {
            // Opponent Block's frame has come! Process the opponent attack zone!
            
            if (match.opponentTeam.state == Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE)
            {
                // skip, doen't post notification (do nothing)! because send message will take care of it
            }
            else if(match.opponentTeam.state == Team.State.PREPARING_BASIC_DEFENCE || 
                (match.opponentTeam.state != Team.State.DEFENCING_SHOT && 
                (match.state == Match.State.USER_TEAM_HIT_FIRST_BALL || match.state == Match.State.USER_TEAM_GOES_TO_QUICKSET || match.state == Match.State.COMPUTER_TEAM_HIT_THIRD_BALL)))
            {
                NotificationCenter.Instance().PostNotification(null, Event.MULTIPLAYER_CHOSE_DEFENCE_ZONE, oppBlockZone);
            }
            
            oppBlockFrame = int.MaxValue;
        }
        else if (match.currFrame >= oppDestFrame)
        {
            if (match.opponentTeam.state == Team.State.DEFENCING_SHOT || match.opponentTeam.state == Team.State.ATTACK_FIRST_BALL
                || match.opponentTeam.state == Team.State.ATTACK_SECOND_BALL || match.opponentTeam.state == Team.State.MULTIPLAYER_CHOSE_ATTACK_ZONE)
            {
                NotificationCenter.Instance().PostNotification(null, Event.MULTIPLAYER_CHOSE_ATTACK_DESTINATION, oppDestAttack);
            }
            oppDestFrame = int.MaxValue;
        }

        
        
        // use "else-ifs" because never the 3 touches can happen on equality of frames
        if (match.currFrame >= userAttackFrame)
        {
            if (match.userTeam.state == Team.State.DEFENCING_SHOT || match.userTeam.state == Team.State.ATTACK_FIRST_BALL)
            {
                NotificationCenter.Instance().PostNotification(null, Event.USER_CHOSE_ATTACK_ZONE, userAttackZone);
            }
            userAttackFrame = int.MaxValue;
        }
        else if (match.currFrame >= userBlockFrame)
        {

            // user's Block frame has come! Process the User attack zone!
            if (match.userTeam.state == Team.State.PREPARING_DEFENCE_FROM_SPECIFIC_ZONE)
            {
                // skip, doen't post notification (do nothing)! because send message will take care of it

            }
            else if (match.userTeam.state == Team.State.PREPARING_BASIC_DEFENCE ||
                (match.userTeam.state != Team.State.DEFENCING_SHOT &&
                (match.state == Match.State.COMPUTER_TEAM_HIT_FIRST_BALL || match.state == Match.State.COMPUTER_TEAM_GOES_TO_QUICKSET || match.state == Match.State.USER_TEAM_HIT_THIRD_BALL)))
            {
                NotificationCenter.Instance().PostNotification(null, Event.USER_CHOSE_DEFENCE_ZONE, userBlockZone);
            }

            userBlockFrame = int.MaxValue;
        }
        else if (match.currFrame >= userDestFrame)
        {
            if (match.userTeam.state == Team.State.DEFENCING_SHOT || match.userTeam.state == Team.State.ATTACK_FIRST_BALL
                || match.userTeam.state == Team.State.ATTACK_SECOND_BALL || match.userTeam.state == Team.State.USER_CHOSE_ATTACK_ZONE)
            {
                NotificationCenter.Instance().PostNotification(null, Event.USER_CHOSE_ATTACK_DESTINATION, userDestAttack);
            }
            userDestFrame = int.MaxValue;
        }
    }



    private bool CheckIpAddress()
    {
        // If the device's current IPv4 address differs from the recorded one, the local user is
        // the one that dropped. Otherwise the opponent is marked disconnected. Returns true only
        // in the first case.
        string hostIpAddress = WiFiNetwork.GetIpAddresss(INTERNET_PROTOCOL.IPv4);
        if (hostIpAddress != WiFiNetwork.userIPAddress)
        {
            Is_WiFi_userDisconnected = true;
            return true;
        }

        Is_WiFi_oppDisconnected = true;
        return false;
    }

    /// <summary>
    /// The getter has side effects: it resends unacknowledged WiFi messages and marks a disconnect
    /// after repeated silence.
    /// </summary>
    public bool Is_WiFi_userDisconnected
    {
        get
        {
            // User is already disconnected
            if (WiFiNetwork.isUserDisconnected)
            {
                return true;
            }

            if (WiFiNetwork.isOppDisconnected)
            {
                return false;
            }

            long currentTimeTicks = DateTime.UtcNow.Ticks;

            // Serve sent but not acknowledged. sentNumber is 1 after the first send; resends after
            // more than 200 ms raise it to 2, then 3. After more than 400 ms with no reply,
            // CheckIpAddress decides who dropped.
            if (serveTickTime == long.MaxValue && pointSeed != long.MaxValue)
            {
                if (sentNumber < 3)
                {
                    // Serve resends fire every 200 ms; SendServis stamps sentTimestamp on each
                    // send.
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 200)
                    {
                        CourtPoint cp = serveCourtPoint.Clone();
                        if (isMultiplayerOnSameSide)
                        {
                            cp.vector.x = Constants.courtInnerWidth - cp.vector.x;
                            cp.vector.y = Constants.courtInnerHeight - cp.vector.y;
                        }
                        WiFiNetwork.SendServis((short)match.matchInfo.result.totalPoints, 0, cp, pointSeed);
                        sentNumber += 1;
                        return false;
                    }
                }

                if (sentNumber == 3)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 400)
                    {
                        Debug.Log("Someone is Offline while sending servis");
                        return CheckIpAddress();
                    }
                }
            }
            else if (isUserFinishPoen && !isEndOfPoenReplied)
            {
                if (sentNumber < 3)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 400)
                    {
                        byte pointWinnerByte = (match.pointWinner.id == match.userTeam.id) ? (byte)1 : (byte)0;
                        WiFiNetwork.SendMessage(MSG_TYPE.END_OF_POINT, (short)match.matchInfo.result.totalPoints, match.currFrame, new byte[] { pointWinnerByte });
                        WiFiNetwork.sentTimestamp = DateTime.UtcNow.Ticks;
                        sentNumber += 1;
                        return false;
                    }
                }

                if (sentNumber == 3)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 400)
                    {
                        Debug.Log("Someone is Offline while sending EndOfPoen");
                        return CheckIpAddress();
                    }
                }
            }
            else if (match.state == Match.State.COMPUTER_TEAM_STARTS_POINT && opponentTickDelay == long.MaxValue)
            {
                if (sentNumber < 3)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 400)
                    {
                        WiFiNetwork.SendPlayerReady((short)match.matchInfo.result.totalPoints, match.currFrame);
                        sentNumber += 1;
                        return false;
                    }
                }

                if (sentNumber == 3)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 400)
                    {
                        Debug.Log("Someone is Offline while sending playerReady");
                        return CheckIpAddress();
                    }
                }
            }
            else if ((isUserFinishPoen && !isOppFinishPoen) ||
                (match.state == Match.State.COMPUTER_TEAM_STARTS_POINT && serveTickTime == long.MaxValue) ||
                (match.state == Match.State.USER_TEAM_STARTS_POINT && !isOpponentReady))
            {

                // A CHECK_CONNECTION heartbeat goes out every 800 ms. Once the state has lasted
                // more than 2 s, silence from the opponent longer than 2000 ms triggers the
                // disconnect check.
                if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.sentTimestamp).TotalMilliseconds > 800)
                {
                    WiFiNetwork.SendMessage(MSG_TYPE.CHECK_CONNECTION, (short)match.matchInfo.result.totalPoints, match.currFrame, new byte[] { 1 });
                    WiFiNetwork.sentTimestamp = DateTime.UtcNow.Ticks;
                }
                else if (match.stateDuration > 2f)
                {
                    if (TimeSpan.FromTicks(currentTimeTicks - WiFiNetwork.lastReceived).TotalMilliseconds > 2000)
                    {
                        Debug.Log("Someone is Offline while checking connection");
                        return CheckIpAddress();
                    }
                }
            }

            return false;
        }
        set
        {
            // Writes straight to the shared WiFiNetwork flag; CheckIpAddress uses this setter to
            // record which side dropped.
            WiFiNetwork.isUserDisconnected = value;
        }
    }


    public bool Is_WiFi_oppDisconnected
    {
        get
        {
            // Opponent is already disconnected
            if (WiFiNetwork.isOppDisconnected)
            {
                return true;
            }

            return false;
        }
        set
        {
            WiFiNetwork.isOppDisconnected = value;
        }
    }

    /// <summary>
    /// Number of sends of the current pending WiFi message. It is reset to 0 when a point starts or
    /// a serve begins, and it caps resends at three sends in all.
    /// </summary>
    private byte sentNumber;
    /// <summary>
    /// Set when the opponent replies to END_OF_POINT; it stops the end-of-point resends in
    /// Is_WiFi_userDisconnected.
    /// </summary>
    private bool isEndOfPoenReplied;

    
}
