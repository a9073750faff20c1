/*
 * Works as an exit trigger with three modes set by storeExit and betaExit. When the player enters,
 * a coroutine turns off the control rig, starts a fade through the ScoreKeeper's Fading component,
 * waits the time BeginFade returns and loads the next scene. The default exit also keeps doorBlock
 * up until the player has a weapon. The static ScoreKeeper.level is reset or advanced here and
 * picks the dungeon scene.
 */
using UnityEngine;
using System.Collections;

public class loadDungeon : MonoBehaviour {
    public GameObject CFRig;
    public GameObject player;
    public GameObject doorBlock;
    public ScoreKeeper scoreKeeper;
    public bool storeExit;
    public bool betaExit;

    // Use this for initialization
    void Start () {

        scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
        CFRig = GameObject.Find("CF2-Rig");
        player = GameObject.Find("Player");
	}
    void Update()
    {
        // Only the default exit manages doorBlock.
        if (!storeExit && !betaExit)
        {   
            if (player.GetComponent<PlayerMovement>().hasWeapon)
            {
                doorBlock.SetActive(false);
            }
            else
            {
                doorBlock.SetActive(true);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        // With storeExit and betaExit false this always starts EnterDungeon, which does nothing
        // unless the player has a weapon.
        if (other.tag == "Player" && storeExit == false && betaExit == false){
            
            StartCoroutine(EnterDungeon());
			Everyplay.StartRecording ();
        }
        if (other.tag == "Player" && storeExit == true && betaExit == false){
            StartCoroutine(ContinueDungeon());
        }
        // betaExit takes priority: with both flags true only BetaEnd starts, since the store
        // branch needs betaExit false.
        if (other.tag == "Player" && betaExit == true)
        {
            StartCoroutine(BetaEnd());
        }

    }

    IEnumerator EnterDungeon()
    {
        if (player.GetComponent<PlayerMovement>().hasWeapon)
        {
            CFRig.SetActive(false);
            float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
            yield return new WaitForSeconds(fadeTime);
            Application.LoadLevel("Dungeon 1");
            // The default exit starts the count again at level 1.
            ScoreKeeper.level = 1;
        }
    }

    IEnumerator BetaEnd(){
        CFRig.SetActive(false);
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds (fadeTime);
        Application.LoadLevel("BetaThankYou"); 
	}

    IEnumerator ContinueDungeon() {
        CFRig.SetActive(false);
        float fadeTime = GameObject.Find("ScoreKeeper").GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds (fadeTime);
        Application.LoadLevel("Dungeon 1");
        // The level goes up before the band checks, which are nine levels wide: level 9 becomes 10
        // and matches Dungeon 2, and 37 or more all use Dungeon 5.
        ScoreKeeper.level++;

        if (ScoreKeeper.level <= 9)
        {
            Application.LoadLevel("Dungeon 1");
        }
        if (ScoreKeeper.level >= 10 && ScoreKeeper.level <= 18) {
            Application.LoadLevel("Dungeon 2");
        }
        if (ScoreKeeper.level >= 19 && ScoreKeeper.level <= 27)
        {
            Application.LoadLevel("Dungeon 3");
        }
        if (ScoreKeeper.level >= 28 && ScoreKeeper.level <= 36)
        {
            Application.LoadLevel("Dungeon 4");
        }
        if (ScoreKeeper.level >= 37 )
        {
            Application.LoadLevel("Dungeon 5");
        }

		

    }
}
