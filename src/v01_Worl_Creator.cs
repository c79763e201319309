/*
 * Builds the track ahead of the hero as the v03_GameController on the same object reports the
 * distance Range. Two ground pieces leapfrog forward, obstacle prefabs spawn at a fixed spacing,
 * and coins spawn in a random lane. Every Update rerolls the coin lane and the obstacle for the
 * current N, then spawns at most one obstacle and one coin. N steps through a pattern that
 * alternates the LR group with the M, L or R group.
 */
using UnityEngine;

public class v01_Worl_Creator : MonoBehaviour {

	//Create Ground
	public GameObject Ground0;
    public GameObject Ground1;
	/// <summary>
	/// Distance between the two ground pieces, and how far they move each time the hero passes a
	/// threshold.
	/// </summary>
	public float Ground_Range_Create;
	public float Ground_Point_Create = 0;

	//Create Barrier
	public GameObject Object_Creator;
	public GameObject L_Barrier1,L_Barrier2,L_Barrier3,L_Barrier4,L_Barrier5,L_Barrier6;
	public GameObject R_Barrier1,R_Barrier2,R_Barrier3,R_Barrier4,R_Barrier5,R_Barrier6;
	public GameObject M_Barrier1,M_Barrier2,M_Barrier3,M_Barrier4,M_Barrier5,M_Barrier6,M_Barrier7,M_Barrier8,M_Barrier9;
	public GameObject LR_Barrier1,LR_Barrier2,LR_Barrier3,LR_Barrier4,LR_Barrier5;
	public GameObject Barrier_Select;
	/// <summary>
	/// N is the step in the group pattern; it advances after each spawned obstacle.
	/// </summary>
	public int Random_Barrier,N=1;
	/// <summary>
	/// Spacing along z between obstacles; v03_GameController lowers it by one on each speed-up.
	/// </summary>
	public float Barrier_Range_Create;
	/// <summary>
	/// z of the most recently spawned obstacle, which is also the next point Range must pass.
	/// </summary>
	public float Barrier_Point_Create = 0;
	public float Barrier_Point_Create1;
	public float Barrier_Point_Create2;
	public float Barrier_Point_Create3;
	public float Barrier_Point_Create4;
	public float Barrier_Point_Create5;

	//Create Coins
	public GameObject Coins;
	public int Coins_X_position;
	public int Coins_Random_X_Position;
	public float Coins_Range_Create;
	public float Coins_Point_Create = 0;

	void Start () 
	{				
		// Three fixed obstacles at z 40, 60 and 80 start every run; later spawning follows
		// Barrier_Point_Create.
		Object_Creator = Instantiate(R_Barrier1, new Vector3(0f, 0f, 40), Quaternion.identity) as GameObject;
		Object_Creator = Instantiate(M_Barrier1, new Vector3(0f, 0f, 60), Quaternion.identity) as GameObject;
		Object_Creator = Instantiate(L_Barrier1, new Vector3(0f, 0f, 80), Quaternion.identity) as GameObject;
		// Integer Random.Range excludes the upper bound, so the pattern starts at a step from 1 to
		// 4.
		N = Random.Range(1,5);
	}

	void M_Barrier()
	{
		// Random.Range(1,10) yields 1 to 9, one value per M prefab; each group below uses its own
		// number block (21-25, 31-36, 41-46) the same way.
		Random_Barrier =  Random.Range(1,10);
		if (Random_Barrier == 1) {Barrier_Select = M_Barrier1;} 
		if (Random_Barrier == 2) {Barrier_Select = M_Barrier2;} 
		if (Random_Barrier == 3) {Barrier_Select = M_Barrier3;} 
		if (Random_Barrier == 4) {Barrier_Select = M_Barrier4;} 
		if (Random_Barrier == 5) {Barrier_Select = M_Barrier5;} 
		if (Random_Barrier == 6) {Barrier_Select = M_Barrier6;} 
		if (Random_Barrier == 7) {Barrier_Select = M_Barrier7;} 
		if (Random_Barrier == 8) {Barrier_Select = M_Barrier8;} 
		if (Random_Barrier == 9) {Barrier_Select = M_Barrier9;} 
	}

	void LR_Barrier()
	{
		Random_Barrier =  Random.Range(21,26);
		if (Random_Barrier == 21) {Barrier_Select = LR_Barrier1;} 
		if (Random_Barrier == 22) {Barrier_Select = LR_Barrier2;} 
		if (Random_Barrier == 23) {Barrier_Select = LR_Barrier3;} 
		if (Random_Barrier == 24) {Barrier_Select = LR_Barrier4;} 
		if (Random_Barrier == 25) {Barrier_Select = LR_Barrier5;} 
	}

	void L_Barrier()
	{
		Random_Barrier =  Random.Range(31,37);
		if (Random_Barrier == 31) {Barrier_Select = L_Barrier1;} 
		if (Random_Barrier == 32) {Barrier_Select = L_Barrier2;} 
		if (Random_Barrier == 33) {Barrier_Select = L_Barrier3;} 
		if (Random_Barrier == 34) {Barrier_Select = L_Barrier4;} 
		if (Random_Barrier == 35) {Barrier_Select = L_Barrier5;} 
		if (Random_Barrier == 36) {Barrier_Select = L_Barrier6;} 
	}

	void R_Barrier()
	{
		Random_Barrier =  Random.Range(41,47);
		if (Random_Barrier == 41) {Barrier_Select = R_Barrier1;} 
		if (Random_Barrier == 42) {Barrier_Select = R_Barrier2;} 
		if (Random_Barrier == 43) {Barrier_Select = R_Barrier3;} 
		if (Random_Barrier == 44) {Barrier_Select = R_Barrier4;} 
		if (Random_Barrier == 45) {Barrier_Select = R_Barrier5;} 
		if (Random_Barrier == 46) {Barrier_Select = R_Barrier6;} 
	}
		
	void Update () 
	{	
		// Rerolled each frame: -1, 0 or 1 maps to lane x -4, 0 or 4 for any coin spawned this
		// frame.
		Coins_Random_X_Position =  Random.Range(-1,2);
		if (Coins_Random_X_Position == -1) {Coins_X_position = -4;} 
		if (Coins_Random_X_Position == 0) {Coins_X_position = 0;} 			
		if (Coins_Random_X_Position == 1) {Coins_X_position = 4;} 		

		v03_GameController game = GetComponent<v03_GameController> ();
		// When Range is 10 past the front piece's point, both pieces jump one step; e.g. step 50,
		// point 0 and Range 10 give point 50, with Ground0 at 0 and Ground1 at 50.
		if (game.Range >= Ground_Point_Create + 10) {
            Ground_Point_Create = Ground_Point_Create + Ground_Range_Create;
            Ground0.transform.position = new Vector3(0f, 0f, Ground_Point_Create - Ground_Range_Create);
            Ground1.transform.position = new Vector3(0f, 0f, Ground_Point_Create);
		}

		// N cycles from 1 to 10: the odd steps pick M, L, M, M, R and every even step picks LR.
		if (N > 10) {N = 1;}

		if (N == 1) {M_Barrier();}	
		if (N == 2) {LR_Barrier();}
		if (N == 3) {L_Barrier();}	
		if (N == 4) {LR_Barrier();}
		if (N == 5) {M_Barrier();}
		if (N == 6) {LR_Barrier();}
		if (N == 7) {M_Barrier();}	
		if (N == 8) {LR_Barrier();}
		if (N == 9) {R_Barrier();}	
		if (N == 10) {LR_Barrier();}
		if (N == 11) {M_Barrier();}
		if (N == 12) {LR_Barrier();}
	

		// These thresholds sit one to five steps behind the next spawn point; while the distance is
		// past any of them, one obstacle spawns each frame.
		Barrier_Point_Create1 = Barrier_Point_Create - Barrier_Range_Create;
		Barrier_Point_Create2 = Barrier_Point_Create1 - Barrier_Range_Create;
		Barrier_Point_Create3 = Barrier_Point_Create2 - Barrier_Range_Create;
		Barrier_Point_Create4 = Barrier_Point_Create3 - Barrier_Range_Create;
		Barrier_Point_Create5 = Barrier_Point_Create4 - Barrier_Range_Create;

		// One obstacle a frame, so each uses the Barrier_Select that its own N picked.
		if (game.Range > Barrier_Point_Create) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}
		else if (game.Range > Barrier_Point_Create1) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}
		else if (game.Range > Barrier_Point_Create2) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}
		else if (game.Range > Barrier_Point_Create3) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}
		else if (game.Range > Barrier_Point_Create4) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}
		else if (game.Range > Barrier_Point_Create5) {
		Barrier_Point_Create = Barrier_Point_Create + Barrier_Range_Create;
		Object_Creator = Instantiate(Barrier_Select , new Vector3(0f, 0f , Barrier_Point_Create), Quaternion.identity) as GameObject;
		N++;}

		//Create Coins
		if (game.Range > Coins_Point_Create) {
		Coins_Point_Create = Coins_Point_Create + Coins_Range_Create;
		Object_Creator = Instantiate(Coins , new Vector3(Coins_X_position, 0f , Coins_Point_Create + 30), Quaternion.identity) as GameObject;
		}
	}
}
