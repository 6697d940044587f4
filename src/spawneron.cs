/*
 * A trigger volume that, when the player enters, turns on spawnerOn and then, by the stored level
 * and the kill count in Game_Controller, either clears the level or enables chosen child spawners
 * of the object named NPC Spawner, often deactivating itself afterwards. The stored level and kill
 * count at the moment of entry pick at most one branch of a first else-if chain for levels 2 to
 * 10. A second chain after it, run in the same entry, handles levels 11 to 14. The static instance
 * holds the last spawneron whose Start ran, so with several triggers in a scene it points to only
 * one of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class spawneron : MonoBehaviour {

	public GameObject spawnerOn;

	[Tooltip("Total number of Zombies For Complete Level .")]
	public int TotalKillingZombie;	// Max Total number of Zombines To Kill
	/// <summary>
	/// Assigned in Start, so it stays null until the first spawneron's Start has run.
	/// </summary>
	public static spawneron instance;

	[HideInInspector]
	public bool isDestination;

	void Start () {
	
	instance = this;
	
	}

	void OnTriggerEnter (Collider other)
	{
		// Compares the tag string, so only colliders on an object tagged exactly Player fire
		// anything; all other colliders are ignored.
		if (other.transform.tag == "Player") {

			spawnerOn.SetActive (true);

			// Deactivating here does not end the method: the branches below still run in this same
			// call, so with level 6 and no kills the spawners are enabled too.
			if (Game_Controller.instance.zombiekill == 0) {

				gameObject.SetActive (false);
			}
			
		// Only the first branch whose level and kill test matches runs; the kill tests mix >= and
		// ==, so level 3 fires at 2 or more kills but level 4 only at exactly 3.
		if (PlayerPrefs.GetInt("level")==2 && 		// Level No 1
			Game_Controller.instance.zombiekill >= 8) {
	 
			Game_Controller.instance.LevelClear();
			gameObject.SetActive(false);	



		} else if (PlayerPrefs.GetInt("level") == 3 &&	// Level No 2
			Game_Controller.instance.zombiekill >= 2) {
			// GameObject.Find returns an active object by name, and GetChild needs the spawner to
			// have at least as many children as the highest index used, here 8 children for index
			// 7.
			GameObject gm = GameObject.Find("NPC Spawner");

			gameObject.SetActive (false);

			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;



		} else if (PlayerPrefs.GetInt("level") == 4 &&	// Level No 3
			Game_Controller.instance.zombiekill == 3) {
			GameObject gm = GameObject.Find("NPC Spawner");

			gameObject.SetActive (false);

			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (8).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (9).GetComponent <NPCSpawner> ().enabled = true ;

		} else if (PlayerPrefs.GetInt("level") == 5 &&	// Level No 4
			Game_Controller.instance.zombiekill == 3) {
			// This branch enables the spawners before deactivating itself; the order does not
			// change the result, since the method keeps running after SetActive(false).
			GameObject gm = GameObject.Find("NPC Spawner");
			
		
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (8).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (9).GetComponent <NPCSpawner> ().enabled = true ;

			
			gameObject.SetActive (false);

		
	
		}  else if (PlayerPrefs.GetInt("level") == 6 &&	// Level No 5
			Game_Controller.instance.zombiekill == 0) {
		
			GameObject gm = GameObject.Find("NPC Spawner");
			gameObject.SetActive (false);
			gm.transform.GetChild (0).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (1).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;

			
			
		}  else if (PlayerPrefs.GetInt("level") == 7 &&	// Level No 6
			Game_Controller.instance.zombiekill == 10) {
		
			GameObject gm = GameObject.Find("NPC Spawner");
			
			
			gameObject.SetActive (false);

			gm.transform.GetChild(3).GetComponent<NPCSpawner>().enabled =true;
			gm.transform.GetChild(4).GetComponent<NPCSpawner>().enabled =true;
			gm.transform.GetChild(5).GetComponent<NPCSpawner>().enabled =true;
			
			
			
		} else if (PlayerPrefs.GetInt("level") == 8 &&	// Level No 7
			Game_Controller.instance.zombiekill == 3) {
			GameObject gm = GameObject.Find("NPC Spawner");
		
		


			gameObject.SetActive (false);

			gameObject.SetActive (false);
			// Needs an active object named nurse with an Animator; the objective text is assigned
			// before UITextTypeWriter.instance.delay is called.
			Game_Controller.instance.IsWalking = true;
			Game_Controller.instance.ZombieMovetoCivilian = true;
			GameObject.Find ("nurse").GetComponent <Animator> ().SetBool("Idle",true);
			
			
			Game_Controller.instance.Instruction_text.text = "Objective: Follow me,I will Save you.!";
			UITextTypeWriter.instance.delay ();
		

			gm.transform.GetChild (1).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;

			gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;
			




		

		} else if (PlayerPrefs.GetInt("level") == 9 &&	// Level No 8
			Game_Controller.instance.zombiekill == 15) {

			GameObject gm = GameObject.Find("NPC Spawner");

			
			gameObject.SetActive (false);

			
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;

		}   else if (PlayerPrefs.GetInt("level") == 10 &&	// Level No 9
			(gameObject.name == "ZOmbieDirectionChanger")) {
		
			// Level 10 branches are tried in order: the trigger named ZOmbieDirectionChanger wins
			// regardless of kills, then the first other trigger reached with 2 or more kills
			// enables the BoxCollider on Vertical_Doors_Kit1, then exactly 4 kills, then exactly
			// 35 kills.
			Game_Controller.instance.ZombieDirectionChanged = true;
			gameObject.SetActive (false);
			
			
		} else if (PlayerPrefs.GetInt("level") == 10 &&	// Level No 9
			Game_Controller.instance.zombiekill >= 2 &&
			Game_Controller.instance.level11_OK == false) {

			// level11_OK turns the previous test off once this branch has run, so later entries
			// with 2 or more kills can reach the 4 and 35 checks below.
			Game_Controller.instance.level11_OK = true;
			GameObject.Find("Vertical_Doors_Kit1").GetComponent<BoxCollider>().enabled = true;
			gameObject.SetActive (false);
			
			
		}  
		else if (PlayerPrefs.GetInt("level") == 10 &&	// Level No 9
			Game_Controller.instance.zombiekill == 4) {


			gameObject.SetActive (false);

			GameObject gm = GameObject.Find("NPC Spawner");
		
			GameObject.Find ("nurse").GetComponent <Animator> ().SetBool("Idle",true);
			Game_Controller.instance.ZombieMovetoCivilian = true;
			Game_Controller.instance.IsWalking = true;
			
			Game_Controller.instance.Instruction_text.text = "Objective: Follow me, I’ll save you";
			UITextTypeWriter.instance.delay ();
			
			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;



			
			
		}

		else if ( PlayerPrefs.GetInt("level") == 10  &&
			         Game_Controller.instance.zombiekill == 35 ) {
				Game_Controller.instance.LevelClear ();
				
				gameObject.SetActive (false);
			
			
			
		} 


		// A separate chain from the one above, evaluated in the same entry; its tests name level
		// 11 or above, apart from the kill-15 branch, which checks for level 12 inside.
		if (Game_Controller.instance.zombiekill == 15 &&	// Level No 10  
			    PlayerPrefs.GetInt("level") == 11 )
			{

			GameObject gm = GameObject.Find ("NPC Spawner");

			gameObject.SetActive (false);
			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
		

		} else if (Game_Controller.instance.zombiekill == 30  &&   
		           PlayerPrefs.GetInt("level") == 11) {
			GameObject gm = GameObject.Find ("NPC Spawner");
			
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;

		}

		else if (Game_Controller.instance.zombiekill == 15   ) {

					
					// The outer test matches 15 kills on any level, but only level 12 acts on it;
					// the later branches need 45, 10, 8 or 26 kills, so taking this branch never
					// hides one of them. It does not deactivate the trigger, so a new entry can
					// fire it again.
					if ( PlayerPrefs.GetInt("level") == 12) {
					
					
				
					GameObject gm = GameObject.Find ("NPC Spawner");
				
					Game_Controller.instance.IsWalking  = true;
					gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
					gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
					gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
					gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
					
					
					
					
				

				}
		}

			else if (Game_Controller.instance.zombiekill == 45  &&   
			         PlayerPrefs.GetInt("level") == 12) {
				// Like the level 11 branch at 30 kills, this leaves the trigger active.
				GameObject gm = GameObject.Find ("NPC Spawner");
				
				gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
				gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;
				
			}

		 else if (PlayerPrefs.GetInt("level") == 13 &&	// Level No 12  		
			Game_Controller.instance.zombiekill == 10) {
			GameObject gm = GameObject.Find ("NPC Spawner");		
			gameObject.SetActive (false);
			gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;
			gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;

		} else if (PlayerPrefs.GetInt("level") == 14 &&	// Level No 13  
			           Game_Controller.instance.zombiekill == 8 ) {
							// Level 14 has two stages: 8 kills enables children 2 to 4 and
							// deactivates this trigger, while 26 kills enables children 5 to 7
							// from a trigger that stays active.
							GameObject gm = GameObject.Find ("NPC Spawner");
							gameObject.SetActive (false);

							gm.transform.GetChild (2).GetComponent <NPCSpawner> ().enabled = true ;
							gm.transform.GetChild (3).GetComponent <NPCSpawner> ().enabled = true ;
							gm.transform.GetChild (4).GetComponent <NPCSpawner> ().enabled = true ;

		} else if (PlayerPrefs.GetInt("level") == 14  &&   
		           Game_Controller.instance.zombiekill == 26 ) {
						  GameObject gm = GameObject.Find ("NPC Spawner");
			
							gm.transform.GetChild (5).GetComponent <NPCSpawner> ().enabled = true ;
							gm.transform.GetChild (6).GetComponent <NPCSpawner> ().enabled = true ;
							gm.transform.GetChild (7).GetComponent <NPCSpawner> ().enabled = true ;

						}
					
				}	
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
