/*
 * Finds an opponent on the local network over UDP and then carries the match's messages with them.
 * StartNetworkDiscovery binds a listener socket on listenPort and starts two background threads:
 * one repeats a text BROADCAST every 3 s while the state is BROADCASTING, the other receives
 * datagrams and hands each to ProcessMessage. Text messages prefixed with APP_SOCKET_ID run a
 * handshake of broadcast, reply, play request, then acceptance or rejection, which leaves an
 * accepted pair in ENTERING_MATCH with an opponent endpoint and one side as master. From then on
 * binary messages from that opponent are parsed and queued in receivedMessages under a lock, and
 * some are acknowledged at once. All state is static and shared between the threads and the
 * callers, and StopThreads closes the sockets and joins the threads.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

public class WiFiNetwork {
    /// <summary>
    /// Leading text of every discovery message; ProcessMessage compares a datagram's first bytes
    /// with it to tell discovery text from binary match messages.
    /// </summary>
    private static readonly string APP_SOCKET_ID = "Spike";
    /// <summary>
    /// Shared by the listener, broadcast and calling threads: the broadcast loop runs only while it
    /// is BROADCASTING, the listener stops on CLOSING or EXIT, and ENTERING_MATCH switches
    /// ProcessMessage to match messages.
    /// </summary>
    public static WIFI_STATE WiFiState = WIFI_STATE.EXIT;
    // Set from the environment to run two copies on one machine; unset, the phone's values hold.
    private static int opponentPort = PortSetting("GAME_WIFI_PEER_PORT"), listenPort = PortSetting("GAME_WIFI_LISTEN_PORT");
    private static readonly string ownIPSetting = Environment.GetEnvironmentVariable("GAME_WIFI_OWN_IP");
    private static readonly string targetIPSetting = Environment.GetEnvironmentVariable("GAME_WIFI_TARGET_IP");
    private static string opponentIPAddress;
    /// <summary>
    /// Also marks a pending play request: once set, IsRequestSentToOther turns away every other
    /// player until a rejection or Init clears it.
    /// </summary>
    private static string opponentId;
    /// <summary>
    /// Refreshed by the broadcast thread on each pass; while it is null or empty the handlers send
    /// no broadcast reply or play request, and a play request gets the rejection branch.
    /// </summary>
    public static string userIPAddress { get; private set; }
    private static string userId;
    // Udp server that listens for broadcast messages and receives play requests
    private static Thread listenerThread;
    public static UdpClient listenerUdp;
    private static IPEndPoint listenerEndPoint;
    // sends broadcast messages, UDP server can't use one port to send/receive broadcast messages
    private static Thread broadcastThread;
    private static UdpClient broadcastUdp;
    private static IPEndPoint broadcastEndPoint;
    // Udp client to send/receive messages from player it has connection with
    public static UdpClient playerUdp;
    /// <summary>
    /// Opponent's address on opponentPort, set on both sides when a play request is accepted.
    /// </summary>
    public static IPEndPoint playerEndPoint { get; private set; }

    // auxiliary variables
    public static bool isInstantPlay = true;
    /// <summary>
    /// UTC ticks of the last match message accepted from the opponent; it also serves as the
    /// arrival time in the latency estimate.
    /// </summary>
    public static long lastReceived { get; set; }
    /// <summary>
    /// Filled by the listener thread; each entry is an object array whose first element is the
    /// message type, with the rest of its layout depending on that type.
    /// </summary>
    public static Queue<object[]> receivedMessages;
    /// <summary>
    /// Set when sending a ready or serve message fails; while this or isOppDisconnected is true,
    /// match messages are ignored.
    /// </summary>
    public static bool isUserDisconnected { get; set; }
    public static bool isOppDisconnected { get; set; }
    /// <summary>
    /// True on the side whose play request was accepted, false on the side that accepted one.
    /// </summary>
    public static bool isMasterClient;
    /// <summary>
    /// UTC ticks when the latest ready or serve message was sent; the latency estimate measures the
    /// round trip from it.
    /// </summary>
    public static long sentTimestamp;

    /// <summary>
    /// Reads a port from the named environment variable, falling back to 2020 when it is unset or
    /// not an integer.
    /// </summary>
    private static int PortSetting(string name)
    {
        int port;
        return int.TryParse(Environment.GetEnvironmentVariable(name), out port) ? port : 2020;
    }
    /// <summary>
    /// Stops any previous session first; StopThreads ends by setting EXIT, so BROADCASTING has to
    /// be set after it, and the opponent, flags and queue start empty.
    /// </summary>
    private static void Init()
    {
        StopThreads();
        WiFiState = WIFI_STATE.BROADCASTING;
        userIPAddress = null;
        opponentIPAddress = string.Empty;
        opponentId = string.Empty;
        isUserDisconnected = false;
        isOppDisconnected = false;
        lastReceived = DateTime.UtcNow.Ticks;
        receivedMessages = new Queue<Object[]>();
    }
    /// <summary>
    /// Entry point: resets state, binds the listener and starts its thread, then starts
    /// broadcasting, so the listener is already running when the first broadcast goes out.
    /// </summary>
    public static void StartNetworkDiscovery(string userID)
    {
        Init();
        userId = userID;
        listenerUdp = new UdpClient() { EnableBroadcast = true };
        // ReuseAddress only takes effect when set before Bind; it lets another socket bind the
        // same port.
        listenerUdp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listenerEndPoint = new IPEndPoint(IPAddress.Any, listenPort);
        listenerUdp.Client.Bind(listenerEndPoint);
        listenerThread = new Thread(Listen) { IsBackground = true };
        listenerThread.Start();

        broadcastUdp = new UdpClient() { EnableBroadcast = true };
        broadcastEndPoint = new IPEndPoint(string.IsNullOrEmpty(targetIPSetting) ? IPAddress.Broadcast : IPAddress.Parse(targetIPSetting), opponentPort);
        StartBroadcast();
    }
    /// <summary>
    /// Only starts the thread; the loop inside exits at once unless WiFiState is BROADCASTING.
    /// </summary>
    public static void StartBroadcast()
    {
        broadcastThread = new Thread(Broadcast) { IsBackground = true };
        broadcastThread.Start();
    }
    /// <summary>
    /// Runs on the broadcast thread. Each pass re-reads the own address and sends it with userId
    /// when one is found; with no address it just sleeps and tries again. A send failure such as a
    /// closed socket ends the loop, as does any state other than BROADCASTING.
    /// </summary>
    public static void Broadcast()
    {
        while (WiFiState == WIFI_STATE.BROADCASTING)
        {
            userIPAddress = GetIpAddresss(INTERNET_PROTOCOL.IPv4);
            if (!string.IsNullOrEmpty(userIPAddress))
            {
                UnityEngine.Debug.Log("Sending broadcast...");
                try
                {
                    byte[] data = CreateMessage(MSG_TYPE.BROADCAST, userIPAddress, userId);
                    broadcastUdp.Send(data, data.Length, broadcastEndPoint);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log("Broadcast exception, probably socket is closed " + e.Message); break;
                }
            }
            Thread.Sleep(3000);
        }
        UnityEngine.Debug.Log("Exit Broadcast Thread");
    }
    /// <summary>
    /// Runs on the listener thread. Receive blocks, so the state test runs only between datagrams;
    /// closing listenerUdp makes a waiting Receive throw, which ends the loop.
    /// </summary>
    public static void Listen()
    {
        UnityEngine.Debug.Log("Start listening");
        while (WiFiState != WIFI_STATE.EXIT
            && WiFiState != WIFI_STATE.CLOSING)
        {
            try
            {
                // Receive overwrites listenerEndPoint with the sender's endpoint; replies go to
                // the address inside the message, not to this one.
                byte[] message = listenerUdp.Receive(ref listenerEndPoint);
                ProcessMessage(message);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("listening exception, probably socket is closed " + e.Source);
                break;
            }
        }

        UnityEngine.Debug.Log("listening Thred stopped ");
    }
    /// <summary>
    /// Decides by content, not by sender: a datagram starting with APP_SOCKET_ID is discovery text,
    /// anything else is treated as a binary match message.
    /// </summary>
    public static void ProcessMessage(byte[] message)
    {
        // Requires the prefix plus two bytes, 7 for the current prefix, so both branches can read
        // their first fields.
        if (message.Length < APP_SOCKET_ID.Length + 1 + 1)
        {
            return;
        }
        if (Encoding.UTF8.GetString(message, 0, APP_SOCKET_ID.Length) == APP_SOCKET_ID)
        {
            // Once a match is being entered, discovery messages are dropped.
            if (WiFiState == WIFI_STATE.ENTERING_MATCH)
            { return; }
            // Fields are prefix, numeric type, IP address and id, split on spaces, so an id
            // containing a space would be split too.
            string[] messageFields = Encoding.UTF8.GetString(message).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (messageFields.Length < 4)
            {
                return;
            }
            byte msgTypeValue;
            // A type field that is not a number from 0 to 255 drops the message; values matching
            // no case fall through the switch.
            if (!byte.TryParse(messageFields[1], out msgTypeValue))
            {
                return;
            }
            MSG_TYPE msgType = (MSG_TYPE)msgTypeValue;
            string playerIpAddress = messageFields[2];
            string playerId = messageFields[3];
            switch (msgType)
            {
                case MSG_TYPE.BROADCAST:
                    OnReceiveBroadcast(playerIpAddress, playerId);
                    break;
                case MSG_TYPE.BROADCAST_REPLY:
                    OnReceiveBroadcastReply(playerIpAddress, playerId);
                    break;
                case MSG_TYPE.PLAY_REQUEST:
                    OnReceivePlayRequest(playerIpAddress, playerId);
                    break;
                case MSG_TYPE.PLAY_ACCEPTED:
                    OnAcceptedPlayRequest(playerIpAddress, playerId);
                    break;
                case MSG_TYPE.PLAY_REJECTED:
                    OnRejectPlayRequest(playerIpAddress, playerId);
                    break;
            }
        }
        else if (WiFiState == WIFI_STATE.ENTERING_MATCH && !isUserDisconnected && !isOppDisconnected)
        {
            // Header is length byte, id, type byte. Example: id "ab" gives size 4, so the type
            // sits at index 3, totalPoints starts at index 4, and the check below needs at least
            // 10 bytes.
            int size = 1 + message[0] + 1; // 1 + idSize + msgType
            if (!HasBytes(message, size, 2 + 4)) // totalPoints + targetFrame
            {
                return;
            }
            // Only messages carrying the opponent's id are used; others leave lastReceived
            // untouched.
            if (Encoding.UTF8.GetString(message, 1, message[0]) != opponentId)
            {
                return;
            }
            lastReceived = DateTime.UtcNow.Ticks;

            int counter = size;
            // BitConverter reads in the host's byte order, the same way CreateMessage writes.
            short totalPoints = BitConverter.ToInt16(message, counter);
            counter += 2;
            int targetFrame = BitConverter.ToInt32(message, counter);
            counter += 4;
            MSG_TYPE msgType = (MSG_TYPE)message[size - 1];

            if (msgType == MSG_TYPE.BLOCK
                || msgType == MSG_TYPE.ATTACK)
            {
                if (!HasBytes(message, counter, 1)) { return; }
                byte zone = message[counter];
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(
                        new object[] { msgType, targetFrame, totalPoints, zone });
                }
            }
            else if (msgType == MSG_TYPE.DESTINATION)
            {
                if (!HasBytes(message, counter, 3 * sizeof(float))) { return; }
                float x = BitConverter.ToSingle(message, counter);
                counter += 4;
                float y = BitConverter.ToSingle(message, counter);
                counter += 4;
                float z = BitConverter.ToSingle(message, counter);
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(
                        new object[] { msgType, targetFrame, totalPoints, new UnityEngine.Vector3(x, y, z) });
                }
            }
            else if (msgType == MSG_TYPE.SERVE)
            {
                // The whole payload is checked before acknowledging, so a truncated serve is
                // neither acknowledged nor queued.
                if (!HasBytes(message, counter, 5 * sizeof(float) + sizeof(long))) { return; }
                // SERVE, END_OF_POINT and CHECK_CONNECTION are answered with a REPLY carrying the
                // received totalPoints and the acknowledged type byte.
                SendMessage(MSG_TYPE.REPLY, totalPoints, 0,
                    new byte[] { (byte)msgType });
                float x = BitConverter.ToSingle(message, counter);
                counter += 4;
                float y = BitConverter.ToSingle(message, counter);
                counter += 4;
                float z = BitConverter.ToSingle(message, counter);
                counter += 4;
                float ballAngle = BitConverter.ToSingle(message, counter);
                counter += 4;
                float ballSpin = BitConverter.ToSingle(message, counter);
                counter += 4;
                long targetTickTime = BitConverter.ToInt64(message, counter);
                CourtPoint contactPoint = new CourtPoint(new UnityEngine.Vector3(x, y, z), ballAngle, ballSpin);
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(
                    new object[] { msgType, targetFrame, totalPoints, contactPoint, targetTickTime });
                }
            }
            else if (msgType == MSG_TYPE.END_OF_POINT)
            {
                if (!HasBytes(message, counter, 1)) { return; }
                SendMessage(MSG_TYPE.REPLY, totalPoints, 0,
                    new byte[] { (byte)msgType });
                // END_OF_POINT and PLAYER_READY entries carry no targetFrame.
                byte pointWinnerByte = message[counter];
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(
                        new object[] { msgType, totalPoints, pointWinnerByte });
                }
            }
            else if (msgType == MSG_TYPE.PLAYER_READY)
            {
                // Answers with this device's current UTC ticks, which the sender turns into a
                // latency estimate.
                SendMessage(MSG_TYPE.OPPONENT_TIMESTAMP, totalPoints, 0,
                    BitConverter.GetBytes(DateTime.UtcNow.Ticks));
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(
                        new object[] { msgType, totalPoints });
                }
            }
            else if (msgType == MSG_TYPE.OPPONENT_TIMESTAMP)
            {
                if (!HasBytes(message, counter, sizeof(long))) { return; }
                long oppoTime = BitConverter.ToInt64(message, counter);
                // lastReceived was just set to the arrival time, so latency works out to
                // lastReceived − oppoTime − roundTrip/2. Example: sent at 1000, arrived at 1400
                // and oppoTime 5200 give a round trip of 400, userTimeOfopponentArrival 5400 and
                // latency −4000 ticks.
                long userTimeOfopponentArrival = oppoTime + (lastReceived - sentTimestamp) / 2;
                long latency = lastReceived - userTimeOfopponentArrival;
                lock (receivedMessages)
                {
                    // Queued as a REPLY to OPPONENT_TIMESTAMP with the value appended, not under
                    // its own type.
                    receivedMessages.Enqueue(
                    new object[] { MSG_TYPE.REPLY, totalPoints, (byte)msgType, latency });
                }
                // A tick is 100 ns; the log shows half the round trip in milliseconds.
                UnityEngine.Debug.Log("Latency milisec " + TimeSpan.FromTicks(lastReceived - sentTimestamp).TotalMilliseconds * .5);
            }
            else if (msgType == MSG_TYPE.TEAM)
            {
                // Takes every byte after targetFrame with no length check; a message ending right
                // there yields an empty array.
                byte[] team = new Byte[message.Length - counter];
                Buffer.BlockCopy(message, counter, team, 0, team.Length);
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(new object[] { msgType, team });
                }
            }
            else if (msgType == MSG_TYPE.REPLY)
            {
                if (!HasBytes(message, counter, 1)) { return; }
                byte wichMessage = message[counter];
                // Acknowledgements of connection checks stop here; lastReceived has already been
                // refreshed above.
                if (wichMessage == (byte)MSG_TYPE.CHECK_CONNECTION)
                { return; }
                lock (receivedMessages)
                {
                    receivedMessages.Enqueue(new object[] { msgType, totalPoints, wichMessage });
                }
            }
            else if (msgType == MSG_TYPE.CHECK_CONNECTION)
            {
                SendMessage(MSG_TYPE.REPLY, totalPoints, 0,
                    new byte[] { (byte)msgType });
            }
        }
    }
    /// <summary>
    /// Builds a discovery message as space-separated UTF-8 text: prefix, numeric type, address, id.
    /// </summary>
    public static byte[] CreateMessage(MSG_TYPE msgType, string ipAddress, string playerId)
    {
        string msg = APP_SOCKET_ID + " " + (byte)msgType + " " + ipAddress + " " + playerId;
        return Encoding.UTF8.GetBytes(msg);
    }
    /// <summary>
    /// The id length is stored in one byte, so the receiver reads exactly that many id bytes and
    /// finds the type right after. Example: id "ab" gives [2, 'a', 'b', type].
    /// </summary>
    public static byte[] CreateMessageHeader(byte msgType)
    {
        byte[] id = Encoding.UTF8.GetBytes(userId);
        byte[] header = new byte[id.Length + 1 + 1]; // idSize + id + msgType
        header[0] = (byte)id.Length;
        Buffer.BlockCopy(id, 0, header, 1, id.Length);
        header[header.Length - 1] = msgType;
        return header;
    }
    /// <summary>
    /// Packs x, y and z as three 4-byte floats, 12 bytes in all, in the layout ProcessMessage reads
    /// for DESTINATION and SERVE.
    /// </summary>
    public static byte[] GetBytes(UnityEngine.Vector3 vector)
    {
        byte[] destination = new byte[3 * sizeof(float)];
        Buffer.BlockCopy(BitConverter.GetBytes(vector.x), 0, destination, 0, sizeof(float));
        int pos = sizeof(float);
        Buffer.BlockCopy(BitConverter.GetBytes(vector.y), 0, destination, pos, sizeof(float));
        pos += sizeof(float);
        Buffer.BlockCopy(BitConverter.GetBytes(vector.z), 0, destination, pos, sizeof(float));
        return destination;
    }
    /// <summary>
    /// Sends PLAYER_READY with a one-byte body and records sentTimestamp; the opponent's
    /// OPPONENT_TIMESTAMP answer closes the round trip.
    /// </summary>
    public static void SendPlayerReady(short totalPoints, int targetFrame)
    {
        byte[] message = CreateMessage(MSG_TYPE.PLAYER_READY, totalPoints, targetFrame,
            new byte[] { 1 });
        try
        {
            // Stamped before sending: on a fast link the reply can be handled before Send returns.
            sentTimestamp = DateTime.UtcNow.Ticks;
            playerUdp.Send(message, message.Length, playerEndPoint);
        }
        catch (Exception e)
        {
            // A failed send marks this side disconnected, which stops all further parsing of match
            // messages.
            isUserDisconnected = true;
            UnityEngine.Debug.LogError("Sending MsgType = " + MSG_TYPE.PLAYER_READY + " error " + e.Message);
        }
    }
    /// <summary>
    /// Layout is header, totalPoints (2 bytes), targetFrame (4 bytes), content. Example: id "ab"
    /// with a 1-byte body gives 4 + 2 + 4 + 1 = 11 bytes.
    /// </summary>
    public static byte[] CreateMessage(MSG_TYPE msgType, short totalPoints, int targetFrame, byte[] content)
    {
        byte[] header = CreateMessageHeader((byte)msgType);
        int msgSize = header.Length + 2 + 4 + content.Length; // id + totalPoints + targetFrame + content
        byte[] message = new byte[msgSize];
        Buffer.BlockCopy(header, 0, message, 0, header.Length);
        int pos = header.Length;
        Buffer.BlockCopy(BitConverter.GetBytes(totalPoints), 0, message, pos, 2);
        pos += 2;
        Buffer.BlockCopy(BitConverter.GetBytes(targetFrame), 0, message, pos, sizeof(int));
        pos += 4;
        Buffer.BlockCopy(content, 0, message, pos, content.Length);
        return message;
    }
    /// <summary>
    /// Builds the base message with the 12-byte position as content, then appends angle, spin and
    /// target tick time, giving the 28-byte body ProcessMessage requires for SERVE.
    /// </summary>
    public static void SendServis(short totalPoints, int targetFrame, CourtPoint courtPoint, long targetTickTime)
    {
        byte[] baseMessage = CreateMessage(MSG_TYPE.SERVE, totalPoints, targetFrame, GetBytes(courtPoint.vector));
        int msgSize = baseMessage.Length + 4 + 4 + 8; // contactPoint(FLOAT 3) + angle + spin + targetTickTime
        byte[] message = new byte[msgSize];
        Buffer.BlockCopy(baseMessage, 0, message, 0, baseMessage.Length);
        int pos = baseMessage.Length;
        Buffer.BlockCopy(BitConverter.GetBytes(courtPoint.ballAngle), 0, message, pos, sizeof(float));
        pos += 4;
        Buffer.BlockCopy(BitConverter.GetBytes(courtPoint.ballSpin), 0, message, pos, sizeof(float));
        pos += 4;
        Buffer.BlockCopy(BitConverter.GetBytes(targetTickTime), 0, message, pos, sizeof(long));
        try
        {
            playerUdp.Send(message, message.Length, playerEndPoint);
            sentTimestamp = DateTime.UtcNow.Ticks;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Serve not sent error " + e.Message);
            isUserDisconnected = true;
        }
    }
    /// <summary>
    /// A null body sends nothing; send errors are only logged and, unlike ready and serve, do not
    /// mark a disconnect.
    /// </summary>
    public static void SendMessage(MSG_TYPE msgType, short totalPoints, int targetFrame, byte[] content)
    {
        if (content == null) { return; }
        byte[] message = CreateMessage(msgType, totalPoints, targetFrame, content);
        try
        {
            playerUdp.Send(message, message.Length, playerEndPoint);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Sending MsgType = " + msgType + " error " + e.Message);
        }
    }
    /// <summary>
    /// Answers another player's broadcast at the address carried in the message, on opponentPort.
    /// Own broadcasts can reach this listener and are skipped by the id check.
    /// </summary>
    public static void OnReceiveBroadcast(string playerIpAddress, string playerId)
    {
        if (playerId == userId || WiFiState == WIFI_STATE.ENTERING_MATCH)
        {
            return;
        }
        if (string.IsNullOrEmpty(userIPAddress))
        {
            return;
        }
        if (playerUdp == null)
        {
            // Created on first need and kept for the later handshake and match messages.
            playerUdp = new UdpClient() { EnableBroadcast = true };
        }
        try
        {
            byte[] message = CreateMessage(MSG_TYPE.BROADCAST_REPLY, userIPAddress, userId);
            playerUdp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(playerIpAddress), opponentPort));
        }
        catch (Exception exc)
        {
            UnityEngine.Debug.Log("Sending Broadcast reply Exception " + exc.Message);
        }
    }
    /// <summary>
    /// With instant play on, asks the replying player for a match unless a request to someone else
    /// is pending.
    /// </summary>
    public static void OnReceiveBroadcastReply(string playerIpAddress, string playerId)
    {
        if (WiFiState == WIFI_STATE.ENTERING_MATCH)
        {
            return;
        }
        UnityEngine.Debug.Log("Recieved Broadcast Reply " + playerIpAddress + " playerId " + playerId);
        if (isInstantPlay
            && !IsRequestSentToOther(playerId)
            && !string.IsNullOrEmpty(userIPAddress))
        {
            if (playerUdp == null)
            {
                playerUdp = new UdpClient() { EnableBroadcast = true };
            }
            try
            {
                byte[] message = CreateMessage(MSG_TYPE.PLAY_REQUEST, userIPAddress, userId);
                playerUdp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(playerIpAddress), opponentPort));
                // Set only after the send succeeds, so a failed send leaves no pending request.
                opponentId = playerId; // set opponentId so Play request isn't sent to other players
            }
            catch (Exception exc)
            {
                UnityEngine.Debug.Log("Sending Play Request Exception " + exc.Message);
            }
        }
    }
    /// <summary>
    /// Accepts when no request to another player is pending, which includes both sides having asked
    /// each other; otherwise, or with no own address, it rejects.
    /// </summary>
    public static void OnReceivePlayRequest(string playerIpAddress, string playerId)
    {
        UnityEngine.Debug.Log("Recieved Play Request " + playerIpAddress + " playerId " + playerId);
        if (WiFiState == WIFI_STATE.ENTERING_MATCH)
        {
            return;
        }
        if (!IsRequestSentToOther(playerId)
            && !string.IsNullOrEmpty(userIPAddress))
        {
            try
            {
                byte[] message = CreateMessage(MSG_TYPE.PLAY_ACCEPTED, userIPAddress, userId);
                playerUdp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(playerIpAddress), opponentPort));
                opponentIPAddress = playerIpAddress;
                opponentId = playerId;
                playerEndPoint = new IPEndPoint(IPAddress.Parse(opponentIPAddress), opponentPort);
                // The accepting side becomes the non-master; ENTERING_MATCH stops the broadcast
                // loop on its next pass and switches ProcessMessage to match messages.
                WiFiState = WIFI_STATE.ENTERING_MATCH;
                isMasterClient = false;
            }
            catch (Exception exc)
            {
                UnityEngine.Debug.Log("Sending Play Accepted Exception " + exc.Message);
            }
        }
        else
        {
            try
            {
                byte[] message = CreateMessage(MSG_TYPE.PLAY_REJECTED, userIPAddress, userId);
                playerUdp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(playerIpAddress), opponentPort));
            }
            catch (Exception exc)
            {
                UnityEngine.Debug.Log("Sending Play Rejected Exception " + exc.Message);
            }
        }
    }
    /// <summary>
    /// Handles an acceptance of this side's request. If a match is already being entered, or the
    /// acceptor is not the player asked, it answers with a rejection and goes no further.
    /// </summary>
    public static void OnAcceptedPlayRequest(string playerIpAddress, string playerId)
    {
        if (WiFiState == WIFI_STATE.ENTERING_MATCH || IsRequestSentToOther(playerId))
        {
            try
            {
                byte[] message = CreateMessage(MSG_TYPE.PLAY_REJECTED, userIPAddress, userId);
                playerUdp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(playerIpAddress), opponentPort));
            }
            catch (Exception exc)
            {
                UnityEngine.Debug.Log("Sending Play Rejected Exception " + exc.Message);
            }
            return;
        }
        UnityEngine.Debug.Log("Entering Match vs " + playerIpAddress + " playerId " + playerId);
        opponentIPAddress = playerIpAddress;
        opponentId = playerId;
        playerEndPoint = new IPEndPoint(IPAddress.Parse(opponentIPAddress), opponentPort);
        // The requesting side becomes master.
        isMasterClient = true;
        WiFiState = WIFI_STATE.ENTERING_MATCH;
    }
    /// <summary>
    /// Clears the pending request so a later broadcast reply can start a new one; once a match is
    /// being entered it changes nothing.
    /// </summary>
    public static void OnRejectPlayRequest(string playerIpAddress, string playerId)
    {
        UnityEngine.Debug.Log("Player recected request " + playerIpAddress + " playerId " + playerId);
        if (WiFiState != WIFI_STATE.ENTERING_MATCH)
        {
            opponentId = string.Empty;
            opponentIPAddress = string.Empty;
        }
    }
    /// <summary>
    /// True when count bytes exist from offset on. Example: a 10-byte message with offset 4 has
    /// room for 6.
    /// </summary>
    private static bool HasBytes(byte[] message, int offset, int count)
    {
        return offset >= 0 && message.Length - offset >= count;
    }
    /// <summary>
    /// True only when a request is pending and it went to a different player.
    /// </summary>
    private static bool IsRequestSentToOther(string playerId)
    {
        if (string.IsNullOrEmpty(opponentId)) { return false; }
        return playerId != opponentId;
    }
    /// <summary>
    /// Returns the address and id fields of a discovery message, or two empty strings when it has
    /// fewer than four fields.
    /// </summary>
    private static string[] ReadPingMessage(byte[] message)
    {
        string[] messageFields = Encoding.UTF8.GetString(message).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (messageFields.Length < 4)
        {
            return new string[] { string.Empty, string.Empty };
        }
        return new string[] { messageFields[2], messageFields[3] };
    }
    /// <summary>
    /// Returns the configured own address for IPv4 if one is set; otherwise the first non-loopback
    /// address of the requested family in the host's DNS entry, or null when there is none or IPv6
    /// is unsupported.
    /// </summary>
    public static string GetIpAddresss(INTERNET_PROTOCOL IPv)
    {
        if (IPv == INTERNET_PROTOCOL.IPv6 && !Socket.OSSupportsIPv6)
        {
            return null;
        }
        if (IPv == INTERNET_PROTOCOL.IPv4 && !string.IsNullOrEmpty(ownIPSetting))
        {
            return ownIPSetting;
        }
        IPAddress[] hostIPAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
        System.Net.Sockets.AddressFamily addessFamaly = IPv == INTERNET_PROTOCOL.IPv4 ? System.Net.Sockets.AddressFamily.InterNetwork : System.Net.Sockets.AddressFamily.InterNetworkV6;

        foreach (IPAddress address in hostIPAddress)
        {
            if (address.AddressFamily == addessFamaly && !IPAddress.IsLoopback(address))
            {
                return address.ToString();
            }
        }

        return null;
    }
    /// <summary>
    /// Sets CLOSING first so neither loop carries on, then closes each socket, which makes a
    /// blocking Receive on the listener throw; the null checks let it be called again.
    /// </summary>
    public static void CloseConnections()
    {
        WiFiState = WIFI_STATE.CLOSING;
        if (listenerUdp != null)
        {
            listenerUdp.Close();
            listenerUdp = null;
        }
        if (broadcastUdp != null)
        {
            broadcastUdp.Close();
            broadcastUdp = null;
        }
        if (playerUdp != null)
        {
            playerUdp.Close();
            playerUdp = null;
        }
    }
    /// <summary>
    /// Blocks until both threads end; called from one of those threads, Join would wait on itself.
    /// </summary>
    public static void StopThreads()
    {
        CloseConnections();
        // Closing the sockets ends both threads (the broadcast one within its 3 s sleep); .NET
        // has no Thread.Abort, so they are waited for.
        if (listenerThread != null)
        {
            listenerThread.Join();
            listenerThread = null;
        }
        if (broadcastThread != null)
        {
            broadcastThread.Join();
            broadcastThread = null;
        }
        // EXIT is set only after both threads are gone.
        WiFiState = WIFI_STATE.EXIT;
        UnityEngine.Debug.Log("Udp Connections and Threads have stopped");
    }
}
