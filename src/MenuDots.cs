/*
 * Keeps a row of page dots in step with a horizontally scrolling panel, marking the current page
 * and giving the dots before and after it different sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuDots : MonoBehaviour {

	public Image[] dots;
	public Sprite currentDot;
	public Sprite leftDot;
	public Sprite rightDot;
	public GameObject scrollPanel;

	public int currentPosition = 2;

	// Use this for initialization
	void Start () {
		
	}
	
	private void Update()
	{
		// Panel x falls into one of five 360-wide bands centred on 720, 360, 0, -360 and -720; for
		// example, x = 200 gives page 2. SetPosition runs only when the page changes.
		float x = scrollPanel.transform.localPosition.x;
		if (x > 540)
		{
			if (this.currentPosition != 1)
				SetPosition(1);
		}
		else if (x > 180)
		{
			if (this.currentPosition != 2)
				SetPosition(2);
		}
		else if (x > -180)
		{
			if (this.currentPosition != 3)
				SetPosition(3);
		}
		else if (x > -540)
		{
			if (this.currentPosition != 4)
				SetPosition(4);
		}
		else
		{
			if (this.currentPosition != 5)
				SetPosition(5);
		}
	}
	/// <summary>
	/// position is 1-based and expected to lie between 1 and dots.Length; dots before it get
	/// leftDot, the dot at it gets currentDot, and those after it get rightDot.
	/// </summary>
	public void SetPosition(int position)
	{
		this.currentPosition = position;
		if (position > 0)
		{
			for (int i = 0; i < position - 1; i++)
			{
				this.dots[i].sprite = this.leftDot;
			}
		}
		this.dots[position - 1].sprite = this.currentDot;
		if (position < this.dots.Length)
		{
			for (int i = position; i < this.dots.Length; i++)
			{
				this.dots[i].sprite = this.rightDot;
			}
		}
	}
	
}
