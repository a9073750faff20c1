/*
 * Reads the saved BossesKilled count in Awake and picks the starting gear and floor portals. Each
 * gear set is switched on for one exact count and off otherwise: 0 gives set 1, 1 gives set 2, 2
 * gives set 3, 3 gives set 4, and 4 or more gives set 5. A negative count matches no branch and
 * leaves every set off.
 */
using UnityEngine;

public class startingRoomItems : MonoBehaviour {

	[Header("Boss Kill Check")]
	public static int bossesKilled;

	[Header("Starting Items")]
	public GameObject startingHelmet1;
	public GameObject startingArmor1;
	public GameObject startingWeapon1;

	[Header("First Boss Killed")]
	public GameObject startingHelmet2;
	public GameObject startingArmor2;
	public GameObject startingWeapon2;

	[Header("Second Boss Killed")]
	public GameObject startingHelmet3;
	public GameObject startingArmor3;
	public GameObject startingWeapon3;

	[Header("Third Boss Killed")]
	public GameObject startingHelmet4;
	public GameObject startingArmor4;
	public GameObject startingWeapon4;

	[Header("Fourth Boss Killed")]
	public GameObject startingHelmet5;
	public GameObject startingArmor5;
	public GameObject startingWeapon5;

	[Header("Dungeon Floor Portals")]
	public GameObject floorPortal10;
	public GameObject floorPortal19;
	public GameObject floorPortal28;
	public GameObject floorPortal37;


	void Awake(){

		//starting...
		if(PlayerPrefs.GetInt("BossesKilled") == 0){

			startingHelmet1.SetActive(true);
			startingArmor1.SetActive(true);
			startingWeapon1.SetActive(true);
			
		}else{

			startingHelmet1.SetActive(false);
			startingArmor1.SetActive(false);
			startingWeapon1.SetActive(false);

		}//else...

		//1 Boss killed...
		if(PlayerPrefs.GetInt("BossesKilled") == 1){
			
			// Portals are only ever switched on here, so any portal not reached keeps whatever
			// active state the scene gave it.
			floorPortal10.SetActive(true);
			
			startingHelmet2.SetActive(true);
			startingArmor2.SetActive(true);
			startingWeapon2.SetActive(true );
			
		}else{
			
			startingHelmet2.SetActive(false);
			startingArmor2.SetActive(false);
			startingWeapon2.SetActive(false);
			
		}//else...

		//2 Bosses killed...
		if(PlayerPrefs.GetInt("BossesKilled") == 2){
			
			// Each count also reopens the portals of lower counts; for example, 2 enables the
			// portals for floors 10 and 19.
			floorPortal19.SetActive(true);
			floorPortal10.SetActive(true);
			
			startingHelmet3.SetActive(true);
			startingArmor3.SetActive(true);
			startingWeapon3.SetActive(true);
			
		}else{
			
			startingHelmet3.SetActive(false);
			startingArmor3.SetActive(false);
			startingWeapon3.SetActive(false);
			
		}//else...

		//3 Bosses killed...
		if(PlayerPrefs.GetInt("BossesKilled") == 3){
			
			floorPortal28.SetActive(true);
			floorPortal19.SetActive(true);
			floorPortal10.SetActive(true);
			
			startingHelmet4.SetActive(true);
			startingArmor4.SetActive(true);
			startingWeapon4.SetActive(true);
			
		}else{
			
			startingHelmet4.SetActive(false);
			startingArmor4.SetActive(false);
			startingWeapon4.SetActive(false);
			
		}//else...

		//4 Bosses killed...
		if(PlayerPrefs.GetInt("BossesKilled") >= 4){
			
			// Because this test is >= and not ==, every count above 4 keeps the last gear set and
			// all four portals.
			floorPortal37.SetActive(true);
			floorPortal28.SetActive(true);
			floorPortal19.SetActive(true);
			floorPortal10.SetActive(true);
			
			startingHelmet5.SetActive(true);
			startingArmor5.SetActive(true);
			startingWeapon5.SetActive(true);
			
		}else{
			
			startingHelmet5.SetActive(false);
			startingArmor5.SetActive(false);
			startingWeapon5.SetActive(false);
			
		}//else...
	}//Awake...

}//Class...
