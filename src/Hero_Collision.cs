using UnityEngine;

/// <summary>
/// The hero's contacts: landing on the ground, picking up coins and running into obstacles.
/// </summary>
public class Hero_Collision : MonoBehaviour {

	public bool OnGround;
	public int N_Coll;
	public bool Continue_Game;
	public int Coins;

	void OnTriggerEnter (Collider other)
	{
		// Landing ends a jump.
		if (other.tag == "Ground") {OnGround = true;}
		if (other.tag == "Coins") {
			Coins++;
			Destroy (other.gameObject);
		}
		// Only a new crash is marked: v03_GameController raises N_Coll to 2 while it handles the
		// crash and clears it 100 units after a continue.
		if (other.tag == "Barrier" && N_Coll == 0) {N_Coll = 1;}
	}
}
