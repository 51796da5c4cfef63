/// <summary>
/// Keys of the parameters passed with a transition: DESTINATION and the quick-set locations hold
/// a SidePoint, BALL_DESTINATION a CourtPoint.
/// </summary>
public class Parameter
{
	public enum ParameterType
	{
		DESTINATION,
		BALL_DESTINATION,
		QUICK_SET_START_LOCATION,
		QUICK_SET_FINAL_LOCATION,
		ALMA_FINAL_LOCATION
	}
}
