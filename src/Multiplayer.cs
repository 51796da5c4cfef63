/*
 * Builds the serializable team snapshot sent between devices, converted to UTF-8 JSON with Unity's
 * JsonUtility. MultiplayerTeam copies a Team's fields and wraps each Player in a Multiplayer.
 * Colors become plain float arrays and the serve type becomes a bool, and SerializeTeam adds the
 * set and point settings.
 */
using UnityEngine;
using System.Text;
using System;


[Serializable]
public class Multiplayer
{
	public int positionId;
	public string short_name;
	public string long_name;
    public string real_name;    // Use this instead of Long Name in order to make game lighter.
	public float agility;
	public float height;
	public float spikeHeight;
	public float blockHeight;
	public float precision;
    public bool isGroundServeType;
	public string servePosition;
	public float ballDistributionPercent;
	public int skin_color;
	public int hair_color;
	public bool lefty;
	

	private Multiplayer()
	{
	}

	public Multiplayer(Player player)
	{
		this.positionId = player.positionId;
		this.short_name = player.short_name;
		this.long_name = player.long_name;
        this.real_name = player.real_name;
		this.agility = player.agility;
		this.height = player.height;
		this.spikeHeight = player.spikeHeight;
		this.blockHeight = player.blockHeight;
		this.precision = player.precision;

        // Only the ground serve type is recorded; every other serve type becomes false.
        this.isGroundServeType = player.serveType == Player.ServeType.GROUND;

		this.servePosition = player.servePosition;
		this.ballDistributionPercent = player.ballDistributionPercent;

        this.skin_color = player.skin_color;
        this.hair_color = player.hair_color;
        this.lefty = player.lefty;
	}
}



[Serializable]
public class MultiplayerTeam
{
	public int id;
	public string short_name;
	public string name;
	public string sku;
	public bool enabled;
	public int jersey_type;
	public float[] jersey_color;
	public float[] libero_color;
	public int strength_type;
	public Court.Side side;
    public byte numberOfSets;
    public byte numberOfPoints;

	public Multiplayer[] players;


	private MultiplayerTeam()
	{
	}

	public MultiplayerTeam(Team team)
	{
		this.id = team.id;
		this.short_name = team.short_name;
		this.name = team.name;
		this.sku = team.sku;
		this.enabled = team.enabled;
		this.jersey_type = team.jersey_type;
		this.strength_type = team.strength_type;

		// Colors are stored as four floats in r, g, b, a order, and whoever rebuilds them must
		// read that order.
		this.jersey_color = new float[4];
		this.jersey_color[0] = team.jersey_color.r;
		this.jersey_color[1] = team.jersey_color.g;
		this.jersey_color[2] = team.jersey_color.b;
		this.jersey_color[3] = team.jersey_color.a;

		this.libero_color = new float[4];
		this.libero_color[0] = team.libero_color.r;
		this.libero_color[1] = team.libero_color.g;
		this.libero_color[2] = team.libero_color.b;
		this.libero_color[3] = team.libero_color.a;

        this.side = team.side;

		// Players are copied in the order team.players enumerates them.
		this.players = new Multiplayer[team.players.Count];

		int i = 0;
		foreach (Player player in team.players)
		{
			this.players [i] = new Multiplayer(player);
			i++;
		}
	}

	public static byte[] SerializeTeam(Team team)
	{
		MultiplayerTeam multiplayerTeam = new MultiplayerTeam(team);
        // These settings are added here rather than in the constructor; they are cast to byte, so
        // values above 255 wrap.
        multiplayerTeam.numberOfSets = (byte) Settings.getNumberOFSets();
        multiplayerTeam.numberOfPoints = (byte) Settings.getPointsInSet();

		return Encoding.UTF8.GetBytes(JsonUtility.ToJson(multiplayerTeam));
	}

	public static MultiplayerTeam DeserializeTeam(byte[] dataStream)
	{
		return JsonUtility.FromJson<MultiplayerTeam>(Encoding.UTF8.GetString(dataStream, 0, dataStream.Length));
	}
}
