using UnityEngine;
using UnityEngine.SceneManagement;

namespace Completed
{
	/// <summary>
	/// Persistent music and effects player. One instance survives scene loads and picks the music
	/// track on each load.
	/// </summary>
	public class SoundManager : MonoBehaviour 
	{
		public static SoundManager instance = null;						//Allows other scripts to call functions from SoundManager.	
		public AudioSource efxSource;									//Drag a reference to the audio source which will play the sound effects.
		public AudioSource musicSource;									//Drag a reference to the audio source which will play the music.
		public ScoreKeeper scoreKeeper;
		public BoardCreator gm;
		public AudioClip dungeon001Music;
		public AudioClip dungeon002Music;
		public AudioClip dungeon003Music;
		public AudioClip dungeon004Music;
		public AudioClip dungeon005Music;
		public AudioClip shopMusic;

		public AudioClip boss001Music;
		public AudioClip boss002Music;
		public AudioClip boss003Music;
		public AudioClip boss004Music;

		public float lowPitchRange = .95f;				//The lowest a sound effect will be randomly pitched.
		public float highPitchRange = 1.05f;			//The highest a sound effect will be randomly pitched.

		private void Awake ()
		{
			//Check if there is already an instance of SoundManager
			if (instance == null)
				//if not, set it to this.
				instance = this;
			//If instance already exists:
			else if (instance != this)
				//Destroy this, this enforces our singleton pattern so there can only be one instance of SoundManager.
				Destroy (gameObject);

			// An object named ScoreKeeper must already exist in the scene when Awake runs.
			scoreKeeper = GameObject.Find ("ScoreKeeper").GetComponent<ScoreKeeper>();

			//Set SoundManager to DontDestroyOnLoad so that it won't be destroyed when reloading our scene.
			DontDestroyOnLoad (gameObject);
		}

		/// <summary>
		/// GameManager is looked up again on every load because each scene has its own board.
		/// </summary>
		private void OnLevelWasLoaded() {
			gm = GameObject.Find ("GameManager").GetComponent<BoardCreator>();
			if (!scoreKeeper.isBeta) {
				if (gm.shop != true) {
				// Normal runs use nine-level bands. Play is only called on a band's first level
				// (1, 10, 19, 28, 37); other levels just assign the clip.
				if (ScoreKeeper.level <= 9)
				{
					musicSource.clip = dungeon001Music;
					if(ScoreKeeper.level == 1)
						musicSource.Play();
				}
				if (ScoreKeeper.level >= 10 && ScoreKeeper.level <= 18)
					musicSource.clip = dungeon002Music;
				if (ScoreKeeper.level >= 19 && ScoreKeeper.level <= 27)
					musicSource.clip = dungeon003Music;
				if (ScoreKeeper.level >= 28 && ScoreKeeper.level <= 36)
					musicSource.clip = dungeon004Music;
				if (ScoreKeeper.level >= 37)
					musicSource.clip = dungeon005Music;

				if (ScoreKeeper.level == 10)
					musicSource.Play();
				if (ScoreKeeper.level == 19)
					musicSource.Play();
				if (ScoreKeeper.level == 28)
					musicSource.Play();
				if (ScoreKeeper.level == 37)
					musicSource.Play();
				// Boss rooms fall on a band's last level (9, 18, 27, 36) and start their track at
				// once.
				if (ScoreKeeper.level == 9 && gm.bossRoom) {
					musicSource.clip = boss001Music;
					musicSource.Play ();
				}
				if (ScoreKeeper.level == 18 && gm.bossRoom) {
					musicSource.clip = boss002Music;
					musicSource.Play ();
				}
				if (ScoreKeeper.level == 27 && gm.bossRoom) {
					musicSource.clip = boss003Music;
					musicSource.Play ();
				}
				// Before the final entrance the boss track is loaded but stopped. If both flags
				// are set, the bossRoom check below runs last and plays it.
				if (ScoreKeeper.level == 36 && gm.finalEntrance) {
					musicSource.clip = boss004Music;
					musicSource.Stop ();
				}
				if (ScoreKeeper.level == 36 && gm.bossRoom) {
					musicSource.clip = boss004Music;
					musicSource.Play ();
				}
			} else {
				musicSource.clip = shopMusic;
				musicSource.Play ();
			}
				// These levels restart whichever clip is set, including the shop clip.
				if (ScoreKeeper.level == 4 || ScoreKeeper.level == 7 || ScoreKeeper.level == 13 || ScoreKeeper.level == 16
					|| ScoreKeeper.level == 22 || ScoreKeeper.level == 25 || ScoreKeeper.level == 31 || ScoreKeeper.level == 34
					|| ScoreKeeper.level == 40 || ScoreKeeper.level == 43 || ScoreKeeper.level == 49 || ScoreKeeper.level == 52)
					musicSource.Play ();
		}

			// Beta runs only react up to level 6, with the boss track on level 6. On later
			// non-shop levels the clip stays as it was.
			if (scoreKeeper.isBeta) {
				if (gm.shop != true) {
					if (ScoreKeeper.level <= 6)
					{
						musicSource.clip = dungeon001Music;
						if(ScoreKeeper.level == 1)
							musicSource.Play();
						if (ScoreKeeper.level == 4)
							musicSource.Play ();
						if (ScoreKeeper.level == 6 && gm.bossRoom)
						{
							musicSource.clip = boss001Music;
							musicSource.Play ();
						}
					}
				}  else {
					musicSource.clip = shopMusic;
					musicSource.Play ();
				}
			}

		}
		//Used to play a single sound clip.
		public void PlaySingle(AudioClip clip)
		{
			// Plays at whatever pitch RandomizeSfx last set, since pitch is not reset here.
			efxSource.clip = clip;
			efxSource.Play ();
		}


		//RandomizeSfx chooses randomly between various audio clips and slightly changes their pitch.
		public void RandomizeSfx (params AudioClip[] clips)
		{
			//Generate a random number between 0 and the length of our array of clips passed in.
			int randomIndex = Random.Range (0, clips.Length);

			//Choose a random pitch to play back our clip at between our high and low pitch ranges.
			float randomPitch = Random.Range (lowPitchRange, highPitchRange);

			//Set the pitch of the audio source to the randomly chosen pitch.
			efxSource.pitch = randomPitch;

			//Set the clip to the clip at our randomly chosen index.
			efxSource.clip = clips[randomIndex];

			//Play the clip.
			efxSource.Play ();
		}
	}
}
