/*
 * Steers Hero between lanes at x -4, 0 and 4 while moving it forward. A and D change the lane
 * index, FixedUpdate slides the lead point AngleRange toward that lane, and the yaw turns toward
 * the lead point so forward motion carries Hero sideways.
 */
using UnityEngine;

public class test_move : MonoBehaviour {

	public int line;
	public GameObject Hero;
	public int Move_Speed = 10;
	public int TargetHero_Position;
	public float Angle_Y;
	public float Angle_Z;
	public float SinX;
	public float ASinX;
	public float AngleRange;

	void Start () {

	}
	// Update is called once per frame
	void Update () {
		// Clamped before the keys are read, so a press past the edge leaves line at 2 or -2 for
		// one frame, which maps to no target.
		line = Mathf.Clamp (line, -1, +1);

		if (Input.GetKeyDown (KeyCode.D)) { line++; }
		if (Input.GetKeyDown (KeyCode.A)) { line--; }

		SinX = AngleRange-(Hero.transform.position.x);
		// E.g. AngleRange 4 with x 2 gives ASinX 0.5, Angle_Y 45 and Angle_Z -7.5.
		ASinX = SinX / 4;
		ASinX = Mathf.Clamp (ASinX, -1f, 1f);
	
		if (line == -1) {TargetHero_Position = -4;}
		if (line == 0) {TargetHero_Position = 0;}
		if (line == 1) {TargetHero_Position = 4;}

		Angle_Y = 90 * ASinX;
		Angle_Z = -Angle_Y/6;	
	}

	void FixedUpdate () {	
		if (Hero.transform.position.x < TargetHero_Position && line == 1) {AngleRange += Move_Speed*Time.deltaTime; if (AngleRange > 4) {AngleRange = 4;}}
		if (Hero.transform.position.x > TargetHero_Position && line == 0) {AngleRange -= Move_Speed*Time.deltaTime; if (AngleRange < 0) {AngleRange = 0;}}
		if (Hero.transform.position.x < TargetHero_Position && line == 0) {AngleRange += Move_Speed*Time.deltaTime; if (AngleRange > 0) {AngleRange = 0;}}
		if (Hero.transform.position.x > TargetHero_Position && line == -1) {AngleRange -= Move_Speed*Time.deltaTime; if (AngleRange < -4) {AngleRange = -4;}}

		Hero.transform.rotation = Quaternion.Euler (0, Angle_Y, Angle_Z);
		Hero.transform.Translate (Vector3.forward * Move_Speed * Time.deltaTime);
	}
}
