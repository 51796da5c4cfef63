// Stands in for Photon Chat. The game only imports the namespace (EndMessage.cs), so it holds
// nothing but the type that makes the namespace exist.
namespace Photon.Chat
{
	internal class ChatClient
	{
	}
}
