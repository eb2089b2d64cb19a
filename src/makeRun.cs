/*
 * Drives the player's hero through one stage. Start looks up the scene's camera anchors and
 * message boxes by name, shows a one-time intro for the stage and resets physics and effects.
 * Update then runs every frame for lava damage, healing, the health bar, the stage clock, keyboard
 * input, the landing sequence and camera blending. Keys feed the same public handlers other
 * components can call, and every handler tests one shared set of flags (jumping, isLanding,
 * throwingPower, gotHit, playerDead, gameOver) before it moves or animates the hero. At zero
 * health, OnGUI may pause and offer a rewarded Unity Ads video whose callback revives the hero;
 * otherwise Update counts down and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class makeRun : MonoBehaviour
{

    public GameObject hero;
    private Rigidbody rb;

    public float movementSpeed = 12f;

    public Button buttonRight;
    public EventSystem myEventSystemRight;
    public GameObject myEventSystemLeft;
    public GameObject myEventSystemUp;
    public GameObject myEventSystemDown;

    public collisionDetect obj;

    public GameObject geru3dIdle;

    public bool touchedWall;
    /// <summary>
    /// Set by the first jump and cleared here only when the landing animation ends, on death or on
    /// a revive. While it is set, power, kicks, punches and the walk and run animations are
    /// refused, a and d still slide the hero, and the camera heads for the jump anchor.
    /// </summary>
    public bool jumping;

    /// <summary>
    /// hasLanded is a one-frame request raised by landed(). Update turns it into isLanding, which
    /// stays set until jumpdown has played through and blocks a new jump until then.
    /// </summary>
    public bool hasLanded, isLanding;

    public GameObject jetBoot1;
    public GameObject jetBoot2;
    public GameObject trailLeft;
    public GameObject trailRight;

    public GameObject camera;
    public GameObject camera2;
    public GameObject cameraBody;

    /// <summary>
    /// Allows exactly one extra jump per airborne phase; it is reset by the first jump and by
    /// onLandingEvent.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Set when a power attack starts and cleared when characterActions raises powerThrown.
    /// Meanwhile it blocks jumping, ground moves and another power attack, and pulls the camera
    /// toward the power anchor.
    /// </summary>
    public bool throwingPower;
    public int totalWarriors = 0;
    /// <summary>
    /// Inside this class it is only reset, on death. While true it blocks keyboard moves, jumps and
    /// the key-up return to idle.
    /// </summary>
    public bool gotHit;
    public GameObject gameRod;
    public int countKill;

    public AudioSource audio;
    public bool characterOnFightGround;
    public bool characterOnGround;


    /// <summary>
    /// Local pose of the camera rod, captured in Start and written back every frame, so anything
    /// that moves the rod during a frame is undone on the next Update.
    /// </summary>
    private Vector3 camRodPosition;
    private Quaternion camRodRotation;

    public GameObject time;
    /// <summary>
    /// Seconds of play, advanced only while the hero is alive. It drives the stage clock, and once
    /// it passes 60 a death brings up the revive offer.
    /// </summary>
    float timeCounter;

    public GameObject healthBar;
    public GameObject healthTitle;

    public GameObject textSuggestionFinish;
    public Texture2D progressBarEmpty;
    public Texture2D progressBarFull;

    /// <summary>
    /// While true, Update takes 45 health every 27 frames instead of healing.
    /// </summary>
    public bool heroTouchingLava;
    public AudioClip gotHurt;
    public AudioClip isHealting;
    public AudioClip land;
    public AudioClip won;

    public bool onSlope;
    private GameObject bot;
    private GameObject messageBoxHero;
    /// <summary>
    /// Set when health reaches zero. It diverts Update to the reload countdown and is cleared only
    /// by a finished rewarded video.
    /// </summary>
    public bool playerDead;
    /// <summary>
    /// Stops Update and every handler; nothing in this class sets it.
    /// </summary>
    public bool gameOver;
    private bool alreadyDisplayedMessage;

    public GameObject victoryBlast;

    /// <summary>
    /// True while the revive offer is on screen, which pauses the death countdown. OnGUI sets it
    /// again on every pass until the offer is answered.
    /// </summary>
    public bool adBoxDisplay;
    /// <summary>
    /// Once set, OnGUI keeps showing the not-ready notice.
    /// </summary>
    public bool videoWasNotReady;


    /// <summary>
    /// Empty anchor objects the main camera blends toward. Start overwrites any Inspector values
    /// with objects found by these exact names.
    /// </summary>
    public GameObject CameraJumpPointRight ;
    public GameObject CameraPower;
    public GameObject MainCameraBackPosition ;
    public GameObject MainCameraObject ;

    //Health for each warriors
    public int Warrior1Health = 100;
    public int Warrior2Health = 100;
    public int Warrior3Health = 100;
    public int Warrior4Health = 100;
    public int Warrior5Health = 100;
    public int Warrior6Health = 100;
    public int Warrior7Health = 100;
    public int Warrior8Health = 100;
    public int Warrior9Health = 100;
    public int Warrior10Health = 100;

    public int Warrior11Health = 100;
    public int Warrior12Health = 100;
    public int Warrior13Health = 100;

    public int BigGuySword1 = 200;
    public int BigGuySword2 = 200;
    public int BigGuySword3 = 200;
    public int BigGuySword4 = 200;
    public int BigGuySword5 = 200;
    public int BigGuySword6 = 200;
    public int BigGuySword7 = 200;


    /// <summary>
    /// Copied into the hero Rigidbody in Start and also used to pick the jump impulses: above 30
    /// the first jump uses the large impulse, and above 95 the double jump uses the small one.
    /// </summary>
    public float heroMass = 10f;
    /// <summary>
    /// Kill target for hiding the finish hint; a value of zero or less turns that check off.
    /// </summary>
    public int totalEnemy = 15;
    /// <summary>
    /// Picks the intro lines in Start and forms the PlayerPrefs key; for example, stage 4 uses
    /// "StageMessage4".
    /// </summary>
    public int stageValue = 1;

    /// <summary>
    /// Health on a 0 to 100 scale in normal play; the bar's x scale is this value divided by 100.
    /// </summary>
    public float heroHealth = 100f;
    public float totalHealth= 390f;


    public bool displayedHeroMessage;
    RaycastHit hit;

    /// <summary>
    /// Frame counts, not seconds. The hero line stays up for about 502 frames, then the bot line
    /// for about 1001 more (traced in Update).
    /// </summary>
    int showBotMessageDelay = 1000;
    int showHeroMessageDelay = 500;
    /// <summary>
    /// Frame counters for the lava-damage and healing ticks.
    /// </summary>
    int countLavaHurt = 0;
    int countHealHealth = 0;
    /// <summary>
    /// Frames to wait after death before the scene reloads, counted only while no offer is showing.
    /// </summary>
    int countBeforeGameOver = 120;



    /// <summary>
    /// Immediate-mode overlay that Unity calls after Update, possibly several times a frame.
    /// Flexible spaces on both axes centre whatever boxes and buttons get drawn. On the frame
    /// health reaches zero, Update has already set playerDead, so the offer appears that same frame
    /// and sets adBoxDisplay before the next Update could start the reload countdown.
    /// </summary>
    void OnGUI()
    {




        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        // These change the active GUI skin itself, not only the controls drawn in this call.
        GUI.skin.box.fontSize = 25;
        GUI.skin.button.fontSize = 20;
        GUI.skin.button.fontStyle = FontStyle.Bold;
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();

        if (videoWasNotReady) {
            GUILayout.Box("Video wasnt ready. Try again next time.");
            GUILayout.Space(10);

        }

        //handle back ground unity advertisement
        if (playerDead == true && timeCounter > 60 && !adsShown) {
            // The offer needs more than 60 seconds of play before death and no earlier video in
            // this scene. While it shows, game time is frozen and the hero is held on idle.
            adBoxDisplay = true;
            Time.timeScale = 0f;
            GUILayout.Box("Gain 50% health by viewing below Video?");
            GUILayout.Space(10);
            geru3dIdle.GetComponent<Animator>().Play("idle");
            // GUILayout.Button returns true only on the GUI pass that handles the click, so each
            // branch below runs once per click.
            if (GUILayout.Button("View Video") && !adsShown)
            {

                // Legacy Unity Ads API: the video is shown only when the placement reports ready.
                // adsShown is set first, so whatever the result, the offer does not come back in
                // this scene.
                if (Advertisement.IsReady("rewardedVideo")) {
                    adsShown = true;
                    Time.timeScale = 0f;

                    // The result arrives later through HandleShowResult, which restores time scale
                    // and either revives the hero or leaves the death countdown to run.
                    var options = new ShowOptions { resultCallback = HandleShowResult };
                    geru3dIdle.GetComponent<Animator>().Play("idle");
                    Advertisement.Show("rewardedVideo", options);
                } else {
                    // When no video is ready, the game resumes. Zeroing timeCounter keeps the
                    // offer hidden, because the clock does not advance while the hero is dead, so
                    // Update counts down and reloads.
                    videoWasNotReady = true;
                    adBoxDisplay = false;

                    Time.timeScale = 1f;
                    GUILayout.Box("Video wasnt ready. Try again next time.");
                    GUILayout.Space(10);
                    print("Ads not ready");
                    timeCounter = 0;
                    geru3dIdle.GetComponent<Animator>().Play("knockout");
                    GameObject.Find("Main Camera").transform.LookAt(geru3dIdle.transform.position);
                }
            }

            // Declining has the same effect as the not-ready path, without the notice: time
            // resumes, the offer stays hidden, the knockout plays and the scene reloads after the
            // countdown.
            if (GUILayout.Button("No, I will try again!"))
            {
               
                adBoxDisplay = false;
                Time.timeScale = 1f;
                timeCounter = 0;
                geru3dIdle.GetComponent<Animator>().Play("knockout");
                GameObject.Find("Main Camera").transform.LookAt(geru3dIdle.transform.position);
            }
        }


        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.EndArea();

    }

    // Use this for initialization
    void Start()
    {

        print("GameStarted");
        // Time.timeScale is global and survives scene loads, so normal speed is restored here in
        // case the previous run left the game paused.
        Time.timeScale = 1f;

        // PlayerPrefs.GetFloat returns 0 when the key is missing, so music stays silent until a
        // volume has been saved.
        GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music");
        MainCameraBackPosition = GameObject.Find("MainCameraBackPosition");
        CameraJumpPointRight = GameObject.Find("CameraJumpPointRight");
        CameraPower = GameObject.Find("CameraPower");
        MainCameraObject = GameObject.Find("Main Camera");

        print("Game Time Scale");
        // Captured before Update first runs; Update writes this pose back every frame.
        camRodPosition = gameRod.transform.localPosition;
        camRodRotation = gameRod.transform.localRotation;

        geru3dIdle.SetActive(true);
        // Objects on layer 8 stop colliding with other layer-8 objects, and the same holds for
        // layers 9 and 10; collisions between different layers are unaffected.
        Physics.IgnoreLayerCollision(8, 8);
        Physics.IgnoreLayerCollision(9, 9);
        Physics.IgnoreLayerCollision(10, 10);
        geru3dIdle.GetComponent<Animator>().Play("idle");
        // Effects start off. Jumps switch them on, and onRightButtonDone switches them off again.
        jetBoot1.GetComponent<ParticleSystem>().enableEmission = false;
        jetBoot2.GetComponent<ParticleSystem>().enableEmission = false;
        trailLeft.GetComponent<TrailRenderer>().enabled = false;
        trailRight.GetComponent<TrailRenderer>().enabled = false;

        // Jumps compare this same heroMass field with 30 and 95, so the impulse tier always
        // matches the body's mass.
        hero.GetComponent<Rigidbody>().mass = heroMass;

        jetBoot1.SetActive(false);
        jetBoot2.SetActive(false);

        // GameObject.Find returns only active objects, so VictoryBlast must be active when the
        // scene loads; it is hidden straight away.
        victoryBlast = GameObject.Find("VictoryBlast");
        victoryBlast.SetActive(false);

        bot = GameObject.Find("MessageBoxRobot");
        messageBoxHero = GameObject.Find("MessageBoxHero");

        // The flag is saved on the first visit (below), so every later load of the same stage,
        // including reloads after death, skips the intro.
        if (PlayerPrefs.GetInt("StageMessage" + stageValue) == 1)
        {
            displayedHeroMessage = true;
        }



        // Each stage from 1 to 10 has its own pair of lines. Any other stageValue keeps whatever
        // text the scene's TextMesh objects already hold.
        if (stageValue == 1)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Seems Dark Here!!";
                bot.GetComponent<TextMesh>().text = "Hello, I Am Your Friend ZIK. \n Let Me Guide You.";

                // Saved as soon as the text is set, so leaving the stage during the intro still
                // marks it as shown.
                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }


        if (stageValue == 2)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "What's Next!!?";
                bot.GetComponent<TextMesh>().text = "Jump On Rocks and Make Your Way Through.";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }


        if (stageValue == 3)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "What's Next, seems nothing here!!?";
                bot.GetComponent<TextMesh>().text = "Use Fighting Buttons, and Save Yourself.!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }



        if (stageValue == 4)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "What's next, I am ready!!";
                bot.GetComponent<TextMesh>().text = "All the Best!!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }

        if (stageValue == 5)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Hmm, what do we have on this one!!";
                bot.GetComponent<TextMesh>().text = "Fight your way out!!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }

        if (stageValue == 6)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Seems hard now!!";
                bot.GetComponent<TextMesh>().text = "Be aware of Laser Cannons!!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }

        if (stageValue == 7)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Gravity seems strange";
                bot.GetComponent<TextMesh>().text = "The Gravity is low here. Be careful when you jump!!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }

        if (stageValue == 8)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Bring it on!!";
                bot.GetComponent<TextMesh>().text = "";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }
        if (stageValue == 9)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "Its getting super hot here!!";
                bot.GetComponent<TextMesh>().text = "";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }
        if (stageValue == 10)
        {
            if (!displayedHeroMessage)
            {
                messageBoxHero.GetComponent<TextMesh>().text = "I will beat all of you!! I need to get back to Earth!!";
                bot.GetComponent<TextMesh>().text = "Yeahh!!";

                PlayerPrefs.SetInt("StageMessage" + stageValue, 1);
            }
        }


        // On a first visit the hero line shows and the bot stays hidden until Update swaps them;
        // on later visits both stay hidden.
        if (!displayedHeroMessage)
        {
            messageBoxHero.SetActive(true);
            bot.SetActive(false);
        }
        else
        {
            messageBoxHero.SetActive(false);
            bot.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (!gameOver)
        {
            // While the hero is alive the whole frame runs. Once dead, only the reload countdown
            // further down runs, so the clock, health bar and input all freeze.
            if (!playerDead)
            {
                //for displaying Message from bot at start of game
                if (!alreadyDisplayedMessage)
                {
                    // Post-decrement compares the old value. Starting from 500, the test first
                    // passes on frame 502 (old value -1); that frame swaps the hero line for the
                    // bot line and restarts the bot delay at 1000.
                    if (showHeroMessageDelay-- < 0)
                    {
                        if (!displayedHeroMessage)
                        {
                            showHeroMessageDelay = 0;
                            messageBoxHero.SetActive(false);
                            displayedHeroMessage = true;
                            bot.SetActive(true);
                            showBotMessageDelay = 1000;
                        }
                    }
                    // The bot counter also runs from the first frame, but the swap above resets it
                    // to 1000 before this test, so the bot line stays up about 1001 frames. After
                    // both counters are zeroed, later frames only hide the bot again.
                    if (showBotMessageDelay-- < 0)
                    {
                        if (displayedHeroMessage)
                        {
                            showBotMessageDelay = 0;
                            showHeroMessageDelay = 0;
                            bot.SetActive(false);
                        }
                    }
                }



                if (heroTouchingLava)
                {
                    // Post-increment again: the counter climbs from 0 to 26, so the hit lands on
                    // the 27th lava frame. Health goes 100, 55, 10, -35, so the third hit kills.
                    // The counter keeps its value when the hero leaves lava, so re-entering can
                    // hurt sooner.
                    if (countLavaHurt++ > 25)
                    {
                        countLavaHurt = 0;
                        heroHealth -= 45;
                        audio.clip = gotHurt;
                        audio.Play();
                    }
                    else
                    {
                        audio.volume = 0.8f;
                    }


                }
                else
                {

                    // The counter runs only below 100, so a hit never meets a heal that is already
                    // due. Below 100, the hero heals 1 point about every 62 frames.
                    if (heroHealth < 100 && countHealHealth++ > 60)
                    {
                        countHealHealth = 0;
                        heroHealth++;
                        audio.volume = 0.4f;
                        audio.clip = isHealting;
                        audio.Play();
                        // Only a fractional value can pass 100 here; for example, 99.5 becomes
                        // 100.5 and is clamped.
                        if (heroHealth > 100)
                        {
                            heroHealth = 100f;
                        }
                    }
                    else
                    {

                        audio.volume = 0.8f;
                    }

                }



                // Negative health would give a negative x scale and mirror the bar, so it is
                // clamped to zero. At -35 the bar is empty; at 55 it is 0.55 wide.
                if ((heroHealth / 100) < 0f)
                {
                    healthBar.transform.localScale = new Vector3(0f, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
                }
                else
                {
                    healthBar.transform.localScale = new Vector3(heroHealth / 100, healthBar.transform.localScale.y, healthBar.transform.localScale.z);
                }



                //reset player
                if (heroHealth <= 0f)
                {
                    // Runs on the frame health first reaches zero; from the next frame, playerDead
                    // sends Update to the countdown branch. The action flags are cleared so that a
                    // revive starts from a neutral state.
                    playerDead = true;
                    heroHealth = 0f;
                    gotHit = false;

                    geru3dIdle.GetComponent<characterActions>().powerThrown = false;
                    jumping = false;
                    isLanding = false;
                    hasLanded = false;
                    throwingPower = false;
                    doubleJump = false;
                    touchedWall = false;
                    touchedWall = true;
                    GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = 0.5f;
                    //health go to 0

                    if (timeCounter > 60 && !adsShown)
                    {

                    }
                    else
                    {
                        // With no offer coming (60 seconds or less played, or a video already
                        // used), the knockout plays at once. Otherwise OnGUI's buttons play it
                        // when the offer is refused or no video is ready.
                        geru3dIdle.GetComponent<Animator>().Play("knockout");
                        GameObject.Find("Main Camera").transform.LookAt(geru3dIdle.transform.position);
                    }







                }

                // The float prints without rounding; 55 shows as "Health 55%".
                healthTitle.GetComponent<Text>().text = "Health " + heroHealth + "%";

                timeCounter += Time.deltaTime;
                // Worked example: 125.7 seconds gives minutes 2 and seconds 5, shown as "2:05".
                int minutes = Mathf.FloorToInt(timeCounter / 60F);
                int seconds = Mathf.FloorToInt(timeCounter - minutes * 60);
                string stageTime = string.Format("{0:0}:{1:00}", minutes, seconds);
                time.GetComponent<Text>().text = "Stage Time " + stageTime;


                // Runs every frame once kills reach the target. The null test lets scenes without
                // a hint object skip it.
                if ((countKill >= totalEnemy) && (totalEnemy > 0))
                {
                    if (textSuggestionFinish != null)
                    {
                        textSuggestionFinish.SetActive(false);
                    }
                }
          

                //Resets the rod to position it goes back to position after rod guided into holes, curves...
                gameRod.transform.localPosition = camRodPosition;
                gameRod.transform.localRotation = camRodRotation;





                // GetKeyDown fires once per press, so holding space does not repeat. It sits
                // outside the chain below so a jump can combine with a held move key.
                if (Input.GetKeyDown("space") && !throwingPower && !gotHit)
                {
                    onJumpButtonEvent();
                }

                // Only one branch runs per frame: rotation keys beat movement, and movement beats
                // power and attacks, so holding q while pressing a only rotates. q, e, k and j
                // skip the throwingPower and gotHit tests here and rely on the handlers' own
                // checks.
                if (Input.GetKey("q"))
                {
                    onLRotateButtonEvent();
                }
                else if (Input.GetKey("e"))
                {
                    onRRotateButtonEvent();
                }

                 else if (Input.GetKey("a") && !throwingPower && !gotHit)
                {
                    // a and d slide along the hero's forward axis, w and s along its right axis. w
                    // runs at twice movementSpeed (24 units per second at the default 12); s walks
                    // back at 12.
                    onLButtonEvent();
                }
                else if (Input.GetKey("d") && !throwingPower && !gotHit)
                {
                    onRButtonEvent();
                }
                else if (Input.GetKey("w") && !throwingPower && !gotHit)
                {
                    onRightButtonEvent();
                }
                else if (Input.GetKey("s") && !throwingPower && !gotHit)
                {
                    onLeftButtonEvent();
                }
                else if (Input.GetKey("p") && !throwingPower && !gotHit)
                {
                    onPowerButtonEvent();
                }
                else if (Input.GetKey("k"))
                {

                    onKickButtonEvent();
                }
                else if (Input.GetKey("j"))
                {
                    onPunchButtonEvent();
                }
                else if ((Input.GetKeyUp("w")) || (Input.GetKeyUp("a")) || (Input.GetKeyUp("s")) || (Input.GetKeyUp("d")) || (Input.GetKeyUp("q")) || (Input.GetKeyUp("e")))
                {
                    // Releasing a move key returns the hero to idle, but only on a frame when no
                    // key earlier in the chain is held; with gotHit set, the pose is left alone.
                    if (!gotHit)
                    {
                        onRightButtonDone();
                    }
                }


                //Hide Things so that rod will be seen
                RaycastHit[] raycastHits = Physics.RaycastAll(transform.position, hero.transform.position - camera.transform.position, Vector3.Distance(transform.position, hero.transform.position));

                if (raycastHits != null)
                {
                    foreach (RaycastHit hit in raycastHits)
                    {
                        // The ray runs from this object along the camera-to-hero direction, for
                        // the distance from this object to the hero. Every collider it hits that
                        // has a Renderer gets that renderer switched on.
                        Renderer renderer1 = hit.collider.GetComponent<Renderer>();

                        if (renderer1)
                        {
                            renderer1.enabled = true;
                        }

                    }
                }





                //to revert back to idle status when on landing
                if (isLanding)
                {
                    // Checked before hasLanded is turned into isLanding below, so the first test
                    // comes one frame after jumpdown starts. normalizedTime above 1 means the
                    // current state has played past one full length. jumping and isLanding are
                    // cleared first because onRightButtonDone does nothing while either is set.
                    if (geru3dIdle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !geru3dIdle.GetComponent<Animator>().IsInTransition(0))
                    {

                        isLanding = false;
                        jumping = false;
                        onRightButtonDone();

                    }

                }


                if (hasLanded)
                {
                    hasLanded = false;
                    isLanding = true;
                    onLandingEvent();
                }

                // Clearing powerThrown together with throwingPower ends the power state and
                // releases the input gates and the camera.
                if (geru3dIdle.GetComponent<characterActions>().powerThrown)
                {
                    geru3dIdle.GetComponent<characterActions>().powerThrown = false;
                    throwingPower = false;
                }

                //This for making the character  not slide like a hockey stick,,
                if (onSlope)
                {
                    // Expects at least two BoxColliders on this object; on a slope the second one
                    // replaces the first. The final constraint freezes X and Y rotation and leaves
                    // Z free.
                    BoxCollider[] colliders = GetComponents<BoxCollider>();
                    colliders[1].enabled = true;
                    colliders[0].enabled = false;



                    Rigidbody rb1 = hero.GetComponent<Rigidbody>();
                    rb1.constraints = RigidbodyConstraints.None;
                    rb1.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;             
                   

                }


                //On jump handle camera angle and movement
                if (jumping)
                {

  
                    // Steps are per frame, not scaled by deltaTime: MoveTowards moves at most 0.06
                    // units a frame, and Lerp at 0.05 closes 5% of the remaining rotation each
                    // frame. The target is chosen in order: jump anchor, then power anchor, then
                    // attack, then the resting anchor.
                    MainCameraObject.transform.position = Vector3.MoveTowards(MainCameraObject.transform.position, CameraJumpPointRight.transform.position, 0.06f);
                    MainCameraObject.transform.rotation = Quaternion.Lerp(MainCameraObject.transform.rotation, CameraJumpPointRight.transform.rotation, 0.05f);

                }  else if (throwingPower)
                {

                    MainCameraObject.transform.position = Vector3.MoveTowards(MainCameraObject.transform.position, CameraPower.transform.position, 0.08f);
                    MainCameraObject.transform.rotation = Quaternion.Lerp(MainCameraObject.transform.rotation, CameraPower.transform.rotation, 0.07f);


                }else if (geru3dIdle.GetComponent<characterActions>().attacking)
                {

                    MainCameraObject.transform.position = Vector3.MoveTowards(MainCameraObject.transform.position, CameraJumpPointRight.transform.position, 0.08f);
                    MainCameraObject.transform.rotation = Quaternion.Lerp(MainCameraObject.transform.rotation, CameraJumpPointRight.transform.rotation, 0.07f);


                } else
                {

                    // Slowest return: at 0.03 per frame, about 95% of a rotation gap is closed
                    // after 100 frames (0.97^100 is about 0.05).
                    MainCameraObject.transform.position = Vector3.MoveTowards(MainCameraObject.transform.position, MainCameraBackPosition.transform.position, 0.03f);
                    MainCameraObject.transform.rotation = Quaternion.Lerp(MainCameraObject.transform.rotation, MainCameraBackPosition.transform.rotation, 0.03f);

                }



            } else if (!adBoxDisplay)
            {
                // Counts frames, not seconds, and pauses while the offer is up. After 120 frames
                // the active scene reloads, which recreates this component from the scene's data.
                countBeforeGameOver--;

                if (countBeforeGameOver <= 0)
                {
                    countBeforeGameOver = 120;
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }

            }
           
        }
    }


    /// <summary>
    /// Set when a video is requested and never cleared here, so one scene load offers at most one
    /// revive video.
    /// </summary>
    bool adsShown = false;
    /// <summary>
    /// Callback passed to Advertisement.Show. Only a finished video revives: it sets health to 50,
    /// clears the death and jump flags and resets the pose. A skipped or failed video just resumes
    /// time and closes the offer; playerDead stays set, so Update's countdown reloads the scene.
    /// </summary>
    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                heroHealth = 50f;
                Time.timeScale = 1f;
                geru3dIdle.GetComponent<characterActions>().powerThrown = false;
                jumping = false;
                isLanding = false;
                hasLanded = false;
                // playerDead must already be false when onRightButtonDone runs below, because it
                // does nothing for a dead hero.
                playerDead = false;

                healthBar.transform.localScale = new Vector3(heroHealth / 100, healthBar.transform.localScale.y, healthBar.transform.localScale.z);

                //This order onright button done so that character not jumping after hit by a jump on none jumping ground
                onRightButtonDone();

                adBoxDisplay = false;



                break;
            case ShowResult.Skipped:
                Time.timeScale = 1f;
                adBoxDisplay = false;
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Time.timeScale = 1f;
                adBoxDisplay = false;
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }



    /// <summary>
    /// Called by Update on the frame a landing is registered. It plays the land sound and jumpdown
    /// and allows a double jump again; Update ends the landing once jumpdown finishes.
    /// </summary>
    public void onLandingEvent()
    {
        if (isLanding && !throwingPower && !playerDead)
        {
            audio.clip = land;
            audio.Play();

            geru3dIdle.GetComponent<Animator>().Play("jumpdown");

            doubleJump = false;
        }
    }

    /// <summary>
    /// Works in two stages. On the ground it starts a jump and turns the jet boots on. While
    /// airborne, before a double jump, it adds one more impulse; that branch does not check gotHit.
    /// </summary>
    public void onJumpButtonEvent()
    {

        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
            {

                jumping = true;
                doubleJump = false;

                geru3dIdle.GetComponent<Animator>().Play("jumpup");
                // In impulse mode, velocity changes by force divided by mass. At the default mass
                // of 10, (50, 70, 0) adds 5 along the hero's right axis and 7 upward; at mass 40,
                // the large (500, 700, 0) adds 12.5 and 17.5.
                if (heroMass > 30)
                {
                    hero.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(500, 700, 0), ForceMode.Impulse);

                }
                else
                {
                    hero.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(50, 70, 0), ForceMode.Impulse);

                }
                jetBoot1.SetActive(true);
                jetBoot2.SetActive(true);
                jetBoot1.GetComponent<ParticleSystem>().enableEmission = true;
                jetBoot2.GetComponent<ParticleSystem>().enableEmission = true;
                trailLeft.GetComponent<TrailRenderer>().enabled = true;
                trailRight.GetComponent<TrailRenderer>().enabled = true;

            }
            else if ((!doubleJump) && (jumping) && (!isLanding) && (!throwingPower) && !playerDead)
            {

                doubleJump = true;

                geru3dIdle.GetComponent<Animator>().Play("jumpup");
                // At the default mass of 10, the double jump's (100, 350, 0) adds 10 along the
                // right axis and 35 upward; above mass 95 the smaller (50, 100, 0) is used.
                if (heroMass > 95)
                {
                    hero.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(50, 100, 0), ForceMode.Impulse);

                }
                else
                {
                    hero.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(100, 350, 0), ForceMode.Impulse);

                }
                jetBoot1.SetActive(true);
                jetBoot2.SetActive(true);
                jetBoot1.GetComponent<ParticleSystem>().enableEmission = true;
                jetBoot2.GetComponent<ParticleSystem>().enableEmission = true;
                trailLeft.GetComponent<TrailRenderer>().enabled = true;
                trailRight.GetComponent<TrailRenderer>().enabled = true;

                print("Double Jumping");

            }


        }
    }



    /// <summary>
    /// Starts a power attack only on the ground with no other action running.
    /// characterActions.fastAttack picks the faster animation. throwingPower stays set until
    /// characterActions raises powerThrown.
    /// </summary>
    public void onPowerButtonEvent()
    {




        if ((!gameOver) && (!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
        {
            throwingPower = true;

            if (geru3dIdle.GetComponent<characterActions>().fastAttack)
            {
                geru3dIdle.GetComponent<Animator>().Play("fastFireBall");
            }
            else
            {

                geru3dIdle.GetComponent<Animator>().Play("fireball");
            }

        }
    }

    bool alterKick;
    /// <summary>
    /// Each kick alternates between two animations using its own toggle. The toggle starts false,
    /// so the first kick plays kick2 and the next kick1. Setting attacking blocks further kicks,
    /// punches and running until onRightButtonDone clears it.
    /// </summary>
    public void onKickButtonEvent()
    {




        if ((!gameOver) && (!jumping) && (!isLanding) && (!throwingPower) && !gotHit  && !geru3dIdle.GetComponent<characterActions>().attacking  && !playerDead)
        {
            geru3dIdle.GetComponent<characterActions>().attacking = true;

            if (alterKick)
            {
                geru3dIdle.GetComponent<Animator>().Play("kick1");
                alterKick = false;
            }
            else
            {

                geru3dIdle.GetComponent<Animator>().Play("kick2");
                alterKick = true;
            }

        }
    }



    bool alterPunch;
    /// <summary>
    /// Same alternation as kicks, with its own toggle, so the first punch plays punch2.
    /// </summary>
    public void onPunchButtonEvent()
    {



        if ((!gameOver) && (!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !geru3dIdle.GetComponent<characterActions>().attacking && !playerDead)
        {
            geru3dIdle.GetComponent<characterActions>().attacking = true;

            if (alterPunch)
            {

                geru3dIdle.GetComponent<Animator>().Play("punch1");
                alterPunch = false;
            }
            else
            {
                geru3dIdle.GetComponent<Animator>().Play("punch2");
                alterPunch = true;
            }
        }
    }



    /// <summary>
    /// Runs along the hero's right axis at double speed. This is the only move that also waits for
    /// attacking to clear, and it does nothing in the air.
    /// </summary>
    public void onRightButtonEvent()
    {


        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !geru3dIdle.GetComponent<characterActions>().attacking && !playerDead)
            {




                hero.transform.position += hero.transform.right * Time.deltaTime * (movementSpeed * 2);
                geru3dIdle.GetComponent<Animator>().Play("running");

            }
            else if (jumping)
            {


            }
        }
    }

    public void onRightWalkButtonEvent()
    {


        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
            {




                // Walk speed is 0.6 times movementSpeed, which is 7.2 units per second at the
                // default 12.
                hero.transform.position += hero.transform.right * Time.deltaTime * (movementSpeed * 0.6f);
                geru3dIdle.GetComponent<Animator>().Play("walking");

            }
            else if (jumping)
            {


            }
        }
    }

    /// <summary>
    /// Walks back along the right axis at movementSpeed; there is no air movement on this axis.
    /// </summary>
    public void onLeftButtonEvent()
    {


        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
            {




                hero.transform.position -= hero.transform.right * Time.deltaTime * (movementSpeed);
                geru3dIdle.GetComponent<Animator>().Play("walkback");

            }
            else if (jumping)
            {


            }
        }
    }



    /// <summary>
    /// Turns the hero 5 degrees about Y per call, so a held q turns it 5 degrees each frame. The
    /// new pose is then copied into the Rigidbody so physics continues from the new heading.
    /// </summary>
    public void onLRotateButtonEvent()
    {
        if (!gameOver && !playerDead)
        {
            hero.transform.Rotate(new Vector3(0, -5, 0));

            if (hero.transform.rotation.y >= 180)
            {
                hero.transform.Rotate(new Vector3(0, 0, 0));
            }
            hero.GetComponent<Rigidbody>().rotation = hero.transform.rotation;





        }
    }

    public void onRRotateButtonEvent()
    {
        if (!gameOver && !playerDead)
        {
            hero.transform.Rotate(new Vector3(0, 5, 0));

            if (hero.transform.rotation.y >= 180)
            {
                hero.transform.Rotate(new Vector3(0, 0, 0));
            }
            hero.GetComponent<Rigidbody>().rotation = hero.transform.rotation;

        }
    }

    /// <summary>
    /// Moves along the hero's forward axis. On the ground it also plays walkleft; in the air it
    /// moves without an animation, which gives air control along this axis.
    /// </summary>
    public void onLButtonEvent()
    {

        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
            {



                hero.transform.position += hero.transform.forward * Time.deltaTime * movementSpeed;

                geru3dIdle.GetComponent<Animator>().Play("walkleft");

            }
            else if ((jumping) && !playerDead)
            {


                hero.transform.position += hero.transform.forward * Time.deltaTime * movementSpeed;

            }

        }
    }

    /// <summary>
    /// Mirror of onLButtonEvent, moving against the forward axis, with the same air control.
    /// </summary>
    public void onRButtonEvent()
    {


        if (!gameOver)
        {
            if ((!jumping) && (!isLanding) && (!throwingPower) && !gotHit && !playerDead)
            {




                hero.transform.position -= hero.transform.forward * Time.deltaTime * movementSpeed;
                geru3dIdle.GetComponent<Animator>().Play("walkright");

            }
            else if (jumping)
            {


                hero.transform.position -= hero.transform.forward * Time.deltaTime * movementSpeed;

            }
        }
    }

    /// <summary>
    /// Only raises a flag. Update converts it on its next run, so the landing work happens in
    /// Update's order rather than inside whatever calls this.
    /// </summary>
    public void landed()
    {
        hasLanded = true;
    }


    /// <summary>
    /// Returns the hero to idle, but only when nothing is in progress and the hero is alive. Code
    /// that ends a jump or landing must clear jumping and isLanding first, as Update and
    /// HandleShowResult do.
    /// </summary>
    public void onRightButtonDone()
    {


        if ((!gameOver) && (!jumping) && (!isLanding) && (!throwingPower) && !playerDead)
        {


            myEventSystemRight.SetSelectedGameObject(null);
            geru3dIdle.SetActive(true);
            geru3dIdle.GetComponent<Animator>().Play("idle");
            touchedWall = false;
            jetBoot1.GetComponent<ParticleSystem>().enableEmission = false;
            jetBoot2.GetComponent<ParticleSystem>().enableEmission = false;
            trailLeft.GetComponent<TrailRenderer>().enabled = false;
            trailRight.GetComponent<TrailRenderer>().enabled = false;
            jetBoot1.SetActive(false);
            jetBoot2.SetActive(false);
            // The only place in this class that clears attacking, which lets kicks, punches and
            // running happen again.
            geru3dIdle.GetComponent<characterActions>().attacking = false;

            hasLanded = false;
            isLanding = false;
            jumping = false;








        }





    }



}
