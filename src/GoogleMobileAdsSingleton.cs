/*
 * Creates one persistent AdsSingleton object from adsPrefab; the name lookup in Awake stops a
 * second copy when this scene loads again.
 */
using UnityEngine;

public class GoogleMobileAdsSingleton : MonoBehaviour 
{

	public GameObject adsPrefab;


	void Awake() {



		if (!GameObject.Find ("AdsSingleton")) {
			GameObject ads = Instantiate(adsPrefab,  Vector3.zero, Quaternion.identity) as GameObject;
			ads.name = "AdsSingleton";
			DontDestroyOnLoad (ads);
		} 

	}

	// Use this for initialization
	void Start () {
	}

}
