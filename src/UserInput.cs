/*
 * Turns left mouse presses and releases into TOUCH or RELEASE events at the court point under the
 * cursor and passes them to match.UpdateInput. In multiplayer nothing is read until the opponent
 * is ready.
 */
using UnityEngine;

public class UserInput : MonoBehaviour 
{	
	public Match match;
	public Camera camera;

	private InputEvent inputEvent = null;

	public class InputEvent
	{
		public InputType type;
		public CourtPoint destination;

		/// <summary>
		/// DRAG has the same value as TOUCH, so the two compare equal.
		/// </summary>
		public enum InputType { TOUCH, RELEASE, DRAG = TOUCH }

		public InputEvent(InputType type, CourtPoint destination)
		{
			this.type = type;
			this.destination = destination;
		}
	}

	public void OnMouseDown() {

	}

	public void Update() 
	{
		/*
		 * The event system wants th target callbacks of the UI element to be called first,
		 * but here opposite - the event is created first then passed to the destination.
		 */
		if (GameControl.control.isMultiplayer) {
			if (!match.messagesHandler.isOpponentReady) {
				return;
			}
		}
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
		{
			// A time scale near zero means the game is paused, but tutorial games still take input
			// because their hint panels freeze time.
			if ((Time.timeScale < 0.0001f) && !GameControl.control.isTutorialGame)
			{
				return;
			} else if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			{
				return;
			} 
			else
			{
				Ray ray = camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				// Clicks that hit no collider produce no event.
				if (Physics.Raycast(ray, out hit))
				{
					Vector3 des = hit.point;
					des.z = 0.0f;
					if (Input.GetMouseButtonDown(0))
					{
						inputEvent = new InputEvent(InputEvent.InputType.TOUCH, new CourtPoint(hit.point));
					}
					else
					{
						inputEvent = new InputEvent(InputEvent.InputType.RELEASE, new CourtPoint(hit.point));
					}
				match.UpdateInput(inputEvent);
				}
			}
		}
	}
}
