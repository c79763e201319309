/*
 * Turns a swipe over this element into one command for the v03_GameController on the object named
 * "Camera". The end of a drag stores a direction code in line, and the next Update sends that
 * command and resets line to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Touch_Zone : MonoBehaviour, IDragHandler, IBeginDragHandler,IEndDragHandler
{
	public float _TouchPos_X;
	public float _TouchPos_Y;

	public float line;
	// Use this for initialization

	void Start () {

	}
	// Update is called once per frame
	void Update () {
		v03_GameController game = GameObject.Find ("Camera").GetComponent<v03_GameController> ();

		if (line == 1) {
			game.Mmove_Right();
			line = 0;
		}
		if (line == -1) {
			game.Mmove_Left();
			line = 0;
		}
		if (line == 2) {
			game.Jump();
			line = 0;
		}
		if (line == -2) {
			game.Podkat();
			line = 0;
		}
	
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
			
	}

	public void OnDrag(PointerEventData eventData)
	{
		_TouchPos_X = eventData.delta.x;
		_TouchPos_Y = eventData.delta.y;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// The larger axis of the last drag delta wins; e.g. delta (5, -2) gives 1, a move right.
		if (Mathf.Abs (_TouchPos_X) > Mathf.Abs (_TouchPos_Y)) {
			if (_TouchPos_X>0) {line = +1;} else { line = -1;}
		}
		else {
			if (_TouchPos_Y>0) {line = +2;} else { line = -2;}
		}

	}
}
