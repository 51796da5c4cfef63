/// <summary>
/// Where WiFi discovery stands: idle, looking for a player, paired for a match, or shutting down.
/// </summary>
public enum WIFI_STATE
{
	EXIT,
	BROADCASTING,
	ENTERING_MATCH,
	CLOSING,
	DISABLED
}
