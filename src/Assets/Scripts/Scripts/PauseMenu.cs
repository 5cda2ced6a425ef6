using System;
using UnityEngine;

using UnityEngine.UI;


/// <summary>
/// One menu per scene, reached by the static bridges through self. Every panel is shown or hidden
/// by setting an animator bool.
/// </summary>
public class PauseMenu : MonoBehaviour
{

	//Singleton.
	private static PauseMenu self;
	private bool bossLevel;
	/// <summary>
	/// Holds the index passed to syncSong minus 3. ConfirmPlay adds 2, so the track played is i -
	/// 1: i = 5 gives songInt 2 and playNext(4).
	/// </summary>
	private int songInt;

	[SerializeField]
	private GameObject blackFade; //We're testing a black tint because the UI image wasn't visable on Android.
	[SerializeField]
	private Button playbuton; //a ref to the play button in the unlocked song panell
	[SerializeField]
	private MusicPlayerList MPL; //ref to the MPL
	[SerializeField]
	private Image plays; //the play symbol over the unlocked song panell
	[SerializeField]
	private Text level; //pause menu text
	[SerializeField]
	private Text title; //Dank Coin title  text
	[SerializeField]
	private Text feat; //Dank Coin featuring text
	[SerializeField]
	private Text details; //Dank Coin details text
	[SerializeField]
	private Text header; //Dank Coin header text

	//Because there are so many animators for all this UI shit, the active large menu has to be set when presssing
	//these animators directly instead of having un entire anim for every single option, because the only options that
	//are set is the one you are looking at. There are 4: Pause, GameOver, DanksCoins, and Pinecones

	private GameObject ActiveLargeMenu;

	//Functionally speeking. As long as its the only active sector, this animator can show it.
	private Animator anim;

	//potential bug zone, do not know how it will act yet.
	private PlatformerCharacter2D pc2d;
	private TutorialPlayerController tutController;
	private MelveriaBoss bc;


	//muting stuff
	[SerializeField]
	private Sprite SPR_unmuted;
	[SerializeField]
	private Sprite SPR_muted;
	[SerializeField]
	private Image muteImage;
	/// <summary>
	/// Static, so the mute choice outlives scene loads. Awake applies it again to the audio and the
	/// icon.
	/// </summary>
	static bool muted = false;

	// Use this for initialization
	void Awake ()
	{
		//Set to only one actual thing. I don't think we need another PauseMenu, any more then we need two Player's.
		if ( self == null )
			self = this;

		//we have to difference between a boss level so we know what to freeze or not.
		bossLevel = GameManager.isBossLevel();
		
		// Each scene needs a Player-tagged object carrying MelveriaBoss on boss levels and
		// PlatformerCharacter2D otherwise.
		if ( bossLevel )
		{
			bc = GameObject.FindGameObjectWithTag ( "Player" ).GetComponent <MelveriaBoss> ();
		} else
		{
			pc2d = GameObject.FindGameObjectWithTag ( "Player" ).GetComponent <PlatformerCharacter2D> ();
			// Null outside the tutorial. Pause, Resume and OutConfirm pick pc2d when it is null.
			tutController = pc2d.gameObject.GetComponent<TutorialPlayerController>();
		}

		anim = GetComponent <Animator> ();

		//thank you for sitting through another stupid muting implementation
		if ( muted )
		{
			AudioRecycler.muteSound();
			muteImage.sprite = SPR_muted;
		} else {
			AudioRecycler.unmuteSound();
			muteImage.sprite = SPR_unmuted;
		}
	}

	/// <summary>
	/// Pause, Music and GameOver all drive WoddenPLIn, so clearing any one of them drops it for all
	/// three.
	/// </summary>
	private bool pauseIsIn
	{
		get{ return anim.GetBool ( "PauseIn" ); }
		set{ anim.SetBool ( "PauseIn", value ); anim.SetBool ( "WoddenPLIn", value ); }
	}

	private bool musicIsIn
	{
		get{ return anim.GetBool ( "MusicIn" ); }
		set{ anim.SetBool ( "MusicIn", value ); anim.SetBool ( "WoddenPLIn", value ); }
	}

	private bool gameIsOver
	{
		get{ return anim.GetBool ( "GameOver" ); }
		set{ anim.SetBool ( "GameOver", value ); anim.SetBool ( "WoddenPLIn", value ); }
	}

	private bool songIsIn
	{
		get{ return anim.GetBool ( "SongIn" ); }
		set{ anim.SetBool ( "SongIn", value ); }
	}

	private bool pineconeIsIn
	{
		get{ return anim.GetBool ( "PinesIn" ); }
		set{ anim.SetBool ( "PinesIn", value ); }
	}

	private bool confirmIsIn
	{
		get{ return anim.GetBool ( "ConfirmIn" ); }
		set{ anim.SetBool ( "ConfirmIn", value ); }
	}


	void Update ()
	{
		//I think I made an escape button in the actual editor but thats bad (weh-U).
		if ( !gameIsOver && Input.GetKeyDown ( KeyCode.Escape ) )
		{
			//slap in Pause if there is not other UI element up altready.
			if ( !pauseIsIn && !songIsIn && !pineconeIsIn && !confirmIsIn )
			{
				Pause ( "Pause" );
			} else {
				//just do a generic exit on anything else.
				Resume ();
			}
		}
	}

	//takes in a string for size.
	public void Pause ( string size )
	{
		//so we have to distinct 'thigns' for non boss levels and yadda yadda.

		if ( !bossLevel )
		{
			if ( tutController == null )
				pc2d.enabled = false;
			else
				tutController.enabled = false;
		}
		else
			bc.enabled = false;

		// An unmatched string only logs. Input is still disabled and time is still frozen below.
		switch ( size )
		{
		case "Pause":
				
			MusicPlayer.QuietDown (); //because I am not good a coding linear relationships which are a thing on log scales.
            level.text = GameManager.getLevel() + ": " + GameManager.getCounty();
            pauseIsIn = true; break;

		case "Music":
			musicIsIn = true; break;

		case "GameOver":
			MusicPlayer.QuietDown ();
			gameIsOver = true; break;

		case "Song":
			songIsIn = true;

			//initialize the scripts on the buttons we just unlocked
			plays.enabled = true;
			playbuton.interactable = true; break;

		case "Pinecones":
			pineconeIsIn = true; break;
	
		default:
			Debug.Log ( "You have an invalad string, the options are Pause, PauseNoDrop, GameOver, Song, and Pinecones" );
			break;
		}

			
			Time.timeScale = 0;
			System.GC.Collect (); //PlZ STOP BEING GARBAGE!
	}

	/// <summary>
	/// Fills the coin texts before opening the Song panel, then records the song for ConfirmPlay.
	/// </summary>
	public void syncSong( int i )
	{
            title.text = DankCoinSaver.getName(i);
		header.text = "'" + DankCoinSaver.getName(i) + "'";

            details.text = DankCoinSaver.getProduced(i);
            
		feat.text = DankCoinSaver.getFeaturing(i);
		Pause ( "Song" );

		songInt = i - 3;

	}

	//this whole section is to deal with music playing for music on the back end.
	public void changeBackgroundMusic()
	{
		// The confirm panel opens only when canPlay passes. Otherwise the pinecone panel and sound
		// 62 come up.
		if ( DankCoinSaver.canPlay() )
		{
			confirmIsIn = true;
		} else {
			pineconeIsIn = true;
			AudioRecycler.playSound ( 62, 1f );
		}
	}

	public void ConfirmButton()
	{
		//play the song. but... if you have already unlocked it then sunc up the spinner.
		if ( musicIsIn )
		{
			MPL.pauseMenuConfirm();
		} else
		{
			ConfirmPlay ();
		}
		confirmIsIn = false;
	}

	public void ConfirmPlay()
	{
		//disable all the play symbols just on the off-chance people can toggle the same song again.
		plays.enabled = false;
		playbuton.interactable = false;
		//play the song, subtract pinecones. I feel like this really should be in
		//MusicPlayer, but its 1am.
		MusicPlayer.playNext ( songInt + 2 );
		// ConfirmPlay runs no balance check itself. The only gate shown is canPlay before the
		// confirm panel opens.
		Score.subtractPinecones ( 100 );
	}

	//Hard button that will resume the game back to the start if any other screen is up or refurns if not.
	public void Resume ()
	{
		// Volume is raised only if QuietDown lowered it, so it is never raised twice.
		if ( MusicPlayer.checkForQuiet () )
			MusicPlayer.QuietUp ();
		
		//again, we need to override how inputs work for freezing the game.
		if ( !bossLevel )
		{
			if ( tutController == null )
			{
				OutAll ();
				pc2d.enabled = true;

				//otherwise tut mode.
			} else if ( songIsIn )
			{
				OutAll ();
				tutController.enabled = true;
				tutController.triggerNextStep (); //yeehaw
			} else
			{
				OutAll ();
				tutController.enabled = true;
			}
		} else
		{
			OutAll ();
			bc.enabled = true;
		}

		Time.timeScale = 1;
	}

	//resumes the game without toggling on input.
	public void OutAll ()
	{
		// OutAll re-enables no controller and leaves gameIsOver set.
		Time.timeScale = 1;
		if ( pauseIsIn )
		{
				pauseIsIn = false;
			
		}
		if ( songIsIn )
		{
				songIsIn = false;

		}
		if ( pineconeIsIn )
		{
			pineconeIsIn = false;
		}
		if ( confirmIsIn )
		{
			confirmIsIn = false;
		}
		if ( musicIsIn )
		{
			musicIsIn = false;
		}
	}

	//exits pinecon menu and also sets the buttons on again for PIO.
	public void OutPines ()
	{
		// Leaves the time scale and input as they are.
		MPL.setbuttons ( true );
		if ( pineconeIsIn )
		{
			pineconeIsIn = false;
		}
	}

	//not the same as out all because its not a UI slot its a button slot and you dont need to set the time scale.
	public void OutConfirm ()
	{
		// Turns input back on without touching the time scale.
		if ( !bossLevel )
		{
			if ( tutController == null )
				pc2d.enabled = true;
			else
				tutController.enabled = true;
		} else
			bc.enabled = true;

		if ( confirmIsIn )
		{
			confirmIsIn = false;
		}
	}


	//these static bridges are what actually interface with other scripts purely because its a singleton designed for this.
	public static void gameOver ()
	{
		// Needs Awake to have set self. With no PauseMenu in the scene this throws.
		self.Pause ( "GameOver" );
	}

	public static bool isGameOver ()
	{
		return self.gameIsOver; //this was a potential fix to pinecone not dropping correctly.
	}
		

	public static void sycronizeSong ( int i )
	{
		self.syncSong ( i ); //you just called syncSong dude.
	}

	/// <summary>
	/// Sets local pinecones to 1, revives the player and clears GameOver before Resume, so Resume
	/// turns input and music back on.
	/// </summary>
	public void WatchAdToContinue ()
	{
		Score.SetLocalPinecones ( 1 );
		Animator animPLR = GameObject.FindGameObjectWithTag ( "Player" ).GetComponent <Animator> ();
		anim.SetBool ( "GameOver", false ); //a second way to shut off the game over in case its still on.

		OutAll ();
		animPLR.SetTrigger ( "Revive" );
		animPLR.SetBool ( "isDead", false );
		animPLR.GetComponent<PlatformerCharacter2D>().lesgoinvincible();
		HealthBarGod.AddHealthToPlayer ( 10 );
		gameIsOver = false;
		Resume ();
	}

	//wouldn't be happy for buttons unless its a bridge.
	public void PlaySound ( int clip )
	{
		AudioRecycler.playSound ( clip, .1f );
	}

	public void SyncSongsInMusicPlayer ()
	{
		MPL.checkForUnlocked ();
	}

	/// <summary>
	/// Flips the static flag, so the new state also holds after scene loads.
	/// </summary>
	public void MuteAudio ()
	{
		//I made sounds have additional manager stuff because all sounds were loud so this is an easy and secure
		//implementation.
		muted = !muted;
		
		if ( !muted )
		{
			AudioRecycler.unmuteSound();
			muteImage.sprite = SPR_unmuted;
		} else {
			AudioRecycler.muteSound();
			muteImage.sprite = SPR_muted;
		}
	}

}
