/*
 * Saves a timestamped PNG screenshot at four times screen resolution when K is pressed or
 * TakeHiResShot is called.
 */
using System;
using UnityEngine;

public class Screenshot : MonoBehaviour 
{
	private bool takeHiResShot = false;
	
	public static string ScreenShotName()
	{
        return string.Format("{0}/screen_{1}.png", 
			"/Users/devuser/temp",
	                System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));  
	                 
	}
	
    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }
	
	void LateUpdate() 
	{
        // A request from either source triggers one capture, and then the flag is cleared.
        takeHiResShot |= Input.GetKeyDown("k");
        if (takeHiResShot) 
        {
            ScreenCapture.CaptureScreenshot(ScreenShotName(),4);
            takeHiResShot = false;
        }
    }
}
