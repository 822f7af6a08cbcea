using UnityEngine;

/// <summary>
/// One persistent sound object kept across scenes, with static access to its clips and the saved
/// on/off choice.
/// </summary>
public class SoundManager : MonoBehaviour 
{
	static GameObject			click;
	static GameObject			shutter;
	static GameObject			addMoney;
	static GameObject			buy;
	static GameObject			popout;

	public static bool			soundOn;

	void Awake()
	{
		// A missing key means the first run, which turns sound on and saves that.
		if ( PlayerPrefs.HasKey( "SoundOn" ) )
			soundOn = PlayerPrefs.GetInt( "SoundOn" ) == 0 ? false : true;
		else
			SoundOn();

		DontDestroyOnLoad( gameObject );

		// After a scene reload the copy just loaded finds the kept one and removes itself, so only
		// one instance survives.
		if ( FindObjectsOfType( GetType() ).Length > 1 )
		{
			DestroyImmediate( gameObject );
		}

		// Looked up by name in Awake, after a reloaded copy has gone, so a reward paid at start
		// finds its sound; the Play methods read these fields directly, so with one of these
		// objects absent they reach a null reference.
		click =  GameObject.Find( "SoundClick" );
		shutter = GameObject.Find( "SoundShutter" );
		buy = GameObject.Find( "SoundBuy" );
		popout = GameObject.Find( "SoundPopout" );
		addMoney = GameObject.Find( "SoundAddMoney" );
	}
	
	void Update () 
	{	
	}

	public static void SoundSwitch()
	{
		if ( soundOn  )
			SoundOff();
		else 
			SoundOn();
	}

	/// <summary>
	/// Each switch is saved at once so the choice outlives a quit.
	/// </summary>
	public static void SoundOff()
	{
		soundOn = false;
		PlayerPrefs.SetInt( "SoundOn", 0 );
		PlayerPrefs.Save();
	}

	public static void SoundOn()
	{
		soundOn = true;
		PlayerPrefs.SetInt( "SoundOn", 1 );
		PlayerPrefs.Save();
	}

	public static void PlayClick()
	{
		if ( click.audio != null && soundOn )
			click.audio.Play();
	}

	public static void PlayShutter()
	{
		if ( shutter.audio != null && soundOn )
			shutter.audio.Play();
	}

	public static void PlayBuy()
	{
		if ( buy.audio != null && soundOn )
			buy.audio.Play();
	}

	public static void PlayPopout()
	{
		if ( popout.audio != null && soundOn )
			popout.audio.Play();
	}

	public static void PlayAddMoney()
	{
		if ( addMoney.audio != null && soundOn )
			addMoney.audio.Play();
	}

	public static void PlayThumbnail()
	{
		PlayClick();
	}
}
