/*
 * Runs the options panel's sound buttons and role-name field. Awake hooks the SoundOn and SoundOff
 * clicks, and Start lights a button from the stored sound flag. Enabling the panel shows the saved
 * role name, and OnSubmit stores a trimmed, non-empty name and saves.
 */
using UnityEngine;

public class OptionManage : MonoBehaviour {
	
	public OptionButtonChild SoundOn;
	public OptionButtonChild SoundOff;
	public OptionButtonChild CombomOn;
	public OptionButtonChild CombomOff;
	public UILabel input;

	// Use this for initialization
	void Awake () 
	{
		UIEventListener listener = UIEventListener.Get( SoundOn.gameObject );
		listener.onClick += OnSoundOn;
		
		listener = UIEventListener.Get( SoundOff.gameObject );
		listener.onClick += OnSoundOff;
	}
	
	void Start () {
		
		// The lit button is the opposite of the current setting: with sound playing, SoundOff is
		// lit, matching what OnSoundOn does.
		TurnSoundOn( !GameApp.GetInstance().GetGlobalState().GetPlaySound()  );
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TurnSoundOn( bool bPlay )
	{
		SoundOn.DoHighLight( bPlay  );
		SoundOff.DoHighLight( !bPlay );	
	}
	
	void OnSoundOn( GameObject go )
	{
		TurnSoundOn( false );
		
		GameApp.GetInstance().GetGlobalState().bPlaySound = true;//开启
		
		// Mute is derived from the stored flag, so both sound and music follow the setting just
		// written.
		bool mute = !GameApp.GetInstance().GetGlobalState().GetPlaySound();
		AudioManager.GetInstance().SetSoundMute( mute );
		AudioManager.GetInstance().SetMusicMute( mute );
	}
	
	void OnSoundOff( GameObject go )
	{
		TurnSoundOn( true );
		
		GameApp.GetInstance().GetGlobalState().bPlaySound = false;
		
		bool mute = !GameApp.GetInstance().GetGlobalState().GetPlaySound();
		AudioManager.GetInstance().SetSoundMute( mute );
		AudioManager.GetInstance().SetMusicMute( mute );
	}
	
	void OnSubmit( string inputString)
	{
		// Whitespace-only input becomes empty after Trim and is ignored, so nothing is saved.
		if( inputString != null && inputString.Length > 0 )
		{
			inputString = inputString.Trim();
			if( inputString.Length > 0 )
			{
				GameApp.GetInstance().GetUserState().SetRoleName( inputString );
				GameApp.GetInstance().Save();
			}
		}
	}
	
	void OnEnable()
	{
		if( null != input )
		{
			input.text = GameApp.GetInstance().GetUserState().GetRoleName();
		}
	}
}
