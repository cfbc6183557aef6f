/*
 * Runs a flick-to-kick goal game as a per-frame state machine. Update moves gameStatus through the
 * prepare, flick, flight, animation and round-end states. FixedUpdate adds spin and wind and
 * counts down the time-attack timer, and LateUpdate makes the camera and background follow the
 * ball. A touch that rises far enough is turned into finger speeds, which launchBall converts into
 * a rigidbody velocity using the current rule data's distance and offset. onBallFlying decides
 * goal or miss and hands scoring to the active mode manager. The Android activity supplies mode,
 * sound and new-game requests; prepareScene, prepareGame and showHintMessage must run in that
 * order so ruleData exists before hints read it.
 */
using System;
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

    /*Game Status*/
    private const int GAME_STATUS_PREPARE = 0;
    private const int GAME_STATUS_FLICK_BALL = 1;
    private const int GAME_STATUS_BALL_FLYING = 2;
    private const int GAME_STATUS_ANIMATION = 3;
    private const int GAME_STATUS_ROUND_END = 5;
    private const int GAME_STATUS_GAME_OVER = 6;
    private const int GAME_STATUS_PREPARE_ANIMATION = 7;
	private const int GAME_STATUS_TIME_OUT = 10;
    
	/// <summary>
	/// BACK reruns the whole setup and then hands over to NEW_GAME, which waits for the first touch
	/// of the new game.
	/// </summary>
	private const int GAME_STATUS_NEW_GAME = 8;
	private const int GAME_STATUS_BACK = 9; 

    /// <summary>
    /// Mode values returned by the activity's getGameModel; onQuit uses them to pick which high
    /// score to store.
    /// </summary>
    public const int PLAY_MODEL_WAIT = 0;
    public const int PLAY_MODEL_SUDDEN_DEATH = 1;
    public const int PLAY_MODEL_TIME_ATTACK = 2;
	public const int PLAY_MODEL_THREE_LIVES = 3;

    private GameObject ball;
	private Vector3 ballStartPosition;
	private Quaternion ballStartQuaternion;

    /// <summary>
    /// Position and extents from the previous flight step, so scored can test the frame just before
    /// the ball crossed the goal plane as well as the frame just after.
    /// </summary>
    private Vector3 lastFrameBallPosition;
    private Vector3 lastFrameBallRenderExtension;

    private GameObject mainCamera;
    private GameObject backgroundSky;

    private Vector3 backgroundSkyPosition;
    private Quaternion backgroundSkyQuaternion;
	private Texture2D wind_flag_left;
	private Texture2D wind_flag_right;
    public AudioClip goodSound;
    public AudioClip greatSound;
    public AudioClip perfectSound;
    public AudioClip missSound;
    public AudioClip flickBallSound;
    
    private GameObject GUI_Texture_flick_result;
    /// <summary>
    /// Half-grey, half-transparent tint, reapplied every time the result word is shown.
    /// </summary>
    private Color flickResultColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    private Vector3 word_go_position = new Vector3(0.07f, 0.5f, 2f);
    private Vector3 flick_result_position = new Vector3(0.07f, 0.4f, 2f);

    private Rect flickResultPixelInset;

	/// <summary>
	/// Minimum upward finger travel on a 480x800 reference screen, multiplied by screenHeightScale
	/// before use: on a screen 1600 pixels high the scale is 2, so a flick must rise more than 96
	/// pixels.
	/// </summary>
	private const int MIN_FLICK_DISTANCE = 48;
    private int flickFingerId;
    private Vector2 fingerFlickStartPosition;
	/// <summary>
	/// Start and end stamps come from Environment.TickCount, so finger speeds are in pixels per
	/// millisecond.
	/// </summary>
	private int flickStartTime;

	private Vector2 fingerFlickEndPosition;
	private int flickEndTime;

	private const float MAX_VELOCITY_FINGER_X = 0.12f;
	private const float MIN_VELOCITY_FINGER_X = -1.2f;
	private const float MAX_VELOCITY_FINGER_Y = 2.0f;


	/// <summary>
	/// Goal centre in world x and z; the kick spot is placed relative to it, and a goal is judged
	/// when the ball's z drops below this z.
	/// </summary>
	private const float RUGBY_CYLINDER_CENTER_X = -25.00764E-03f;
	private const float RUGBY_CYLINDER_CENTER_Z = -60.0f;
	private const float RUGBY_GOAL_DOOR_HEIGHT = 16.82418f;
	/// <summary>
	/// Gravity used only in launchBall's estimates of flight time and vertical speed.
	/// </summary>
	private const int DEFAULT_GRAVITY = 8;

	/// <summary>
	/// Set in prepareGame as the rule's wind speed times 0.2 along +x, then applied at 1.5 times
	/// that on each physics step while the ball flies or animates.
	/// </summary>
	private Vector3 windForce;

    private float screenWidth;
    private float screenHeight;
    private float screenWidthScale;
    private float screenHeightScale;

    private AndroidJavaObject currentActivity;
    private RuleData ruleData;
    private Rule rule;
    private BaseStuffManager currentSceneManager;
    private Timer timer;

    private int gameMode = PLAY_MODEL_WAIT;
    /// <summary>
    /// Awake and Start both end in GAME_OVER, so play begins only after the activity reports a new
    /// game.
    /// </summary>
    private int gameStatus = GAME_STATUS_PREPARE;

    /// <summary>
    /// Multiplier passed to currentSceneManager.onGoal; prepareGame raises it from the goal streak
    /// and a miss drops it back to 1.
    /// </summary>
    private int scoreAddition;
    private int consecutiveGoal = 0;

    /// <summary>
    /// Rewritten on every flying frame, so after the flight ends it holds the time of the last
    /// flying frame; the animation state waits 1500 ms past it.
    /// </summary>
    private int ballStopFlyingTime;
    /// <summary>
    /// Set by onBallCollision; the next LateUpdate then skips all camera motion and clears the
    /// smoothing velocity.
    /// </summary>
    private bool ballCollidedLastFrame = false;
    
    private bool lastRoundMissed = false;

    private bool soundOn = false;

    private GameStuffContainer container;

    private GameObject suddenDeathParticle;
    private float suddenDeathStartTime;
    private bool suddenDeathAnimationStart;
    private bool particleStart;

    /// <summary>
    /// Time.time when the time-up board appeared; touches are ignored for one second after it.
    /// </summary>
    private float timeAttackOverTime;

    private GameObject Game_anim_ball_goal;
    private GameObject Game_plane_score_addition;

    

    private GameObject GameObject_Text_Stuff;
    private GameObject GUI_Texture_high_score_object;
    private GameObject GUI_Texture_score_object;
    private GameObject GUI_Stuff_time_attack;
    private GameObject GUI_Texture_time_up_board;

    private float timeAttackAnimationStartTime;

    private bool quitGame;

    /// <summary>
    /// SmoothDamp state for the camera; it is zeroed at every new round and after a collision so
    /// old motion does not carry over.
    /// </summary>
    private Vector3 cameraVelocity = Vector3.zero;

	private GameObject gui_hint_texture_distance;
	private GameObject gui_hint_text_distance;
	private GameObject gui_hint_texture_wind;
	private GameObject gui_hint_text_wind;





    /// <summary>
    /// Gets the current Unity player activity first, because initObjects already calls it for the
    /// sound setting.
    /// </summary>
    void Awake() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

		backgroundSkyPosition = new Vector3(-0.16f,-0.4f,0);
		backgroundSkyQuaternion = Quaternion.Euler(0f,180f,0f);
		ballStartPosition = new Vector3 (0.1080629f, 0.1624583f, -40.46546f);
		ballStartQuaternion = Quaternion.Euler(0f, 30f, 0f);
		wind_flag_left = Resources.Load("wind/feng_4") as Texture2D;
		wind_flag_right = Resources.Load("wind/feng_3") as Texture2D;
        initObjects();
		initHintMessage ();
		container =new GameStuffContainer();

		// initObjects must have run before this, since the result texture is only found there.
		GUI_Texture_flick_result.active = false;
        // With multi-touch off only one finger is reported, which matches onPrepare tracking just
        // the first touch that began.
        Input.multiTouchEnabled = false;
        gameStatus = GAME_STATUS_GAME_OVER;

    }

    /// <summary>
    /// Looks scene objects up by name; Find returns null for a renamed object and the next member
    /// access then throws. The goal animation and the multiplier plane start hidden and appear only
    /// on a goal or a streak.
    /// </summary>
    void initObjects() {
        ball = GameObject.Find("pSphere1");
        mainCamera = GameObject.Find("Main Camera");
        backgroundSky = GameObject.Find("Background_Image");

        GUI_Texture_flick_result = GameObject.Find("GUI_Texture_flick_result");

        GUI_Stuff_time_attack = GameObject.Find("GUI_Stuff_time_attack");
        GUI_Texture_high_score_object = GameObject.Find("GUI_Texture_high_score_object");
        GUI_Texture_score_object = GameObject.Find("GUI_Texture_score_object");
        GUI_Texture_time_up_board = GameObject.Find("GUI_Textrure_time_up_object");
        Game_anim_ball_goal = GameObject.Find("Game_anim_ball_goal");
        Game_anim_ball_goal.active = false;
        Game_plane_score_addition = GameObject.Find("Game_plane_score_addition");
        Game_plane_score_addition.active = false;
        soundOn = currentActivity.Call<bool>("getSoundVolume");
    }

    void Start () {
        screenWidth = Screen.currentResolution.width;
        screenHeight = Screen.currentResolution.height;

        // Scales device pixels to the 480x800 layout: a 720x1280 screen gives 1.5 and 1.6.
        screenWidthScale = screenWidth / 480;
        screenHeightScale = screenHeight / 800;

        rule = Rule.createRule(gameMode);

        // Replaces the start pose set in Awake with the ball's actual placement in the scene;
        // prepareGame later reads only its y.
        ballStartPosition = ball.transform.position;
        ballStartQuaternion = ball.transform.rotation;

        onNewGame();
        prepareScene();
        prepareGame();
		showHintMessage ();
    	// Forces GAME_OVER again after setup, so the first round starts only when the activity
    	// reports a new game and BACK reruns this setup.
    	gameStatus = GAME_STATUS_GAME_OVER;    

    }
    
    /// <summary>
    /// Reads the mode from the activity again, rebuilds the rule, stops the HUD animations and
    /// resets their positions, then picks a mode manager. Only time attack shows the timer HUD and
    /// creates a timer; any other value gets a SuddenDeathSceneManager.
    /// </summary>
    void prepareScene() {
		gameMode = currentActivity.Call<int>("getGameModel");
		rule = Rule.createRule(gameMode);
        

        GUI_Texture_score_object.animation.Stop();
        GUI_Texture_score_object.transform.position = new Vector3(0, 0, 0);
        
        GUI_Texture_high_score_object.animation.Stop();
        GUI_Texture_high_score_object.transform.position = new Vector3(0, 0, 0);
        

        GUI_Stuff_time_attack.animation.Stop();
        GUI_Stuff_time_attack.transform.position = new Vector3(0, 0, 0);
        
        GUI_Texture_time_up_board.animation.Stop();
        GUI_Texture_time_up_board.transform.position = new Vector3(0, 0.9323235f, 0) ;

		switch(gameMode){
			case GameSceneManager.PLAY_MODEL_SUDDEN_DEATH:
            
				if(GUI_Stuff_time_attack != null) {
					GUI_Stuff_time_attack.SetActiveRecursively(false);
				}
				// Every manager built here receives the same shared container.
				currentSceneManager = new SuddenDeathSceneManager(container);
				break;
			case GameSceneManager.PLAY_MODEL_TIME_ATTACK:
				if(GUI_Stuff_time_attack != null) {
					GUI_Stuff_time_attack.SetActiveRecursively(true);
					GUI_Stuff_time_attack.animation.Stop();
					GUI_Stuff_time_attack.transform.position = new Vector3(0, 0f, 0);
				}
				currentSceneManager = new TimeAttackSceneManager(container);
				// Each time-attack game gets a fresh timer; FixedUpdate only advances it while
				// gameMode is time attack.
				timer = new Timer();
				timer.begin();
				break;		
			default:
				if(GUI_Stuff_time_attack != null) {
					GUI_Stuff_time_attack.SetActiveRecursively(false);
				}
				currentSceneManager = new SuddenDeathSceneManager(container);
				break;
				
		}
    }

    /// <summary>
    /// Shows the GO word at its start position and resets the streak, the multiplier and the
    /// collision flag for a new game. Only the last texture assignment, GO, stays on the result
    /// texture.
    /// </summary>
    void onNewGame() {
        GUI_Texture_flick_result.active = true;
        GUI_Texture_flick_result.transform.position = word_go_position;
        GUI_Texture_flick_result.guiTexture.color = flickResultColor;
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_PERFECT);
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GOOD);
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GREAT);
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GO);
        GUI_Texture_flick_result.animation.Play();
        
        consecutiveGoal = 0;
        scoreAddition = 1;
        lastRoundMissed = false;
        ballCollidedLastFrame = false;
		// The mode is read again here, so onNewGame and prepareScene both see the activity's
		// current choice.
		gameMode = currentActivity.Call<int>("getGameModel");
        print("Game Mode" + gameMode);
    }

    /// <summary>
    /// Places the ball and camera for the next kick from fresh rule data, sets the wind and derives
    /// the score multiplier from the goal streak.
    /// </summary>
    void prepareGame() {
        quitGame = false;


		if (rule == null) {
			rule = Rule.createRule(gameMode);
		}
        // ruleData is fetched anew each round; the hints, launchBall and hitGround all read this
        // value.
        ruleData = rule.getRuleData();
		if (gameMode == GameSceneManager.PLAY_MODEL_SUDDEN_DEATH) {
            stopSuddenDeathScoreAnimation();
        }
        

		// The ball sits 0.8 times the rule distance in front of the posts, shifted sideways by
		// offset. The camera goes 0.9 units further out along the line from the posts to the ball
		// and 0.3 units higher. For offset 0 and distance 30: distance becomes 24, cos 0 and sin
		// 1, so the camera stands directly behind the ball at z plus 0.9.
		float offset = ruleData.offset;
		float distance = ruleData.distance * 0.8f;
		Vector3 ballPosition = new Vector3(RUGBY_CYLINDER_CENTER_X + offset, ballStartPosition.y, RUGBY_CYLINDER_CENTER_Z + distance);
		ball.transform.position = ballPosition;
		float hypotenuse = Mathf.Sqrt(offset * offset + distance * distance);
		float cosRatio = offset / hypotenuse;
		float sinRatio = distance / hypotenuse;
		mainCamera.transform.position = new Vector3(RUGBY_CYLINDER_CENTER_X + offset + 0.9f * cosRatio, ballPosition.y + 0.3f, ballPosition.z + 0.9f * sinRatio);
		// The yaw from posts to ball turns both the ball and the camera, so the camera always
		// faces back toward the posts.
		float angle = Mathf.Atan(ruleData.offset / distance) * Mathf.Rad2Deg;
		ball.transform.rotation = Quaternion.Euler(0, angle + 30f, 0);
		mainCamera.transform.rotation = Quaternion.Euler (-12f, 180f + angle, 0f);
		mainCamera.camera.fieldOfView = 90f;
        
        backgroundSky.transform.position = backgroundSkyPosition;
        backgroundSky.transform.rotation = backgroundSkyQuaternion;
        // Keeps the ball out of the physics simulation between kicks until launchBall clears the
        // flag.
        ball.rigidbody.isKinematic = true;  

		windForce = Vector3.right * ruleData.wind_speed * 0.2f;
        ballCollidedLastFrame = false;

        /* change the score addition according to the consecutiveGoal*/

        /*Score Addition Animation*/
        if (consecutiveGoal >= 10) {
            // Thresholds are tested from highest down: a streak of 7 fails the 10 test, passes 6
            // and gives 3. Streaks of 0 to 2 leave the multiplier at 1 and do not touch the plane.
            Game_plane_score_addition.active = true;
			Game_plane_score_addition.renderer.material.mainTexture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_MULTI_4);
			scoreAddition = 4;
			
        } else if (consecutiveGoal >= 6) {
            Game_plane_score_addition.active = true;
			Game_plane_score_addition.renderer.material.mainTexture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_MULTI_3);
			scoreAddition = 3;
        } else if (consecutiveGoal >= 3) {
            Game_plane_score_addition.active = true;
			Game_plane_score_addition.renderer.material.mainTexture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_MULTI_2);
			scoreAddition = 2;
        } else {
			scoreAddition = 1;
        }  

        // Resets the previous-frame values to the kick spot, so the crossing test in onBallFlying
        // does not compare against where the last kick ended.
        lastFrameBallPosition = ball.transform.position;
        lastFrameBallRenderExtension = ball.renderer.bounds.extents;
        cameraVelocity = Vector3.zero;
        System.GC.Collect();
    }
    
    /// <summary>
    /// Spins the ball and adds wind on each physics step, but only while it flies or animates.
    /// Inside FixedUpdate, Time.deltaTime gives the fixed step length, so the timer advances by
    /// physics steps. The first step after time-out shows the board, plays the HUD exit animations
    /// and enters TIME_OUT, and the status check keeps this from repeating.
    /// </summary>
    void FixedUpdate() {
		if (gameStatus == GAME_STATUS_BALL_FLYING || gameStatus == GAME_STATUS_ANIMATION) {
            ball.transform.Rotate(15, 0, 0);
            ball.rigidbody.AddForce(windForce * 1.5f);
        }
        if (gameMode == PLAY_MODEL_TIME_ATTACK && timer != null) {
            if (!timer.isTimeOut()) {
                timer.elapse(Time.deltaTime);
            } else {
                if (gameStatus != GAME_STATUS_TIME_OUT && gameStatus != GAME_STATUS_GAME_OVER) {
                    GUI_Texture_time_up_board.active = true;
                    GUI_Texture_time_up_board.animation.Play();
                    currentActivity.Call("showFeatureView");

                    GUI_Stuff_time_attack.animation.Play();
                    GUI_Texture_high_score_object.animation.Play();
                    GUI_Texture_score_object.animation.Play();
                    gameStatus = GAME_STATUS_TIME_OUT;
                    timeAttackOverTime = Time.time;
                }
            }
        }
    }
    
    /// <summary>
    /// Advances the round state once per frame; each case either waits for input or moves to the
    /// next state.
    /// </summary>
    void Update () {
    	switch (gameStatus) {	
			case GAME_STATUS_BACK:
        		onNewGame();
    			prepareScene();
				prepareGame();
				showHintMessage ();
				currentActivity.Call("hideMainMenu");
            	gameStatus = GAME_STATUS_NEW_GAME;
            	break;
			// Any touch hides GO and calls onPrepare, which moves straight to FLICK_BALL only if
			// the touch has just begun.
			case GAME_STATUS_NEW_GAME:
				currentActivity.Call("hideFeatureView");
                Game_anim_ball_goal.active = false;
                if (scoreAddition == 1) {
                    Game_plane_score_addition.active = false;
                }
            	if (Input.touchCount > 0)	{
			        GUI_Texture_flick_result.active = false;
                    showHintMessage();
                    onPrepare();
                    if (timer != null) {
                        timer.setPause(false);
                    }
			    }
            	break;
			// Any touch clears the multiplier plane, but the state only changes when onPrepare
			// finds a touch in its Began phase.
			case GAME_STATUS_PREPARE:
            	if (Input.touchCount > 0)	{
			        if (gameMode == PLAY_MODEL_SUDDEN_DEATH) {
                        stopSuddenDeathScoreAnimation();
					}
                    if (Game_plane_score_addition != null) {
                        if (Game_plane_score_addition.active) {
                            Game_plane_score_addition.active = false;
                        }
                    }
                    onPrepare();
			    }
            	break;
        	case GAME_STATUS_FLICK_BALL:
           	  	if (Input.touchCount > 0) {
			        onFlickBall();
                    // The sound setting is re-read after onFlickBall, so a change takes effect
                    // from the next check on.
                    soundOn = currentActivity.Call<bool>("getSoundVolume");
			    }
            	break;
        	case GAME_STATUS_BALL_FLYING:
        		print("Start Filling: "+Time.time);
	        	onBallFlying();
                ballStopFlyingTime = Environment.TickCount;
	        	break;
        	// Once WordAnimation is no longer animating, the round ends after 1500 ms past the
        	// last flying frame or on a new touch. LateUpdate can also end it when the camera
        	// catches up.
        	case GAME_STATUS_ANIMATION:
				if (!WordAnimation.animating) {
    		    	print("Animation start:" + Time.time);
					if (Environment.TickCount - ballStopFlyingTime > 1500) {
    		        	gameStatus = GAME_STATUS_ROUND_END; 
					}
	            	if (Input.touchCount > 0) {
						Touch touch = Input.touches[0];
						if (touch.phase == TouchPhase.Began) {
							gameStatus = GAME_STATUS_ROUND_END;
						}
					}
        		}

            	break;
			case GAME_STATUS_ROUND_END:
				print("Round end time:" + Time.time);
            	// The next kick is set up and its hints shown before PREPARE waits for a touch.
            	prepareGame();
				showHintMessage ();
				if (gameMode == PLAY_MODEL_SUDDEN_DEATH) {
                    stopSuddenDeathScoreAnimation();
				}
                Game_anim_ball_goal.active = false;
            	gameStatus = GAME_STATUS_PREPARE;
            	break;
        	case GAME_STATUS_GAME_OVER:
                
            	// Polls the activity every frame; notNewGame acknowledges the request so it is
            	// handled only once.
            	if (currentActivity.Call<bool>("isNewGame")) {
            		currentActivity.Call("notNewGame");
            		gameStatus = GAME_STATUS_BACK;
	        	}
	        	break;
            case GAME_STATUS_TIME_OUT:
                if (Input.touchCount > 0 && (Time.time - timeAttackOverTime > 1.0f))  {
                    onQuit();
                }
                break;
		}
        // The Android back key arrives as Escape and quits from any state, including game over.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            onQuit();
        }
    }

    /// <summary>
    /// Runs after physics and Update, so the camera follows the ball's final position for the
    /// frame. The camera pose is captured before any change so the background can move by the
    /// difference.
    /// </summary>
    void LateUpdate() {
        Vector3 ballRenderExtension = ball.renderer.bounds.extents;
        Vector3 ballPosition = ball.transform.position;

        Vector3 lastFrameCameraRotation = mainCamera.transform.rotation.eulerAngles;
        Vector3 lastFrameCameraPosition = mainCamera.transform.position;
        
        if (ballCollidedLastFrame) {
            ballCollidedLastFrame = false;
            cameraVelocity = Vector3.zero;
            return;
        }
        if (gameStatus == GAME_STATUS_BALL_FLYING) {
            // Turns toward the ball only while its lowest point is more than 0.1 above y 0; at 60
            // fps the slerp factor is about 0.04 per frame.
            if (ballPosition.y - ballRenderExtension.y > 0.1f) {
                Quaternion lookRotation = Quaternion.LookRotation(ball.transform.position - mainCamera.transform.position);
                mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, lookRotation, Time.deltaTime * 2.4f);
            }
            // The camera starts moving only once the ball is more than 2 units past it toward the
            // posts.
            if (lastFrameCameraPosition.z - ballPosition.z > 2.0f) {

                adjustCameraPosition();
            }
            Vector3 backgroundSkyLastFrame = backgroundSky.transform.position;
            Vector3 mainCameraPos = mainCamera.transform.position;
            Vector3 currentRotation = mainCamera.transform.rotation.eulerAngles;
            mainCameraPos = mainCameraPos - lastFrameCameraPosition;
            // The background shifts by 0.002 of the camera's x and y movement plus 0.004 per
            // degree of change in its x and y rotation, giving a slight parallax.
            mainCameraPos.x = mainCameraPos.x * 0.002f + backgroundSkyLastFrame.x + (currentRotation.x - lastFrameCameraRotation.x) * 0.004f;
            mainCameraPos.y = mainCameraPos.y * 0.002f + backgroundSkyLastFrame.y + (currentRotation.y - lastFrameCameraRotation.y) * 0.004f;
            backgroundSky.transform.position = mainCameraPos;
        } else if(gameStatus == GAME_STATUS_ANIMATION) {
            // The camera keeps chasing until it is within 1 unit of the ball's z, and then the
            // round ends.
            if (lastFrameCameraPosition.z > ballPosition.z + 1.0f) {
                adjustCameraPosition();
                if (ballPosition.y - ballRenderExtension.y > 0.1f) {
                    Quaternion lookRotation = Quaternion.LookRotation(ball.transform.position - mainCamera.transform.position);
                    mainCamera.transform.rotation = Quaternion.Slerp(mainCamera.transform.rotation, lookRotation, Time.deltaTime * 2.4f);
                }
            } else {
                gameStatus = GAME_STATUS_ROUND_END;
            }
        }
    } 

    void OnApplicationPause(bool b) {
    }

    /// <summary>
    /// Records the first touch in its Began phase as the flick start; the result word is hidden
    /// whether or not one was found.
    /// </summary>
    void onPrepare() {
        foreach(Touch touch in Input.touches) {
            if (touch.phase == TouchPhase.Began) {
                fingerFlickStartPosition = touch.position;
                flickFingerId = touch.fingerId;
				flickStartTime  = Environment.TickCount;
                gameStatus = GAME_STATUS_FLICK_BALL;
				break;
            }
        }
        GUI_Texture_flick_result.active = false;
    }

    /// <summary>
    /// Builds a random flick: end x falls between minus and plus the screen width, and end y is
    /// redrawn until it passes the scaled minimum. Both are divided by a fixed 30 ms before
    /// launchBall.
    /// </summary>
    void autoFlickBall() {
        float fingerEndX = UnityEngine.Random.value * UnityEngine.Screen.currentResolution.width * 2 - UnityEngine.Screen.currentResolution.width;
        float fingerEndY = 0;
        while (fingerEndY < MIN_FLICK_DISTANCE * screenHeightScale) {
            fingerEndY = UnityEngine.Random.value * UnityEngine.Screen.currentResolution.height;
        }
       
        int flickTime = 30;
        float fingerSpeedX = fingerEndX / flickTime;
        float fingerSpeedY = fingerEndY / flickTime;

		launchBall(fingerSpeedX, fingerSpeedY);
	}

    /// <summary>
    /// Acts only when the tracked finger ends or is cancelled. Upward travel beyond the scaled
    /// minimum launches the ball; shorter, sideways or downward moves return to PREPARE.
    /// </summary>
    void onFlickBall() {
        foreach(Touch touch in Input.touches) {
            if (touch.fingerId == flickFingerId) {
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
                    fingerFlickEndPosition = touch.position;
					flickEndTime = Environment.TickCount;
                    
                    if (fingerFlickEndPosition.y - fingerFlickStartPosition.y > MIN_FLICK_DISTANCE * screenHeightScale)  {
                        if (soundOn) {
                            audio.clip = flickBallSound;
                            audio.Play();
                        }
						
                    	flickBall();
						dismissHintMessage();
						gameStatus = GAME_STATUS_BALL_FLYING;
                    
                    } else {
                    	gameStatus = GAME_STATUS_PREPARE;
                    }                    
				}
            }
        }
    }
	
	private void flickBall()
	{
	    float fingerXDelta = fingerFlickEndPosition.x - fingerFlickStartPosition.x;
    	float fingerYDelta = fingerFlickEndPosition.y - fingerFlickStartPosition.y;
    	// Speeds are pixels per millisecond: 300 pixels up over 150 ms gives a y speed of 2.0.
    	int flickTime = flickEndTime - flickStartTime;
        float fingerSpeedX = fingerXDelta / flickTime;
        float fingerSpeedY = fingerYDelta / flickTime;

		launchBall(fingerSpeedX, fingerSpeedY);
	}

	private void launchBall(float fingerSpeedX, float fingerSpeedY)
	{
		// Peak height starts at a base value and grows with the y finger speed toward a target
		// tied to the goal height and rule distance, capped at the upper bound below. Distance 30
		// and y speed 1: 16.82418 times 0.7 is 11.777, minus the base gives 6.169, so the peak is
		// 11.777.
		float peakHeight = 5.6080604f;
		float extraHeight = (RUGBY_GOAL_DOOR_HEIGHT * (ruleData.distance * 0.01f + 0.4f) - peakHeight) * fingerSpeedY;
		if (extraHeight > 0) {
			peakHeight += extraHeight;
			if (peakHeight > 21.030226f) {
				peakHeight = 21.030226f;
			}
		}
		float fingerToAirSeconds;
		// Time to the peak follows from h = g t squared / 2: a peak of 11.777 gives sqrt(2.944) =
		// 1.716 s. Above 12 a fall time of sqrt((peak minus 12) / g) is added; at the cap, 2.293
		// plus 1.062 gives 3.355 s.
		float toHighestTime = Mathf.Sqrt(2f * peakHeight / DEFAULT_GRAVITY);
		if (peakHeight > 12f) {
			float fallHeight = peakHeight - 12f;
			float fallSeconds = Mathf.Sqrt(fallHeight / DEFAULT_GRAVITY);
			fingerToAirSeconds = fallSeconds + toHighestTime;
		} else {
			fingerToAirSeconds = toHighestTime;
		}
		// Continuing the example with offset 0 and x speed 0: x is 0, y is 8 times 1.716 times
		// 0.73 = 10.02, and z is (21 plus 12) / 1.716 = 19.23.
		float ballXVelocity = ruleData.offset * 1.35f / fingerToAirSeconds + fingerSpeedX * 3.6f;
		float ballYVelocity = DEFAULT_GRAVITY * toHighestTime * 0.73f;
		float ballZVelocity = (ruleData.distance * 0.7f + fingerSpeedY * ruleData.distance * 0.4f) / fingerToAirSeconds;
		ball.rigidbody.isKinematic = false;
		// x and z are negated so the ball travels toward lower z, where the posts stand.
		ball.rigidbody.velocity = new Vector3(-1.0f * ballXVelocity, ballYVelocity, -1.0f * ballZVelocity);
	}

    /// <summary>
    /// A goal plane crossing is seen when z goes from at or above the post z to below it between
    /// two frames, and scored then decides goal or miss. Otherwise the kick is a miss once the ball
    /// leaves the side bounds, hits the ground or stops moving toward the posts. Both outcomes
    /// switch to ANIMATION, so each kick is judged once.
    /// </summary>
    void onBallFlying() {
        Vector3 ballPosition = ball.transform.position;
        Vector3 ballRenderExtension = ball.renderer.bounds.extents;

        if (ballPosition.z < RUGBY_CYLINDER_CENTER_Z && lastFrameBallPosition.z >= RUGBY_CYLINDER_CENTER_Z) {
            if (scored(ballPosition, ballRenderExtension)) {
                consecutiveGoal ++;
                gameStatus = GAME_STATUS_ANIMATION;
                onGoal(ballPosition);
            } else {
                consecutiveGoal = 0;
                gameStatus = GAME_STATUS_ANIMATION;
                onMissed(ballPosition);
            }
        } else {
			print("" 
				+ (ballPosition.x + ballRenderExtension.x) + ":" 
				+ (ballPosition.x) + ":" 
				+ hitGround() + ":" 
				+ ball.rigidbody.velocity.z);
            if (ballPosition.x + ballRenderExtension.x > 29.70332f || ballPosition.x < -29.90712f || hitGround() || ball.rigidbody.velocity.z >= 0) {
                consecutiveGoal = 0;
                onMissed(ballPosition);
                gameStatus = GAME_STATUS_ANIMATION;
            }
        }
        
        lastFrameBallPosition = ballPosition;
        lastFrameBallRenderExtension = ballRenderExtension;
    }

    /// <summary>
    /// Accepts the frame before or after the crossing. The ball must lie wholly inside x of plus or
    /// minus 2.5, its bottom must be above the crossbar level and its centre below the upper limit.
    /// With x 1.0 and extent 0.3, the edges at 1.3 and 0.7 pass.
    /// </summary>
    bool scored(Vector3 p, Vector3 ext) {
        if (lastFrameBallPosition.x + lastFrameBallRenderExtension.x < 2.5f 
                && lastFrameBallPosition.x - lastFrameBallRenderExtension.x > -2.5f 
                && lastFrameBallPosition.y - lastFrameBallRenderExtension.y > 3.150401f 
                && lastFrameBallPosition.y < 17.11337f) {
            return true;
        }
        if (p.x - ext.x > -2.5f && p.x + ext.x < 2.5f && p.y - ext.y > 3.150401f && p.y < 17.11337f) {
            return true;
        }

        return false;    
    }

    /// <summary>
    /// True when the ball is lower than its own rendered height, not rising and more than 0.2 short
    /// of ruleData.distance plus the post z. For distance 30 that point is z -30, and the kick spot
    /// at -36 already passes it, so only the height and falling tests keep this false early in
    /// flight.
    /// </summary>
    bool hitGround() {
        Vector3 ballPos = ball.transform.position;
        if (ballPos.y < ball.renderer.bounds.size.y) {
            if (ball.rigidbody.velocity.y <= 0) {
                float distance = ruleData.distance + RUGBY_CYLINDER_CENTER_Z;
                if (distance - ballPos.z > 0.2f) {
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// The target z is clamped at -48, and the target x is then set halfway between the ball and
    /// the post centre. Each axis lerps only under its own condition: x while the camera is within
    /// 28 of centre, y while the ball is above 3, z while the ball is in front of the posts.
    /// SmoothDamp then eases toward that target over about 0.3 s.
    /// </summary>
    void adjustCameraPosition() {
        Vector3 ballPosition = ball.transform.position;
        if (ballPosition.z < -48) {
            ballPosition.z = -48;
            ballPosition.x = (ballPosition.x + RUGBY_CYLINDER_CENTER_X) / 2;
        }
        Vector3 cameraPosition = mainCamera.transform.position;
        float cameraX = cameraPosition.x;
        float cameraY = cameraPosition.y;
        float cameraZ = cameraPosition.z;
        
        if (Mathf.Abs(cameraX) < 28.0f) {
            cameraX = Mathf.Lerp(cameraPosition.x, ballPosition.x, 4.0f * Time.deltaTime);
        }
        if (ballPosition.y > 3.0f) {
            cameraY = Mathf.Lerp(cameraPosition.y, ballPosition.y, 8.0f * Time.deltaTime);
        }
        if (ballPosition.z > RUGBY_CYLINDER_CENTER_Z) {
            cameraZ = Mathf.Lerp(cameraPosition.z, ballPosition.z, 4.0f * Time.deltaTime);
        }
        ballPosition.x = cameraX;
        ballPosition.y = cameraY;
        ballPosition.z = cameraZ;
        
        mainCamera.transform.position = Vector3.SmoothDamp(cameraPosition, ballPosition, ref cameraVelocity, 0.3f);
    }

    /// <summary>
    /// Public entry point that only raises the flag consumed by the next LateUpdate.
    /// </summary>
    public void onBallCollision() {
        ballCollidedLastFrame = true;
    }
    /// <summary>
    /// Rates the goal by the crossing point: perfect inside the x window and height band, great
    /// inside the x window at any other height, otherwise good. The multiplier passed on was set by
    /// prepareGame before this kick, so after a third straight goal the fourth scores with 2.
    /// </summary>
    void onGoal(Vector3 pos) {
        print("OnGoal Start:" + Time.time);
        if (isPerfect(pos)) {
            GUI_Texture_flick_result.active = true;
            GUI_Texture_flick_result.transform.position = flick_result_position;
            GUI_Texture_flick_result.guiTexture.color = flickResultColor;
            GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_PERFECT);
            GUI_Texture_flick_result.animation.Play();
            if (soundOn) {
                audio.clip = perfectSound;
                audio.Play();
            }
            
        } else if (isGreat(pos)) {
            GUI_Texture_flick_result.active = true;
            GUI_Texture_flick_result.transform.position = flick_result_position;
            GUI_Texture_flick_result.guiTexture.color = flickResultColor;
            GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GREAT);
            GUI_Texture_flick_result.animation.Play();
            if (soundOn) {
                audio.clip = greatSound; 
                audio.Play();
            }
        } else { 
            GUI_Texture_flick_result.active = true;
            GUI_Texture_flick_result.transform.position = flick_result_position;
            GUI_Texture_flick_result.guiTexture.color = flickResultColor;
            GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GOOD);
            GUI_Texture_flick_result.animation.Play();
            if (soundOn) {
                audio.clip = goodSound;
                audio.Play();
            }
        }
        
        Game_anim_ball_goal.active = true;
        Game_anim_ball_goal.transform.position = pos;
		Game_anim_ball_goal.animation.Play();
            
        currentSceneManager.onGoal(scoreAddition);          
        gameStatus = GAME_STATUS_ANIMATION;          

    }

    void onMissed(Vector3 position) {

        if (soundOn) {
            audio.clip = missSound;
            audio.Play();
        }

		// Only sudden death resets the rule on a miss.
		if (gameMode == PLAY_MODEL_SUDDEN_DEATH) {
            rule.reset();
        }
        GUI_Texture_flick_result.active = true;
        GUI_Texture_flick_result.transform.position = flick_result_position;
        GUI_Texture_flick_result.guiTexture.color = flickResultColor;
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_MISSED);
        GUI_Texture_flick_result.animation.Play();

        currentSceneManager.onMissed();
        // Streak and multiplier drop at once, so the next prepareGame starts from 1.
        scoreAddition = 1;
        consecutiveGoal = 0;
        
    }

    Boolean isPerfect(Vector3 ball) {
        return ball.x > -1.287387f && ball.x < 1.476533f && ball.y < 10.10161f  && ball.y > 7.073976f;
    }

    /// <summary>
    /// Reached only after isPerfect fails, so it covers the same x window outside the height band.
    /// </summary>
    Boolean isGreat(Vector3 ball) {
        return ball.x > -1.287387f && ball.x < 1.476533f;
    }

  
 	void initHintMessage() {
		gui_hint_text_distance = GameObject.Find("GUI_Text_distance");
		gui_hint_texture_wind = GameObject.Find("GUI_Texture_wind");
		gui_hint_text_wind = GameObject.Find ("GUI_Text_wind");
	}

	void showHintMessage() {
		showDistanceInfo();
		showWindInfo();
	}

	void dismissHintMessage() {
		dismissDistanceInfo();
		dismissWindInfo ();
	}

	void showDistanceInfo() {
		// Needs ruleData, so this may run only after prepareGame has fetched it.
		gui_hint_text_distance.guiText.text = ruleData.distance.ToString();
		gui_hint_text_distance.active = true;
	}

	void dismissDistanceInfo() {
		gui_hint_text_distance.active = false;
	}

	/// <summary>
	/// Positive wind shows the left flag and negative wind the right, each with the speed's
	/// magnitude: -3 shows the right flag and "3". Values strictly between -1 and 1 hide the flag
	/// and show "0".
	/// </summary>
	void showWindInfo() {
		if (ruleData.wind_speed >= 1) {
			gui_hint_texture_wind.active = true;
			gui_hint_text_wind.active = true;
			gui_hint_texture_wind.guiTexture.texture = wind_flag_left;
			gui_hint_text_wind.guiText.text = ruleData.wind_speed.ToString ();
		} else if (ruleData.wind_speed <= -1) {
			gui_hint_texture_wind.active = true;
			gui_hint_text_wind.active = true;
			gui_hint_texture_wind.guiTexture.texture = wind_flag_right;
			gui_hint_text_wind.guiText.text = (ruleData.wind_speed * (-1)).ToString ();
		} else {
			gui_hint_texture_wind.active = false;
			gui_hint_text_wind.active = true;
			gui_hint_text_wind.guiText.text = "0";
		}
	}
	void dismissWindInfo() {
		gui_hint_texture_wind.active = false;
		gui_hint_text_wind.active = false;
	}    

    /// <summary>
    /// Returns to the menu and reports the mode's score plus the total flick and goal counts to the
    /// activity under ids 11 and 12. The mode is copied before gameMode becomes WAIT so the score
    /// is filed under the right mode. The score is read before currentScore is zeroed and reset is
    /// called, and the matching preference setter stores it last.
    /// </summary>
    void onQuit() {
        currentActivity.Call("hideFeatureView");
        currentActivity.Call("backToMenu");
        quitGame = true;
        
		int tmpGameMode = gameMode;
        
		gameMode = PLAY_MODEL_WAIT;
        int currentScore = currentSceneManager.getHighScore();
        currentActivity.Call("setHighScore", tmpGameMode, currentScore);
        currentActivity.Call("setHighScore", 11, StatisticsPreference.getTotalFlick());
        currentActivity.Call("setHighScore", 12, StatisticsPreference.getTotalGoal());

        GUI_Stuff_time_attack.SetActiveRecursively(false);
        GUI_Texture_time_up_board.active = false;
        GUI_Texture_flick_result.transform.position = word_go_position;
        GUI_Texture_flick_result.guiTexture.color = flickResultColor;
        GUI_Texture_flick_result.guiTexture.texture = WordTexture.getWordTexture(WordTexture.TEXTURE_WORD_GO);
        GUI_Texture_flick_result.active = false;

        currentSceneManager.currentScore = 0;
        currentSceneManager.reset();
        rule.reset();
		gameStatus = GAME_STATUS_GAME_OVER;
        switch(tmpGameMode) {
            case PLAY_MODEL_SUDDEN_DEATH :
                StatisticsPreference.setSuddenDeathHighScore(currentScore);
                break;
            case PLAY_MODEL_TIME_ATTACK :
                StatisticsPreference.setTimeAttackHighScore(currentScore);
                break;
            case PLAY_MODEL_THREE_LIVES :
                StatisticsPreference.setThreeLivesHighScore(currentScore);
                break;
        }
    }

    void startSuddenDeathScoreAnimation() {
    }

    void stopSuddenDeathScoreAnimation() {
    }

}
