/*
 * Runs the game's menu and play loop. Start reads saved settings from PlayerPrefs, builds the
 * digit displayers and shows the title. The start button passes through an optional ad gate and a
 * how-to-play gate before startGame switches to OnGame. While in OnGame, Update advances speed and
 * distance, redraws the block rows, refreshes the score and ends the game on collision.
 * continueGame saves a beaten best score and rebuilds the menu. curGameStatus gates every
 * transition: starting only acts from MainMenu, ending only from OnGame and continuing only from
 * GameEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Stored in PlayerPrefs as its int value, so reordering the members changes what saved settings
/// mean.
/// </summary>
public enum GameDifficulty
{
    Beginner,
    Expert,
    Maniac
}

/// <summary>
/// The game cycles MainMenu, OnGame, GameEnd, then back to MainMenu. curGameStatus has no
/// initializer, so it starts at MainMenu, the first member.
/// </summary>
public enum GameStatus
{
    MainMenu,
    OnGame,
    GameEnd
}

public class MainController : MonoBehaviour
{
    public BlockRowController blockRowController;
    public MainBallController mainBallController;
    public BackgroundImageController backgroundImageController;

    /// <summary>
    /// Every sound is played only when isSoundOn is true, except clickSound in soundOnBtnClicked.
    /// </summary>
    public AudioSource mainBGM;
    public AudioSource collideSound;
    public AudioSource clickSound;
    public AudioSource tackSound;
    public AudioSource tockSound;

    public GameObject titlePanel;
    public GameObject titleTackImage;
    public GameObject titleTockImage;
    public GameObject titleBallImage;

    public GameObject scorePanel;
    public GameObject bestScorePanel;
    public GameObject newRecordPanel;
    public GameObject newRecordScorePanel;
    public GameObject beginnerBestText;
    public GameObject expertBestText;
    public GameObject maniacBestText;
    public GameObject bestTextObject;
    public GameObject startButton;
    public GameObject continueButton;
    public GameObject soundOnButton;
    public GameObject soundOffButton;
    public GameObject touchPanel;
    /// <summary>
    /// Shown on the menu when an ad is due. Its active state is also one of the conditions for
    /// playing the ad at start.
    /// </summary>
    public GameObject watchAdsText;
    public GameObject difficultyPanel;
    public GameObject slideButton;
    public GameObject howToPlayPanel;

    // member variables

    GameStatus curGameStatus;

    /// <summary>
    /// The score displayer uses digit set 1 during a game until the best is passed. The best and
    /// new-record displayers use set 0.
    /// </summary>
    StringDisplayer scoreDisplayer;
    StringDisplayer bestScoreDisplayer;
    StringDisplayer newRecordDisplayer;

    /// <summary>
    /// Distance the rows must move before the score starts counting. It is computed once in Start
    /// from the row gap and the ball's height.
    /// </summary>
    float basicDistance;
    float movedDistance;

    /// <summary>
    /// Set once per game, when the score first exceeds curBestScore, so the digit images swap only
    /// once. It is reset in startGame.
    /// </summary>
    bool hasBestScored = false;
    /// <summary>
    /// Reset to 0 only in continueGame; startGame does not clear it.
    /// </summary>
    int currentScore{
        get { 
			return _currentScore; 
		}
        set {
			_currentScore = value; 
		}
    }
	int _currentScore = 0;

	// userdefault keys
	private const string isHowToNoMoreKey = "iHwToNoMrK";
	private const string isSoundOnKey = "iSndOnK";
	private const string curDifficultyKey = "cDffctK";
	private const string beginnerBestScoreKey = "bgnBstScrK";
	private const string expertBestScoreKey = "eptBstScrK";
	private const string maniacBestScoreKey = "mncBstScrK";
	private const string gamePlayCountKey = "gmPlyCntK";
	// userdefault values
	bool isHowToNoMore{
		get{
			return PlayerPrefs.GetInt( isHowToNoMoreKey, 0 ) == 1;
		}
		set {
			PlayerPrefs.SetInt( isHowToNoMoreKey, value ? 1 : 0 );
		}
	}

	/// <summary>
	/// Defaults to on when nothing has been saved yet.
	/// </summary>
	bool isSoundOn {
		get{ 
			return PlayerPrefs.GetInt( isSoundOnKey, 1 ) == 1;
		}
		set {
			PlayerPrefs.SetInt( isSoundOnKey, value ? 1 : 0 );
		}
	}

	/// <summary>
	/// Cast straight from the stored int; defaults to Beginner.
	/// </summary>
	GameDifficulty curDifficulty {
		get{
			return (GameDifficulty)PlayerPrefs.GetInt( curDifficultyKey, (int)GameDifficulty.Beginner );
		}
		set{
			PlayerPrefs.SetInt( curDifficultyKey, (int)value );
		}
	}

	/// <summary>
	/// Each best score is read from or written to PlayerPrefs on every access, with one key per
	/// difficulty, and is 0 when unset.
	/// </summary>
	public int beginnerBestScore{
		get{ 
			return PlayerPrefs.GetInt( beginnerBestScoreKey, 0 );
		}
		set{ 
			PlayerPrefs.SetInt( beginnerBestScoreKey, value );
		}
	}

	public int expertBestScore{
		get{ 
			return PlayerPrefs.GetInt( expertBestScoreKey, 0 );
		}
		set{ 
			PlayerPrefs.SetInt( expertBestScoreKey, value );
		}
	}

	public int maniacBestScore{
		get{ 
			return PlayerPrefs.GetInt( maniacBestScoreKey, 0 );
		}
		set{ 
			PlayerPrefs.SetInt( maniacBestScoreKey, value );
		}
	}
	/// <summary>
	/// Games finished since the last successful ad. It is incremented in continueGame and reset to
	/// 0 only by the ad success callback.
	/// </summary>
	public int gamePlayCount{
		get{ 
			return PlayerPrefs.GetInt( gamePlayCountKey, 0 );
		}
		set{ 
			PlayerPrefs.SetInt( gamePlayCountKey, value );
		}
	}

    BlockMoveType curBlockMoveType;

    /// <summary>
    /// Snapshot of the stored best for the current difficulty, taken at game start and compared
    /// against each score update.
    /// </summary>
    float curBestScore;

    /// <summary>
    /// Seconds since the last score refresh; Update refreshes once this passes 0.2.
    /// </summary>
    float updateScoreTime;

	/// <summary>
	/// Ads become due once gamePlayCount exceeds this, that is, from the tenth finished game since
	/// the last ad.
	/// </summary>
	const int playCountBeforeAds = 9;

    /// <summary>
    /// Speed grows by 2 units per second until it reaches this cap. For example, Beginner takes
    /// (360 − 120) / 2 = 120 s.
    /// </summary>
    readonly float maximumRollingSpeed = 360f;

    readonly float beginnerStartRollingSpeed = 120f;
    readonly float expertStartRollingSpeed = 150f;
    readonly float maniacStartRollingSpeed = 180f;

	float curRollingSpeed = 120f;

	/// <summary>
	/// Id returned by TimerController.setTimeout for the title blink, kept so hideTitleText can
	/// clear it. It is -1 before the first blink is set up.
	/// </summary>
	int titleBlinkTimer = -1;

    // main methods

    void Start()
    {
        // Seeds the random generator with the clock ticks truncated to int, so colours differ
        // between launches.
        Random.InitState((int)System.DateTime.Now.Ticks);

        // For example, with a row gap of 200 and the ball at y 50, the rows must move 150 before
        // the first point.
        basicDistance = BlockRowController.blockRowGap - mainBallController.ballPosY;

		scoreDisplayer = new StringDisplayer( scorePanel );
		bestScoreDisplayer = new StringDisplayer( bestScorePanel );
		// Only the score digits change sets. The best and new-record digits load set 0 once, here.
		bestScoreDisplayer.loadCharImages( 0 );
        newRecordDisplayer = new StringDisplayer( newRecordScorePanel );
		newRecordDisplayer.loadCharImages(0);

        // These calls draw the menu from saved values: best score, colours, difficulty slider,
        // sound button and title.
        updateBestScoreText();

        updateBallAndBGColor();

        updateDifficultySlideButtonPosition();

        updateSoundOnOffButtonStatus();

        showTitleText();

		// watchAdsText is first re-evaluated in continueGame, so until one game ends it keeps its
		// state from the scene.
		AdvertisementController.initAdvertisement ("ADS_GAME_ID_1", "ADS_GAME_ID_2");
    }

    /// <summary>
    /// Each frame in OnGame, this raises speed, advances distance, redraws the rows, refreshes the
    /// score every 0.2 s and checks for collision. In other states it does nothing.
    /// </summary>
    void Update()
    {
        if (curGameStatus == GameStatus.OnGame)
        {
            if (curRollingSpeed < maximumRollingSpeed)
            {
                // The check runs before the addition, so the last step can carry the speed
                // slightly past the cap.
                curRollingSpeed += Time.deltaTime * 2;
            }

            // movedDistance is the total scroll since startGame; it drives both block drawing and
            // the score.
            movedDistance += Time.deltaTime * curRollingSpeed;

            // rendering blocks and ball
            blockRowController.drawBlocks( curBlockMoveType, movedDistance );

            updateScoreTime += Time.deltaTime;
            // Throttled to every 0.2 s. gameEnded runs one final update, so the last partial
            // interval still counts.
            if (updateScoreTime > 0.2f)
            {
                updateCurrentScore();
                updateScoreTime = 0;
            }

            // check ball collide
            if( blockRowController.isBallCollide( mainBallController.ballPosX, mainBallController.ballPosY, mainBallController.ballRadius ) )
            {
                // gameEnded moves status away from OnGame, so this is the last frame processed.
                gameEnded();
            }
        }
    }

    /// <summary>
    /// The score counts rows passed. For example, with gap 200, basicDistance 150 and moved 351,
    /// the score is ceil(201 / 200) = 2. Before basicDistance is reached, the score keeps its
    /// previous value.
    /// </summary>
    void updateCurrentScore()
    {
        if (movedDistance > basicDistance)
        {
            currentScore = Mathf.CeilToInt((movedDistance - basicDistance) / BlockRowController.blockRowGap);
        }

        if (!hasBestScored && currentScore > curBestScore)
        {
            hasBestScored = true;
            // Swaps the score digits to set 0 once the best is beaten. The display call right
            // after redraws them with the new sprites.
            scoreDisplayer.loadCharImages(0);
        }
        updateScoreText();
    }
        
    // button & touch handler methods

	public void startBtnClicked(){
		checkIfToShowAdsAndStartGame ();
	}

	/// <summary>
	/// Acts only from MainMenu. An ad plays when more than 9 games have passed, watchAdsText is
	/// visible and a video is ready. Success resets the count; failure leaves it, so the next start
	/// tries again. Both paths continue to the how-to check.
	/// </summary>
	void checkIfToShowAdsAndStartGame(){
		if (curGameStatus == GameStatus.MainMenu) {
			
			// 광고 보여야 할 때
			if ((gamePlayCount > playCountBeforeAds) && (watchAdsText.activeSelf && AdvertisementController.isVideoReady())) {
				
				// Both callbacks lead to the same start path, so the game starts whether the video
				// succeeds or fails.
				AdvertisementController.showVideo (()=>{ 
					//광고 성공한 경우
						gamePlayCount = 0;
						checkIfToShowHowToPlayAndStartGame();
				}, ( string failMessage ) =>{ 
					// 광고 실패한 경우
					checkIfToShowHowToPlayAndStartGame();
				} );
				
			} else {
				// 광고 보여야 하는 단계가 아닌 경우.....
				checkIfToShowHowToPlayAndStartGame();
			}
		}
	}

	/// <summary>
	/// When the how-to panel is shown, the game does not start here; it waits for one of the
	/// panel's button handlers.
	/// </summary>
	void checkIfToShowHowToPlayAndStartGame(){
		if (isHowToNoMore) {
			startGame();
		} else {
			howToPlayPanel.SetActive(true);
		}
	}

    public void howToPlayOkBtnClicked()
    {
		howToPlayPanel.SetActive(false);
        startGame();
    }

	/// <summary>
	/// Saves the opt-out before starting, so later starts skip the panel.
	/// </summary>
	public void howToPlayNoMoreBtnClicked()
	{
		isHowToNoMore = true;
		howToPlayPanel.SetActive(false);
		startGame();
	}

    /// <summary>
    /// Guarded on MainMenu, so a second call after the game has begun does nothing.
    /// </summary>
    void startGame()
    {
        if (curGameStatus == GameStatus.MainMenu)
        {
            curGameStatus = GameStatus.OnGame;

            // The sound buttons stay hidden for the whole game and are restored by continueGame.
            hideSoundOnOffButton();

			watchAdsText.SetActive(false);

            difficultyPanel.SetActive(false);

            // Each game gets fresh ball and background colours.
            updateBallAndBGColor();

            movedDistance = 0;

            // Difficulty sets the start speed, the best score to beat and the block movement:
            // Beginner is normal, Expert perspective, Maniac cross.
            switch (curDifficulty)
            {
                case GameDifficulty.Beginner:
                    curRollingSpeed = beginnerStartRollingSpeed;
					curBestScore = beginnerBestScore;
                    curBlockMoveType = BlockMoveType.normal;
                    break;
                case GameDifficulty.Expert:
                    curRollingSpeed = expertStartRollingSpeed;
                    curBestScore = expertBestScore;
                    curBlockMoveType = BlockMoveType.perspective;
                    break;
                case GameDifficulty.Maniac:
                    curRollingSpeed = maniacStartRollingSpeed;
                    curBestScore = maniacBestScore;
                    curBlockMoveType = BlockMoveType.cross;
                    break;
            }
            // Each game starts with digit set 1 and a cleared best-passed flag.
            scoreDisplayer.loadCharImages(1);
            hasBestScored = false;

            startButton.SetActive(false);
            hideTitleText();

            touchPanel.SetActive(true);
            scorePanel.SetActive(true);

            // The ball is positioned before it is shown.
            mainBallController.initBallPosition();
            mainBallController.showBall();

			if (isSoundOn) {
				mainBGM.Play ();
			}
        }
    }

    void showTitleText()
    {
		// Each title image gets its own random pastel colour, so two can match.
		titleTackImage.GetComponent<Image>().color = ColorManager.pastelColorList[Random.Range(0, ColorManager.pastelColorList.Count)];
		titleTockImage.GetComponent<Image>().color = ColorManager.pastelColorList[Random.Range(0, ColorManager.pastelColorList.Count)];
		titleBallImage.GetComponent<Image>().color = ColorManager.pastelColorList[Random.Range(0, ColorManager.pastelColorList.Count)];
        titlePanel.SetActive(true);

        // Each callback recolours one of the three images, chosen by Random.Range(0, 3), which
        // yields 0, 1 or 2.
        titleBlinkTimer = TimerController.setTimeout(0.5f, true, () =>
		{
			int colorIndex = Random.Range(0, 3);
			Color blinkColor = ColorManager.pastelColorList[Random.Range(0, ColorManager.pastelColorList.Count)];
			if (colorIndex == 0)
			{
				titleTackImage.GetComponent<Image>().color = blinkColor;
			}
			else if (colorIndex == 1)
			{
					titleTockImage.GetComponent<Image>().color = blinkColor;
			} else {
				titleBallImage.GetComponent<Image>().color = blinkColor;
			}
		});
    }

    void hideTitleText()
    {
        TimerController.clearTimeout(titleBlinkTimer);
        titlePanel.SetActive(false);
    }

    void gameEnded()
    {
        // Acts once per game, since status moves to GameEnd immediately.
        if (curGameStatus == GameStatus.OnGame)
        {
            curGameStatus = GameStatus.GameEnd;
            // Disabling the touch panel stops further ball moves. The continue button becomes the
            // only way back to the menu.
            touchPanel.SetActive(false);
            continueButton.SetActive(true);

            mainBallController.gameEnded();

            // Covers the distance moved since the last 0.2 s refresh.
            updateCurrentScore();

			if (isSoundOn) {
				mainBGM.Stop ();
				collideSound.Play ();
			}

            // The stored best is written only in continueGame, so this still compares against the
            // old record. Ties do not count as a new record.
            switch (curDifficulty)
            {
                case GameDifficulty.Beginner:
                    if (currentScore > beginnerBestScore)
                    {
                        newRecordPanel.SetActive(true);
                        newRecordDisplayer.displayIntNumber(currentScore, 80f, TextDirection.center);
                    }
                    break;
                case GameDifficulty.Expert:
                    if (currentScore > expertBestScore)
                    {
                        newRecordPanel.SetActive(true);
                        newRecordDisplayer.displayIntNumber(currentScore, 80f, TextDirection.center);
                    }
                    break;
                case GameDifficulty.Maniac:
                    if (currentScore > maniacBestScore)
                    {
                        newRecordPanel.SetActive(true);
                        newRecordDisplayer.displayIntNumber(currentScore, 80f, TextDirection.center);
                    }
                    break;
            }
        }
    }

    public void continueBtnClicked()
    {
		if (isSoundOn) {
			clickSound.Play ();
		}
        continueGame();
    }

    void continueGame()
    {
        // Acts only from GameEnd. It saves a beaten best first, then rebuilds the menu, clears
        // blocks and score, and counts the finished game.
        if (curGameStatus == GameStatus.GameEnd)
        {
            curGameStatus = GameStatus.MainMenu;

            newRecordPanel.SetActive(false);

            // Only a strictly greater score replaces the best and refreshes the menu's best text
            // for the current difficulty.
            switch (curDifficulty)
            {
			case GameDifficulty.Beginner:
				if (currentScore > beginnerBestScore) {
					beginnerBestScore = currentScore;
					updateBestScoreText ();
				}
				break;
			case GameDifficulty.Expert:
				if (currentScore > expertBestScore) {
					expertBestScore = currentScore;
					updateBestScoreText ();
				}
				break;
			case GameDifficulty.Maniac:
				if (currentScore > maniacBestScore) {
					maniacBestScore = currentScore;
					updateBestScoreText ();
				}
				break;
            }

            showTitleText();

            startButton.SetActive(true);
            difficultyPanel.SetActive(true);

            continueButton.SetActive(false);
            scorePanel.SetActive(false);
            // Puts the score panel back at (25, -40) without animation, cancelling any move in
            // progress.
            scorePanel.GetComponent<TransformController>().setPosition(25, -40);

            blockRowController.clearBlocks();

            // Cleared after the best was saved above. If this ran before the save, the comparison
            // would fail and the record would be lost.
            currentScore = 0;
            updateScoreText();

            mainBallController.hideBall();

			// Counts this finished game toward the next ad.
			gamePlayCount += 1;

            // Checked after the increment, so at the tenth finished game the ad text shows
            // immediately if a video is ready.
            updateShowAdsTextStatus();

            updateSoundOnOffButtonStatus();
        }
    }

    void updateShowAdsTextStatus()
    {
		if ((gamePlayCount > playCountBeforeAds) && (AdvertisementController.isVideoReady())) {
			watchAdsText.SetActive (true);
		} else {
			watchAdsText.SetActive (false);
		}
    }

    void updateScoreText()
    {
        // Right alignment: the digits extend to the right of the score panel's origin.
        scoreDisplayer.displayIntNumber(currentScore, 50f, TextDirection.right);
    }

    void updateBestScoreText()
    {
        // movedLen is the width of the drawn digits. Left alignment places them left of the panel
        // origin, and the best label sits 40 further left. For example, best 12 at height 25 gives
        // (65 + 68) × 0.25 × 0.8 = 26.6, so the label is at x -66.6.
        float movedLen = 0;
        switch (curDifficulty)
        {
            case GameDifficulty.Beginner:
                movedLen = bestScoreDisplayer.displayIntNumber(beginnerBestScore, 25f, TextDirection.left);
                break;
            case GameDifficulty.Expert:
                movedLen = bestScoreDisplayer.displayIntNumber(expertBestScore, 25f, TextDirection.left);
                break;
            case GameDifficulty.Maniac:
                movedLen = bestScoreDisplayer.displayIntNumber(maniacBestScore, 25f, TextDirection.left);
                break;
        }
		bestTextObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-40-movedLen, 0);
    }

    public void handlePointerDown()
    {
		if (isSoundOn) {
			tackSound.Play ();
		}
        // Press and release each call moveBall with one column gap.
        mainBallController.moveBall(BlockRowController.blockColumnGap);
    }

    public void handlePointerUp()
    {
		if (isSoundOn) {
			tockSound.Play ();
		}
        mainBallController.moveBall(BlockRowController.blockColumnGap);
    }

    // block & ball color handler methods

    public void updateBallAndBGColor()
    {
        // Picks three palette indices: one for the ball and two for the alternating background
        // colours.
        int colorIndex0 = Random.Range(0, ColorManager.pastelColorList.Count);

        // Drawn from one fewer value, then bumped by one if it equals colorIndex0, so it always
        // differs from the ball colour. For example, with 5 colours, ball 2 and a draw of 2, it
        // becomes 3.
        int colorIndex1 = Random.Range(0, ColorManager.pastelColorList.Count - 1);
        if (colorIndex1 == colorIndex0) { colorIndex1 = (colorIndex1 + 1) % ColorManager.pastelColorList.Count; }

        // Drawn from two fewer values, then bumped past colorIndex0 and then colorIndex1, in that
        // order. For example, ball 2, first 3 and a draw of 2 become 3, then 4.
        int colorIndex2 = Random.Range(0, ColorManager.pastelColorList.Count - 2);
        if (colorIndex2 == colorIndex0) { colorIndex2 = (colorIndex2 + 1) % ColorManager.pastelColorList.Count; }
        if (colorIndex2 == colorIndex1) { colorIndex2 = (colorIndex2 + 1) % ColorManager.pastelColorList.Count; }

        // 그렇게 만들어 진 갯수를 가지고 제대로 color를 후처리
        updateBallColor(ColorManager.pastelColorList[colorIndex0]);
        updateBGColor(ColorManager.pastelColorList[colorIndex1], ColorManager.pastelColorList[colorIndex2]);
    }

    public void updateBallColor(Color ballColor)
    {
        mainBallController.updateBallColor(ballColor);
    }

    public void updateBGColor(Color color00, Color color01)
    {
        // Seven stripes alternate the two colours, starting and ending with color00.
        List<Color> colorList = new List<Color> {
                                color00,
                                color01,
                                color00,
                                color01,
                                color00,
                                color01,
                                color00
                                };
		
		backgroundImageController.updateBGColor(colorList);
    }

    // button handler

    public void beginnerBtnClicked()
    {
		if (isSoundOn) {
			clickSound.Play ();
		}
        // Saved immediately, so the choice persists across launches. It also drives the slider,
        // label and best text below.
        curDifficulty = GameDifficulty.Beginner;
        updateDifficultySlideButtonPosition();
        updateBestScoreText();
    }

    public void expertBtnClicked()
    {
		if (isSoundOn) {
			clickSound.Play ();
		}
		curDifficulty = GameDifficulty.Expert;
        updateDifficultySlideButtonPosition();
        updateBestScoreText();
    }

    public void maniacBtnClicked()
    {
		if (isSoundOn) {
			clickSound.Play ();
		}
		curDifficulty = GameDifficulty.Maniac;
        updateDifficultySlideButtonPosition();
        updateBestScoreText();
    }

    void updateDifficultySlideButtonPosition()
    {
        // Shows the label for the chosen difficulty and slides the button to x -115, 0 or 115 over
        // 0.2 s.
        switch (curDifficulty)
        {
            case GameDifficulty.Beginner:
                beginnerBestText.SetActive(true);
                expertBestText.SetActive(false);
                maniacBestText.SetActive(false);
                slideButton.GetComponent<TransformController>().setPosition(-115, 0, 0.2f);
                break;
            case GameDifficulty.Expert:
                beginnerBestText.SetActive(false);
                expertBestText.SetActive(true);
                maniacBestText.SetActive(false);
                slideButton.GetComponent<TransformController>().setPosition(0, 0, 0.2f);
                break;
            case GameDifficulty.Maniac:
                beginnerBestText.SetActive(false);
                expertBestText.SetActive(false);
                maniacBestText.SetActive(true);
                slideButton.GetComponent<TransformController>().setPosition(115, 0, 0.2f);
                break;
        }
    }

    public void soundOnBtnClicked()
    {
		// The click plays before the flag is set, so it sounds even when sound was off.
		clickSound.Play ();
		isSoundOn = true;
        updateSoundOnOffButtonStatus();
    }

    public void soundOffBtnClicked()
    {
		isSoundOn = false;
        updateSoundOnOffButtonStatus();
    }

    void updateSoundOnOffButtonStatus()
    {
		// Shows the button that switches to the opposite state: when sound is on, only the off
		// button is visible.
		if (isSoundOn) {
			soundOnButton.SetActive (false);
			soundOffButton.SetActive (true);
		} else {
			soundOnButton.SetActive (true);
			soundOffButton.SetActive (false);
		}
    }

    void hideSoundOnOffButton()
    {
        // Used during a game. updateSoundOnOffButtonStatus restores the correct button at
        // continue.
        soundOnButton.SetActive(false);
        soundOffButton.SetActive(false);
    }
}
