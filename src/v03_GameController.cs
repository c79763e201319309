/*
 * Runs the hero during a game. Keys and the public Mmove_Left, Mmove_Right, Jump and Podkat calls
 * set the inputs, FixedUpdate moves Hero forward and steers it toward the lane, and Update tracks
 * distance, score, coins and speed. It reads and writes OnGround, Coins, N_Coll and Continue_Game
 * on Hero's Hero_Collision, and it shortens the obstacle spacing of the v01_Worl_Creator that
 * reads Range. Menus are shown by moving them to x 0 and hidden by moving them far off screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class v03_GameController : MonoBehaviour {

	public Light Sun;

	public GameObject ads_Creator;
	public int adM_Ads;
	public GameObject ads_v;
	public GameObject ads_b;
	public RectTransform Restart_Menu;
	public RectTransform Restart_Menu_Continue;
	public RectTransform Pause_Menu;

	//Hero 
	public Animator Ani_Panda;
	public GameObject Hero;
	public bool End_Game;
	public float WidthLine = 4;
	public float Move_Speed = 15;
	public float Jump_Imp;
	public float Jump_Position;
	public int Podkat_set;
	public float Podkat_Position;
	public float TargetHero_Position;
	public float Continue_Pos;
	public int line;
	public float Angle_Y;
	public float Angle_Z;
	/// <summary>
	/// SpeedUp is the next distance at which speed rises; SpeedUp_Start keeps its first value for
	/// Continue.
	/// </summary>
	public int SpeedUp_Start;
	public int SpeedUp;
	public float Move_up;

	public float AngleRange;
	public float SinX;
	public float ASinX;

	public float Range;
	public float Score;	
	public int Coins;
	public Text ScoreUI;
	public Text CoinsUI;

	//Sounds
	public int CoinsSound;
	public AudioClip Spring;
	public AudioClip CoinsS;
	public AudioClip Step2;

	public Vector2 delta;

	void Start () 
	{	
		if (Advertisement.isSupported ) {Advertisement.Initialize ("YOUR_GAME_ID", false);} 
		else {Debug.Log( "Platform is not supported" );}
		SpeedUp_Start = SpeedUp;
		Score = 0;
		Hero.transform.position = new Vector3(0, 0, 16);
		Time.timeScale = 1f;
		Continue_Pos = Hero.transform.position.z;
		Ani_Panda = GameObject.Find("Panda_Final").GetComponent<Animator>();
		CoinsSound = Coins + 1;
		adM_Ads = 0;
		End_Game = false;
	}

	public void Restart()
	{
		Application.LoadLevel ("Test");
	}

	public void Play_Video()
	{
		if (End_Game == false && Advertisement.IsReady("rewardedVideo")) {		
			// Allowed only while End_Game is false, and Continue sets it true, so there is one
			// continue per scene load.
			Restart_Menu.anchoredPosition = new Vector2 (Screen.height * 10, Restart_Menu.anchoredPosition.y);		
			ShowAds ();
		}
	}

	public void Pause()
	{
		Pause_Menu.anchoredPosition = new Vector2 (0, Pause_Menu.anchoredPosition.y);	
		adM_Ads = 1; 
		ads_Creator = Instantiate(ads_b, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		// A time scale of 0 stops FixedUpdate, so the hero halts until Play sets it back to 1.
		Time.timeScale = 0f;
	}
	public void Play()
	{
		Pause_Menu.anchoredPosition = new Vector2 (Screen.height * 10, Pause_Menu.anchoredPosition.y);		
		Time.timeScale = 1f;	
		adM_Ads = 0;
	}

	public void Continue()
	{	
		End_Game = true;
		adM_Ads = 0;
		SpeedUp = SpeedUp_Start;
		Restart_Menu_Continue.anchoredPosition = new Vector2 (Screen.height * 10, Restart_Menu_Continue.anchoredPosition.y);
		Time.timeScale = 1f;
	}

	public void Main_menu()
	{
		Application.LoadLevel ("Main_menu");
	}

	public void Jump()
	{
		Hero_Collision collision = Hero.GetComponent<Hero_Collision> ();
		// Only from the ground: the hero rises at 12 per second from the recorded height, and
		// Update ends the rise 2.7 above it.
		if (collision.OnGround == true) {
			collision.OnGround = false;
			Move_up = 12;
			Jump_Position = Hero.transform.position.y;			
		}
	}

	public void Podkat()
	{
		Podkat_set = 1;
		Ani_Panda.SetBool ("Podkat", true);
		// Update clears the slide animation after 3 units of forward travel from here.
		Podkat_Position = Hero.transform.position.z;
	}

	public void Mmove_Left()
	{
        line--;
	}

	public void Mmove_Right()
	{
        line++;
	}

	public void Swipe()
	{
		
	}
			
	public void ShowAds()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{  
	            // Play a rewarded video ad.
			Advertisement.Show("rewardedVideo", new ShowOptions()     
				{resultCallback = result =>        
					{           
						// Only a fully watched video opens the continue menu; a skipped or failed
						// video shows the restart menu again.
						if (result == ShowResult.Finished)            
							{Restart_Menu_Continue.anchoredPosition = new Vector2 (0, Restart_Menu_Continue.anchoredPosition.y);			
							Restart_Menu.anchoredPosition = new Vector2 (Screen.height * 10, Restart_Menu.anchoredPosition.y);}            
						else            		
							{Restart_Menu.anchoredPosition = new Vector2 (0, Restart_Menu.anchoredPosition.y);}        
						}    
				}
			
			);
		}
	}

	void Update () 
	{

		Hero_Collision collision = Hero.GetComponent<Hero_Collision> (); 
		v01_Worl_Creator world = GetComponent<v01_Worl_Creator> ();
		// N_Coll 1 marks a new crash; raising it to 2 makes this block run once, and time stops
		// behind the restart menu.
		if (collision.N_Coll == 1) {
			adM_Ads = 1; 
			ads_Creator = Instantiate(ads_b, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			collision.N_Coll++;
			Restart_Menu.anchoredPosition = new Vector2 (0, Restart_Menu.anchoredPosition.y);
            Time.timeScale = 0f;
			collision.Continue_Game = true;
			Continue_Pos = Hero.transform.position.z;
			gameObject.GetComponent<AudioSource>().clip = Spring;
			gameObject.GetComponent<AudioSource>().Play();
		}
		if (collision.Continue_Game == true) {
			// After a continue, the crash state resets only once the hero is 100 units past the
			// crash point.
			if (Continue_Pos+100 <= Hero.transform.position.z) {
				collision.N_Coll = 0;
				collision.Continue_Game = false;
			}
		}

		Coins = collision.Coins;
		// CoinsSound is the next count that plays the coin clip; e.g. Coins 0 starts it at 1, and
		// the first coin plays the clip and moves it to 2.
		if (Coins == CoinsSound) {
			CoinsSound++;			
			gameObject.GetComponent<AudioSource>().clip = CoinsS;
			gameObject.GetComponent<AudioSource>().Play();
		}

		// Uses last frame's Range, which is set below; each pass doubles the threshold (e.g. 100,
		// then 200, then 400), adds 1 to Move_Speed while it is at most 22, and cuts the obstacle
		// spacing by 1.
		if (SpeedUp < Range) {
			if (Move_Speed <= 22) {SpeedUp = SpeedUp+SpeedUp;Move_Speed +=1; world.Barrier_Range_Create -=1;}	
		}

		Range = Hero.transform.position.z;
		Score = Hero.transform.position.z+(Coins*3);
		Score = (float)Math.Round(Score,0);

		ScoreUI.text = "Score: " + Score.ToString();
		CoinsUI.text = "Coins: " + Coins.ToString();
	
		
		if  (Input.GetKeyDown (KeyCode.D)) { line = line + 1; }
		if  (Input.GetKeyDown (KeyCode.A)) { line = line - 1; }
		if (Input.GetKeyDown (KeyCode.Space)) {Jump();}
		// A jump rises until 2.7 above its start, then falls at 4 per second until OnGround is
		// set.
		if (Hero.transform.position.y-Jump_Position >= 2.7f && collision.OnGround == false) {Move_up = -4;}
		if (collision.OnGround == true) {Move_up = 0;}
		if (Input.GetKeyDown (KeyCode.S)) {Podkat();}
		if (Hero.transform.position.z-Podkat_Position >= 3 && Podkat_set == 1) {Ani_Panda.SetBool ("Podkat", false); Podkat_set = 0;}
		line = Mathf.Clamp (line, -1, +1); 

		if (line == -1) {TargetHero_Position = -4;}
		if (line == 0) {TargetHero_Position = 0;}
		if (line == 1) {TargetHero_Position = 4;}
	}

	void FixedUpdate ()
	{
	
		// Hero yaws toward the lead point AngleRange so local forward motion carries it sideways;
		// e.g. AngleRange 4, x 2 and WidthLine 4 give ASinX 0.5, Angle_Y 45 and Angle_Z -7.5.
		// Rounding to 3 decimals turns offsets below 0.0005 into no turn.
		AngleRange = (float)Math.Round(AngleRange, 3);
		SinX = AngleRange-(Hero.transform.position.x);
		SinX = (float)Math.Round(SinX, 3);
		ASinX = SinX / WidthLine;
		ASinX = Mathf.Clamp (ASinX, -1f, +1f);
		Angle_Y = 90 * ASinX;
		Angle_Y = Mathf.Clamp (Angle_Y, -90, +90);
		Angle_Z = -Angle_Y / 6;	

		// AngleRange slides toward the target lane at Move_Speed per second within -4..4; in the
		// middle lane an extra 1 per second pulls it toward 0.
		if (AngleRange < TargetHero_Position) {AngleRange += Move_Speed*Time.deltaTime; if (AngleRange >  4) {AngleRange = 4;}}
		if (AngleRange > TargetHero_Position) {AngleRange -= Move_Speed*Time.deltaTime; if (AngleRange < -4) {AngleRange = -4;}}
		if (line == 0) {if (AngleRange < 0) {AngleRange += 1*Time.deltaTime;}}
		if (line == 0) {if (AngleRange > 0) {AngleRange -= 1*Time.deltaTime;}}

		Hero.transform.rotation = Quaternion.Euler (0, Angle_Y, Angle_Z);
		Hero.transform.Translate (Vector3.forward * Move_Speed * Time.deltaTime);
		Hero.transform.Translate (Vector3.up * Move_up * Time.deltaTime);

	}
}
