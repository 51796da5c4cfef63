// Stands in for the game's customised HorizontalScrollSnap (UI extension) of the menu and store pages: it keeps the page shown
// and moves the scroll content along with it.
using UnityEngine;

public class HorizontalScrollSnap : MonoBehaviour
{
	// The page shown, counted from 1 like the menu's SetPosition calls and MenuDots; the scene sets the start page.
	public int CurrentPage = 1;
	// The scroll view's content, moved pageWidth of its local units to the left for each page forward; the scene sets both.
	public GameObject content;
	public float pageWidth;

	public void SetPosition(int page)
	{
		Move(page - CurrentPage);
	}

	// Scrolls count pages forward.
	public void moveToNextObject(int count)
	{
		Move(count);
	}

	void Move(int pages)
	{
		CurrentPage += pages;
		Vector3 p = content.transform.localPosition;
		content.transform.localPosition = new Vector3(p.x - pages * pageWidth, p.y, p.z);
	}
}
