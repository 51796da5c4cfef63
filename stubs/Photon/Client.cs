// Stands in for the ExitGames.Client.Photon types (event data, send options) that PUN 2 passes
// around.
namespace ExitGames.Client.Photon
{
	public class EventData
	{
		public byte Code;
		public object CustomData;
	}

	public struct SendOptions
	{
		public static readonly SendOptions SendReliable = new SendOptions();
	}
}
