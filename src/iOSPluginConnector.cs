using UnityEngine;
using System.Runtime.InteropServices;



class iOSPluginConnector : MonoBehaviour 
{

	#if UNITY_IOS

	[DllImport ("__Internal")]
	private static extern int isTinyMinerInstalled();


	[DllImport ("__Internal")]
	private static extern int isBoomChainsInstalled();
	
	#endif


	public static bool TinyMinerInstalled()
	{

		int retValue = 0;
		#if UNITY_IOS
		retValue = isTinyMinerInstalled ();
		#endif
		if (retValue == 1) {
			return true;
		} else {
			return false;
		}
	}

	public static bool BoomChainsInstalled()
	{
		
		int retValue = 0;
		#if UNITY_IOS
		retValue = isBoomChainsInstalled ();
		#endif
		if (retValue == 1) {
			return true;
		} else {
			return false;
		}
	}
}
