/// <summary>
/// Address family asked of WiFiNetwork.GetIpAddresss.
/// </summary>
public enum INTERNET_PROTOCOL
{
	IPv4,
	IPv6
}
