/// <summary>
/// One player's place in a moving pattern. type says how the exact spot is picked around sp
/// (spLeft for lefties): "approximate", "attack_start", "min_max" (inside the min/max box),
/// "block", or null for sp itself.
/// </summary>
public class PlayerLocation
{
	public SidePoint sp;
	public SidePoint spLeft;
	public string type;
	public float min_x;
	public float max_x;
	public float min_y;
	public float max_y;
}
