/*
 * Drives the title screen. Awake restores the saved high score, music switch and played flag from
 * PlayerPrefs and draws the high score as digit sprites. Start sets the sound button, then runs
 * either a logo fade chain or a plain overlay fade. The buttons pick a game mode and load scene
 * 001 after a fade, open the leaderboard, toggle sound, or open a two-page help panel that follows
 * horizontal drags and snaps to a page.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour 
{
	public GameObject scorePanel;
	public SpriteRenderer page1;
	public SpriteRenderer page2;
	public SpriteRenderer pagePoint;
	public Sprite[] pagePointPool;
	public Sprite[] soundBtnPool;
	public Collider2D[] buttons;
	public SpriteRenderer logo;
	public SpriteRenderer fading;
	private Sprite[] numbersPool;
	private SpriteRenderer[] scoreSpriteRenderers;
	private Vector2 fingerPos;
	private Vector2 currentFingerPos;
	private float help1PosX = 0.0f;
	private float help2PosX = 0.0f;
	private int helpIndex = 1;
	public Menu (){
	}

	public virtual void Awake ()
	{
		GooglePlayGames.PlayGamesPlatform.Activate ();
		// PlayerPrefs.
		if ( PlayerPrefs.HasKey ("HighScore"))
			GameData.highScore = PlayerPrefs.GetInt("HighScore");
		if ( PlayerPrefs.HasKey ("MUSIC_SWITCH"))
			GameData.musicSwitch = PlayerPrefs.GetInt("MUSIC_SWITCH");
		if ( PlayerPrefs.HasKey ("IsPlayed"))
			GameData.isPlayed = PlayerPrefs.GetInt("IsPlayed");
		
		// SetHighScore indexes this array by digit, so entry d must show digit d.
		numbersPool = Resources.LoadAll<Sprite> ("number");
		
		GameData.isMusic = false;
		SetHighScore ( GameData.highScore );
		// Makes the logo transparent almost at once, so Start can fade it in from zero.
		LeanTween.alpha ( logo.gameObject, 0, 0.01f ).setEase( LeanTweenType.easeInOutCubic );
	}

	public virtual void Start()
	{
		// Only 0 counts as off; any other stored value shows the on sprite and turns sound on.
		if ( GameData.musicSwitch == 0)
		{
			(buttons[4].GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).sprite = soundBtnPool[0];
			SoundManager.instance.OnSoundSwitch(0);
		}
		else
		{
			(buttons[4].GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).sprite = soundBtnPool[1];
			SoundManager.instance.OnSoundSwitch(1);
		}
		// The logo chain fades the logo in over 2 s, out over 2 s, then fades the overlay out over
		// 2 s; only this chain reaches OnFadingTweenComplete, so the first-run help opens only on
		// this path.
		if ( GameData.isShowLogo )
		{
			GameData.isShowLogo = false;
			logo.enabled = true;
			LeanTween.alpha ( logo.gameObject, 1, 2f ).setEase( LeanTweenType.easeInOutCubic ).setOnComplete( this.OnLogoFadingTweenComplete );
		}
		else
			LeanTween.alpha ( fading.gameObject, 0, 2f ).setEase( LeanTweenType.easeInOutCubic );
	}

	public virtual void OnLogoFadingTweenComplete()
	{
		LeanTween.alpha ( logo.gameObject, 0, 2f ).setEase( LeanTweenType.easeInOutCubic ).setOnComplete( this.OnFadingTweenBegin );
	}

	public virtual void OnFadingTweenBegin()
	{
		LeanTween.alpha ( fading.gameObject, 0, 2f ).setEase( LeanTweenType.easeInOutCubic ).setOnComplete( this.OnFadingTweenComplete );
	}

	public virtual void OnFadingTweenComplete()
	{
		// 第一次開啟遊戲，顯示教學畫面
		if ( GameData.isPlayed == 0 )
		{
			OnHelp ();
			// Saving IsPlayed to PlayerPrefs right away keeps the help from opening by itself on
			// later launches.
			GameData.isPlayed = 1;
			PlayerPrefs.SetInt("IsPlayed", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Runs once the overlay is fully opaque: it loads scene 001 and stops any tween still on the
	/// overlay.
	/// </summary>
	public virtual void OnFadinLevelComplete()
	{
		Application.LoadLevel ("001");
		LeanTween.cancel ( fading.gameObject );
	}

	// 設定分數.
	public virtual void SetHighScore( int value )
	{
		// Centres the digits on x = 0: for 305 the length is 3, so the renderers holding digits
		// sit at -0.14, 0 and 0.14.
		var maxLength = value.ToString().Length;
		var posX = 0.0f;
		posX -= 0.07f * (maxLength-1);
		// Creates seventeen hidden renderers on every call; only the first maxLength get a digit
		// sprite and are shown.
		scoreSpriteRenderers = new SpriteRenderer[17];
		for ( var i = 0; i < 17; i ++ )
		{
			var obj = new GameObject();
			obj.name = "Score" + i;
			obj.AddComponent ( typeof(SpriteRenderer) );
			obj.transform.position = new Vector2 ( posX, 0 );
			scoreSpriteRenderers[i] = obj.GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer;
			scoreSpriteRenderers[i].sortingLayerName = "UI";
			scoreSpriteRenderers[i].enabled = false;
			posX += 0.14f;
		}
		for ( var j = maxLength; j > 0; j -- )
		{
			// Uses the j-th decimal digit of value as the sprite index.
			scoreSpriteRenderers[j-1].sprite = numbersPool[ int.Parse( value.ToString().Substring(j-1,1) ) ];
			scoreSpriteRenderers[j-1].enabled = true;
		}
	}

	// classic.
	public virtual void OnClassicMode ()
	{
		// Classic mode starts at level index 0, while OnInfinityMode leaves levelIndex as it is.
		GameData.infinityMode = false;
		GameData.levelIndex = 0;
		LeanTween.alpha ( fading.gameObject, 1, 1 ).setEase( LeanTweenType.easeOutCubic ).setOnComplete( this.OnFadinLevelComplete );
		SoundManager.instance.OnPlaySfx (0);
	}

	public virtual void OnInfinityMode ()
	{
		GameData.infinityMode = true;
		LeanTween.alpha ( fading.gameObject, 1, 1 ).setEase( LeanTweenType.easeOutCubic ).setOnComplete( this.OnFadinLevelComplete );
		SoundManager.instance.OnPlaySfx (0);
	}

	// 排行榜.
	public virtual void OnGameCenter ( )
	{		
		// Reports the score and shows the leaderboard only after sign-in succeeds; the leaderboard
		// opens whether or not the report worked, while the click sound plays at once.
		Social.localUser.Authenticate ( (bool success) => {
			if (success) {
				Social.ReportScore (GameData.highScore, GameData.androidLeaderboard, (bool x) => {
					Debug.Log (!x ? "Failed to report score" : "Reported score successfully");
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI( GameData.androidLeaderboard );
				});

			}
		});
	
		SoundManager.instance.OnPlaySfx (1);
	}

	// 音樂開關.
	public virtual void OnMusicSwitch ()
	{
		// Any value other than 1 counts as off, so the toggle always ends on 0 or 1 before it is
		// saved.
		if ( GameData.musicSwitch == 1)
		{
			GameData.musicSwitch = 0;
			(buttons[4].GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).sprite = soundBtnPool[0];
			SoundManager.instance.OnSoundSwitch(0);
		}
		else
		{
			GameData.musicSwitch = 1;
			(buttons[4].GetComponent( typeof(SpriteRenderer) ) as SpriteRenderer).sprite = soundBtnPool[1];
			SoundManager.instance.OnSoundSwitch(1);
		}
		PlayerPrefs.SetInt("MUSIC_SWITCH", GameData.musicSwitch);
		PlayerPrefs.Save();
	}

	public virtual void OnHelp ()
	{
		// Slides the help panel to y = 0 and disables every menu collider so taps cannot reach the
		// buttons behind it; ClosePanel undoes both and moves the panel back to y = 12.
		LeanTween.moveY ( scorePanel, 0, 1 ).setEase ( LeanTweenType.easeInCubic ).setEase( LeanTweenType.easeOutBounce );
		SoundManager.instance.OnPlaySfx (1);
		foreach ( var button in buttons )
		{
			button.enabled = false;
		}
	}

	public virtual void ClosePanel()
	{
		foreach ( var button in buttons )
		{
			button.enabled = true;
		}
		SoundManager.instance.OnPlaySfx (1);
		LeanTween.moveY ( scorePanel, 12, 0.5f).setEase ( LeanTweenType.easeInCubic );
	}

	public virtual void OnPanelDown()
	{
		// Cancelling running snaps first lets a new drag start from wherever the pages are now.
		LeanTween.cancel ( page1.gameObject );
		LeanTween.cancel ( page2.gameObject );
		fingerPos = (Camera.main.ScreenToWorldPoint ( new Vector2 ( Input.mousePosition.x, Input.mousePosition.y) ));
		help1PosX = page1.transform.position.x;
		help2PosX = page2.transform.position.x;
	}

	public virtual void OnDragPanel()
	{
		currentFingerPos = (Camera.main.ScreenToWorldPoint ( new Vector2 ( Input.mousePosition.x, Input.mousePosition.y) ));
		var p = page1.transform.position;
		// Both pages move by the same finger delta, so they keep their 10.4-unit spacing.
		p.x = help1PosX + ( currentFingerPos.x - fingerPos.x );
		page1.transform.position = p;
		var p2 = page2.transform.position;
		p2.x = help2PosX + ( currentFingerPos.x - fingerPos.x );
		page2.transform.position = p2;
		Debug.Log( Mathf.Abs( currentFingerPos.x - fingerPos.x ) );
	}

	public virtual void OnPanelUp()
	{
		// A positive delta is a rightward drag toward page 1, and anything else moves toward page
		// 2; the page changes only when the drag is longer than 2.2 units, otherwise both pages
		// snap back. Example: on page 1, a drag of -3.0 sets helpIndex to 2 and moves the pages to
		// -10.4 and 0.
		if ( currentFingerPos.x - fingerPos.x > 0 )
		{
			if ( helpIndex == 1 )
			{
				LeanTween.moveX ( page1.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				LeanTween.moveX ( page2.gameObject, 10.4f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
			}
			else if ( helpIndex == 2 )
			{
				if ( Mathf.Abs( currentFingerPos.x - fingerPos.x ) > 2.2f )
				{
					helpIndex = 1;
					pagePoint.sprite = pagePointPool[0];
					LeanTween.moveX ( page1.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
					LeanTween.moveX ( page2.gameObject, 10.4f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				}
				else
				{
					LeanTween.moveX ( page1.gameObject, -10.40f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
					LeanTween.moveX ( page2.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				}
			}
		}
		else
		{
			if ( helpIndex == 1 )
			{
				if ( Mathf.Abs( currentFingerPos.x - fingerPos.x ) > 2.2f )
				{
					helpIndex = 2;
					pagePoint.sprite = pagePointPool[1];
					LeanTween.moveX ( page1.gameObject, -10.40f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
					LeanTween.moveX ( page2.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				}
				else
				{
					LeanTween.moveX ( page1.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
					LeanTween.moveX ( page2.gameObject, 10.4f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				}
			}
			else if ( helpIndex == 2 )
			{
				LeanTween.moveX ( page1.gameObject, -10.40f, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
				LeanTween.moveX ( page2.gameObject, 0, 0.3f ).setEase ( LeanTweenType.easeOutCubic ).setOnComplete( this.OnHelpTweenComplete );
			}
		}
	}

	public virtual void OnHelpTweenComplete()
	{
		// Both page tweens call this when they finish, and it clears any tween left on either
		// page.
		LeanTween.cancel ( page1.gameObject );
		LeanTween.cancel ( page2.gameObject );
	}
}
