/*
 * Drives the main menu: it switches between three panels (main, options, level selection),
 * restores saved graphics, sound, difficulty and music settings from PlayerPrefs in Start, and
 * hides stage locks in Update. Progress is kept in the PlayerPrefs key "stage", which holds the
 * highest stage reached. A separate key, "stage" followed by the stage number, is set to 1 when
 * that stage is bought. switchScene loads a stage through LoadingScreenManager, or it sets
 * popupBuyScene and popupBuyScreen so that OnGUI draws an immediate-mode purchase popup. When the
 * static unlockedAScene flag is set, OnGUI instead draws a popup that offers to play the stage
 * now.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuController : MonoBehaviour {

	/// <summary>
	/// Inspector references; the stage and stageLock fields pair up by number, and stage1 has no
	/// lock.
	/// </summary>
	public GameObject optionsMenu, mainMenu, levelSelection, levelSwipe, musicButton, continueButton;
	public GameObject stage1, stage2, stage3, stage4, stage5, stage6, stage7, stage8, stage9, stage10;
	public GameObject stageLock2, stageLock3, stageLock4, stageLock5, stageLock6, stageLock7, stageLock8, stageLock9, stageLock10;
	public GameObject soundButton, difficultyButton;
	/// <summary>
	/// Keeps Update from showing the "video" ad more than once per menu instance.
	/// </summary>
	bool adsShown = false;
	public GameObject fast, good, beautiful;

	//variable between scenes
	public static bool unlockedAScene = false;

	public string sceneName = "Gameplay";
	/// <summary>
	/// Set in Start from the saved "stage" value when that value is positive.
	/// </summary>
	private int continueStage = 1;
	/// <summary>
	/// When true, OnGUI draws the purchase popup, which takes priority over the unlocked-stage
	/// popup.
	/// </summary>
	private bool popupBuyScreen = false;
	/// <summary>
	/// Stage number that both popups display and pass on to the purchase and load calls;
	/// switchScene sets it, and it starts at 2.
	/// </summary>
	private int popupBuyScene = 2;

	/// <summary>
	/// OnGUI can run several times per frame, so the popups are not created once but rebuilt from
	/// the two flags on every call. popupBuyScreen is checked first, then unlockedAScene; if
	/// neither is set, nothing is drawn.
	/// </summary>
	void OnGUI(){

		if(popupBuyScreen){//popup to buy scene
			// Make a background area
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
			// These values are written into the shared GUI skin, so every GUI box and button drawn
			// afterwards uses these sizes.
			GUI.skin.box.fontSize = 25;
			GUI.skin.button.fontSize = 20;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			// Make a horizontal layout
			GUILayout.BeginHorizontal();
			
			// Start centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// Make a group on the center of the screen
			GUILayout.BeginVertical();
			
			// Start centering with Flexible Space
			GUILayout.FlexibleSpace();

			// Only the matching stage's Image texture is boxed, and a popupBuyScene outside 2 to
			// 10 draws no picture.
			if(popupBuyScene==2){
				GUILayout.Box(stage2.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==3){
				GUILayout.Box(stage3.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==4){
				GUILayout.Box(stage4.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==5){
				GUILayout.Box(stage5.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==6){
				GUILayout.Box(stage6.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==7){
				GUILayout.Box(stage7.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==8){
				GUILayout.Box(stage8.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==9){
				GUILayout.Box(stage9.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==10){
				GUILayout.Box(stage10.GetComponent<Image>().mainTexture);
			}
			// The price starts at 60 for stage 2 and rises by 20 per stage, so stage 4 gives 60 +
			// (4-2)*20 = 100.
			GUILayout.Box("Unlock stage "+popupBuyScene + " for INR "+(60+((popupBuyScene-2)*20))+"?");

			// Add the buttons
			GUILayout.Space(15f);

			// GUILayout.Button returns true in the event where it is clicked. The popup closes
			// straight after the purchase call, whatever the purchase's outcome.
			if (  GUILayout.Button ("Yes") ) {
				//show buy
				if(popupBuyScene==2){
					ProductPurchaseManager.instance.BuyStage2();
					popupBuyScene = 2;
					popupBuyScreen = false;
				}
				else if(popupBuyScene==3){
					ProductPurchaseManager.instance.BuyStage3();
					popupBuyScene = 3;
					popupBuyScreen = false;
				}else if(popupBuyScene==4){
					ProductPurchaseManager.instance.BuyStage4();
					popupBuyScene = 4;
					popupBuyScreen = false;
				}else if(popupBuyScene==5){
					ProductPurchaseManager.instance.BuyStage5();
					popupBuyScene = 5;
					popupBuyScreen = false;
				}else if(popupBuyScene==6){
					ProductPurchaseManager.instance.BuyStage6();
					popupBuyScene = 6;
					popupBuyScreen = false;
				}else if(popupBuyScene==7){
					ProductPurchaseManager.instance.BuyStage7();
					popupBuyScene = 7;
					popupBuyScreen = false;
				}else if(popupBuyScene==8){
					ProductPurchaseManager.instance.BuyStage8();
					popupBuyScene = 8;
					popupBuyScreen = false;
				}else if(popupBuyScene==9){
					ProductPurchaseManager.instance.BuyStage9();
					popupBuyScene = 9;
					popupBuyScreen = false;
				}else if(popupBuyScene==10){
					ProductPurchaseManager.instance.BuyStage10();
					popupBuyScene = 10;
					popupBuyScreen = false;
				}
			}
			// Only the flag is cleared, so popupBuyScene keeps its value until switchScene sets it
			// again.
			if (  GUILayout.Button ("No") ) {
				//escape and return to menu
				popupBuyScreen = false;
			}
			
			// End centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// End the group we started above. This is very important to remember!
			GUILayout.EndVertical();

			// End centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// End the group we started above. This is very important to remember!
			GUILayout.EndHorizontal();
			
			GUILayout.EndArea();

		}else if(unlockedAScene){//popup to start scene
			// Make a background area
			GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
			GUI.skin.box.fontSize = 25;
			GUI.skin.button.fontSize = 20;
			GUI.skin.button.fontStyle = FontStyle.Bold;
			
			// Make a horizontal layout
			GUILayout.BeginHorizontal();
			
			// Start centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// Make a group on the center of the screen
			GUILayout.BeginVertical();
			
			// Start centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// Shows the stage held in popupBuyScene, which is 2 unless switchScene has stored
			// another number in this menu instance.
			if(popupBuyScene==2){
				GUILayout.Box(stage2.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==3){
				GUILayout.Box(stage3.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==4){
				GUILayout.Box(stage4.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==5){
				GUILayout.Box(stage5.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==6){
				GUILayout.Box(stage6.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==7){
				GUILayout.Box(stage7.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==8){
				GUILayout.Box(stage8.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==9){
				GUILayout.Box(stage9.GetComponent<Image>().mainTexture);
			}
			if(popupBuyScene==10){
				GUILayout.Box(stage10.GetComponent<Image>().mainTexture);
			}
			GUILayout.Box("Stage "+popupBuyScene+" is Unlocked!!");
			
			// Add the buttons
			GUILayout.Space(15f);
			
			// Both flags are cleared before switchScene runs. switchScene checks the reached level
			// and the bought flag again, and it reopens the buy popup if neither check passes.
			if (  GUILayout.Button ("Play Now") ) {
				popupBuyScreen = false;
				unlockedAScene = false;
				switchScene(popupBuyScene);
			}
			// The flag is static and outlives scene loads, so it has to be cleared here or the
			// popup would return the next time the menu opens.
			if (  GUILayout.Button ("Play Later") ) {
				popupBuyScreen = false;
				unlockedAScene = false;
			}
			
			// End centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// End the group we started above. This is very important to remember!
			GUILayout.EndVertical();
			
			// End centering with Flexible Space
			GUILayout.FlexibleSpace();
			
			// End the group we started above. This is very important to remember!
			GUILayout.EndHorizontal();
			
			GUILayout.EndArea();
		}
	}

	// Use this for initialization
	void Start () {
		print("MainMenuStarted");
		// Time.timeScale is global, so this restores normal speed in case another scene left it
		// changed.
		Time.timeScale = 1f;
		print("MainMenuSet Time Scale");
		// The continue button works only once a stage has been saved, that is, when "stage" is
		// above 0.
		continueButton.GetComponent<Button>().enabled = getContinue();
		if(currentLevel()>0){
			continueStage = currentLevel();
		}

		// Logs the project's quality level names; the indices 0, 2 and 4 used below are positions
		// in this list.
		foreach (string qName in QualitySettings.names) {
			print(qName);
		}

		// All ten stage buttons are enabled here, so progress changes only the lock overlays
		// below.
		stage1.GetComponent<Button>().enabled = true;
		stage2.GetComponent<Button>().enabled = true;
		stage3.GetComponent<Button>().enabled = true;
		stage4.GetComponent<Button>().enabled = true;
		stage5.GetComponent<Button>().enabled = true;
		stage6.GetComponent<Button>().enabled = true;
		stage7.GetComponent<Button>().enabled = true;
		stage8.GetComponent<Button>().enabled = true;
		stage9.GetComponent<Button>().enabled = true;
		stage10.GetComponent<Button>().enabled = true;

		// Hides the lock for each stage up to the saved highest one; with "stage" = 4, locks 2, 3
		// and 4 are hidden.
		if(currentLevel()>=2){
			stage2.GetComponent<Button>().enabled = true;
			stageLock2.SetActive(false);
		}
		if(currentLevel()>=3){
			stage3.GetComponent<Button>().enabled = true;
			stageLock3.SetActive(false);
		}
		if(currentLevel()>=4){
			stage4.GetComponent<Button>().enabled = true;
			stageLock4.SetActive(false);
		}
		if(currentLevel()>=5){
			stage5.GetComponent<Button>().enabled = true;
			stageLock5.SetActive(false);
		}
		if(currentLevel()>=6){
			stage6.GetComponent<Button>().enabled = true;
			stageLock6.SetActive(false);
		}
		if(currentLevel()>=7){
			stage7.GetComponent<Button>().enabled = true;
			stageLock7.SetActive(false);
		}
		if(currentLevel()>=8){
			stage8.GetComponent<Button>().enabled = true;
			stageLock8.SetActive(false);
		}
		if(currentLevel()>=9){
			stage9.GetComponent<Button>().enabled = true;
			stageLock9.SetActive(false);
		}
		if(currentLevel()>=10){
			stage10.GetComponent<Button>().enabled = true;
			stageLock10.SetActive(false);
		}
		//quality initlize
		if(PlayerPrefs.GetInt("graphics") > 0){//if quality saved
			print("Initializing Graphics Saved");
			if(PlayerPrefs.GetInt("graphics") == 1){
				QualitySettings.SetQualityLevel(0);
				fast.GetComponent<Toggle>().isOn = true;
				beautiful.GetComponent<Toggle>().isOn = false;
				good.GetComponent<Toggle>().isOn = false;
			}else if(PlayerPrefs.GetInt("graphics") == 2){
				QualitySettings.SetQualityLevel(2);
				fast.GetComponent<Toggle>().isOn = false;
				good.GetComponent<Toggle>().isOn = true;
				beautiful.GetComponent<Toggle>().isOn = false;
			}else if(PlayerPrefs.GetInt("graphics") == 3){
				QualitySettings.SetQualityLevel(4);
				fast.GetComponent<Toggle>().isOn = false;
				good.GetComponent<Toggle>().isOn = false;
				beautiful.GetComponent<Toggle>().isOn = true;
			}
		}else{//if no savedata
			print("Initializing Graphics Fast");
			fast.GetComponent<Toggle>().isOn = true;
			beautiful.GetComponent<Toggle>().isOn = false;
			good.GetComponent<Toggle>().isOn = false;
		}

		//SettingsMenu
		if(PlayerPrefs.GetInt("sound") >= 1){
			print("Setting Audio-"+getAudio());
			// When the saved value is 2, getAudio also pauses the AudioListener.
			soundButton.GetComponent<Toggle>().isOn = getAudio();
		}else{//if no savedata
			soundButton.GetComponent<Toggle>().isOn = true;
		}
		// Uses the same coding as sound (1 on, 2 off), but an unsaved 0 shows the toggle off.
		if(PlayerPrefs.GetInt("difficulty") >= 1){
			print("Setting Difficulty-"+getDifficulty());
			difficultyButton.GetComponent<Toggle>().isOn = getDifficulty();
		}else{//if no savedata
			difficultyButton.GetComponent<Toggle>().isOn = false;
		}
		// setMusic stores 0.05 for a zero slider, so a saved volume is always above 0 and 0 here
		// means nothing was saved. In that case a volume of 1 is stored and applied to the Main
		// Camera's AudioSource.
		if(PlayerPrefs.GetFloat("music") > 0){
			print("Setting Music-"+getMusic());
			musicButton.GetComponent<Slider>().value = getMusic();
			print("showing ads");
			// An ad is shown at start only when a music volume was already saved.
			Advertisement.Show();
		}else{
			musicButton.GetComponent<Slider>().value = 1;
			PlayerPrefs.SetFloat("music",1f);
			GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music");
		}

	}

	/// <summary>
	/// Each panel method turns on one panel and turns off the other two; only showLevelSelection
	/// touches levelSwipe.
	/// </summary>
	public void showOptionsMenu(){
		print("Options Selected");
		optionsMenu.SetActive(true);
		mainMenu.SetActive(false);
		levelSelection.SetActive(false);
	}

	public void showLevelSelection(){
		print("Levels Selected");
		levelSwipe.SetActive(true);
		levelSelection.SetActive(true);
		mainMenu.SetActive(false);
		optionsMenu.SetActive(false);
	}

	public void showMainMenu(){
		print("MainMenu Selected");
		mainMenu.SetActive(true);
		optionsMenu.SetActive(false);
		levelSelection.SetActive(false);
	}

	/// <summary>
	/// Does nothing unless the toggle is on; it then saves and applies the level and turns the
	/// other two toggles off, so one choice stays selected. The Good and Beautiful handlers follow
	/// the same pattern.
	/// </summary>
	public void setGraphicsFast(GameObject toggle){
		if(toggle.GetComponent<Toggle>().isOn){
			print("Setting Graphics to Fast-"+toggle.GetComponent<Toggle>().isOn);
			PlayerPrefs.SetInt("graphics",1);
			QualitySettings.SetQualityLevel(0);
			good.GetComponent<Toggle>().isOn=false;
			beautiful.GetComponent<Toggle>().isOn=false;
		}
	}

	public void setGraphicsGood(GameObject toggle){
		if(toggle.GetComponent<Toggle>().isOn){
			print("Setting Graphics to Good-"+toggle.GetComponent<Toggle>().isOn);
			PlayerPrefs.SetInt("graphics",2);
			QualitySettings.SetQualityLevel(2);
			fast.GetComponent<Toggle>().isOn=false;
			beautiful.GetComponent<Toggle>().isOn=false;
		}
	}

	public void setGraphicsBeautiful(GameObject toggle){
		if(toggle.GetComponent<Toggle>().isOn){
			print("Setting Graphics to Beautiful-"+toggle.GetComponent<Toggle>().isOn);
			PlayerPrefs.SetInt("graphics",3);
			QualitySettings.SetQualityLevel(4);
			fast.GetComponent<Toggle>().isOn=false;
			good.GetComponent<Toggle>().isOn=false;
		}
	}
	// Update is called once per frame
	void Update () {
		// Runs every frame: it rereads the bought flags for stages 2 to 10 and hides the lock of
		// each bought stage, so a purchase made while the menu is open shows without a reload.
		if(getBoughtStage(2)){
			//make level button active
			stage2.GetComponent<Button>().enabled = true;
			stageLock2.SetActive(false);
		}
		if(getBoughtStage(3)){
			//make level button active
			stage3.GetComponent<Button>().enabled = true;
			stageLock3.SetActive(false);
		}
		if(getBoughtStage(4)){
			//make level button active
			stage4.GetComponent<Button>().enabled = true;
			stageLock4.SetActive(false);
		}
		if(getBoughtStage(5)){
			//make level button active
			stage5.GetComponent<Button>().enabled = true;
			stageLock5.SetActive(false);
		}
		if(getBoughtStage(6)){
			//make level button active
			stage6.GetComponent<Button>().enabled = true;
			stageLock6.SetActive(false);
		}
		if(getBoughtStage(7)){
			//make level button active
			stage7.GetComponent<Button>().enabled = true;
			stageLock7.SetActive(false);
		}
		if(getBoughtStage(8)){
			//make level button active
			stage8.GetComponent<Button>().enabled = true;
			stageLock8.SetActive(false);
		}
		if(getBoughtStage(9)){
			//make level button active
			stage9.GetComponent<Button>().enabled = true;
			stageLock9.SetActive(false);
		}
		if(getBoughtStage(10)){
			//make level button active
			stage10.GetComponent<Button>().enabled = true;
			stageLock10.SetActive(false);
		}
		// IsReady is polled each frame until the "video" placement is ready, and adsShown then
		// stops it from showing again.
		if(!adsShown && Advertisement.IsReady("video")){
			adsShown = true;
			Advertisement.Show("video");
		}
	}


	/// <summary>
	/// Stores 1 for on and 2 for off and never 0, so Start can tell a saved "off" apart from no
	/// saved value.
	/// </summary>
	public void setAudio(GameObject check){
		print("Setting Audio to "+check.GetComponent<Toggle>().isOn);
		if(!check.GetComponent<Toggle>().isOn){
			AudioListener.pause = true;
			PlayerPrefs.SetInt("sound",2);
		}
		else{
			AudioListener.pause = false;
			PlayerPrefs.SetInt("sound",1);
		}
	}

	/// <summary>
	/// Any value other than 1 counts as off, including an unsaved 0, and in that case all audio is
	/// paused as a side effect.
	/// </summary>
	public bool getAudio(){
		if(PlayerPrefs.GetInt("sound")==1){
			return true;
		}
		AudioListener.pause = true;
		return false;
	}

	/// <summary>
	/// Uses the same 1 and 2 coding as setAudio, so 0 still means unsaved.
	/// </summary>
	public void setDifficulty(GameObject check){
		print("Setting Difficulty to "+check.GetComponent<Toggle>().isOn);
		if(!check.GetComponent<Toggle>().isOn){
			PlayerPrefs.SetInt("difficulty",2);
		}
		else{
			PlayerPrefs.SetInt("difficulty",1);
		}
	}
	
	public bool getDifficulty(){
		if(PlayerPrefs.GetInt("difficulty")==1){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stage 1 always loads. Any other stage loads if it has been reached or bought; otherwise the
	/// buy popup opens for it. For example, with "stage" = 3, switchScene(5) loads only if "stage5"
	/// is 1.
	/// </summary>
	public void switchScene (int scene){
		print ("Continuing");
		if(scene==1){//central canteen
			LoadingScreenManager.LoadScene (scene);
		}else if(currentLevel()>=scene){//if has reached that level show scene
			LoadingScreenManager.LoadScene (scene);
		}else if(getBoughtStage(scene)){//if has bought this stage show scene
			LoadingScreenManager.LoadScene (scene);
		}else{
			popupBuyScene = scene;
			popupBuyScreen=true;
		}
	}

	/// <summary>
	/// The key is "stage" followed by the number, for example "stage7", and only the value 1 counts
	/// as bought.
	/// </summary>
	public bool getBoughtStage(int scene){
		if(PlayerPrefs.GetInt("stage"+scene)==1){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Loads the saved stage, or stage 1 when no stage is saved.
	/// </summary>
	public void onContinueScene (string scene){
		print ("switching");
		if(PlayerPrefs.GetInt("stage")>0){
			LoadingScreenManager.LoadScene (PlayerPrefs.GetInt("stage"));
		}else{
			LoadingScreenManager.LoadScene (1);
		}
	}

	/// <summary>
	/// A zero slider is stored as 0.05, which keeps the saved value above 0 so Start treats it as
	/// saved. The camera's AudioSource gets the stored value, so it never reaches zero through this
	/// method.
	/// </summary>
	public void setMusic(GameObject slider){
		print("Setting Music to "+slider.GetComponent<Slider>().value);
		if(slider.GetComponent<Slider>().value==0f){
			PlayerPrefs.SetFloat("music",0.05f);
		}else{
			PlayerPrefs.SetFloat("music",slider.GetComponent<Slider>().value);
		}
		GameObject.Find("Main Camera").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("music");
	}

	public float getMusic(){
		return PlayerPrefs.GetFloat("music");
	}

	/// <summary>
	/// Returns true exactly when a stage has been saved, the same test onContinueScene uses.
	/// </summary>
	public bool getContinue(){
		if(PlayerPrefs.GetInt("stage")>0){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns 0 when nothing is saved, which the callers treat as no progress.
	/// </summary>
	public int currentLevel(){
		return PlayerPrefs.GetInt("stage");
	}

	/// <summary>
	/// Opens the game's store listing through Application.OpenURL.
	/// </summary>
	public void leaveReview(){
		Application.OpenURL("market://details?id=com.examplestudio.SpaceSurferGirlFighter");
	}
}
