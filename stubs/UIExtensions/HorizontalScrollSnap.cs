// Stands in for the game's customised HorizontalScrollSnap (UI extension) of the menu and store pages: it keeps the page shown.
using UnityEngine;

public class HorizontalScrollSnap : MonoBehaviour
{
	// The page shown, counted from 1 like the menu's SetPosition calls and MenuDots; the scene sets the start page.
	public int CurrentPage = 1;

	public void SetPosition(int page)
	{
		CurrentPage = page;
	}

	// Scrolls count pages forward.
	public void moveToNextObject(int count)
	{
		CurrentPage += count;
	}
}
