/*
 * Destroys this ad mask when ads are disabled; otherwise stretches its panel to fit the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdMask : MonoBehaviour {

	public RectTransform panelRectTransform;


	// Use this for initialization
	void Start () {
		if(NoAds()){
			Destroy(gameObject);
		}
		else{
			// A banner height of 50 gives 60; a non-positive height leaves the panel size
			// untouched.
			int height = (int) ( AdMobControl.GetSmartBannerHeight() * 1.2);

			if(height > 0){
				panelRectTransform.sizeDelta = new Vector2(panelRectTransform.sizeDelta.x, height);	
			}
		}
	}

    public bool NoAds()
    {
        return GameControl.control.store.noAdsPurchased || GameControl.control.unlock.noAds;
    }
}
