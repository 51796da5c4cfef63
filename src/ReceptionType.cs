/// <summary>
/// Reception kinds, numbered from 0: bump, then hard receptions left and right.
/// </summary>
public enum ReceptionType
{
	BUMP = 0,
	HARD_RECEPTION_LEFT,
	HARD_RECEPTION_RIGHT
}
