/*
 * Drives the hero's power attack, melee hit objects, sound effects and stage exit. Start hides
 * every effect and hit object. generatePower shows the aura, and throwPower fires a cloned ball
 * and opens a short fastAttack window that Update closes. powerOver and DoneHit clear the power
 * flags; DoneHit also clears the movement flags on hero's makeRun component. Each Activate method
 * enables one hit object and disables the other three, and attackDone or any Deactivate turns all
 * four off. finishedStage chooses the next scene from makeRun's kill count and stage number.
 */
using UnityEngine;

public class characterActions : MonoBehaviour {

	public GameObject powerMain1;
	public GameObject powerMain2;
	public GameObject powerBall;
	public GameObject hero;
	public GameObject Explosion;
	public AudioClip step1;
	public AudioClip step2;
	public AudioClip punch;
	public AudioClip kick1;
	public AudioClip kick2;
	public AudioClip auraPower;
	public AudioClip jetShoes;
	public AudioSource soundEffects;
	public bool  powerThrown;

	private int fastAttackCounter;
	public bool fastAttack;
	public bool attacking;
	public GameObject punchRigid;
	public GameObject punch2Rigid;
	public GameObject kick1Rigid;
	public GameObject kick2Rigid;

	void  Start (){
		// Effect and hit objects start hidden, so nothing shows or collides until a power or
		// attack method enables it.
		Explosion.SetActive(false);
		powerMain1.SetActive(false);
		powerMain2.SetActive(false);
		powerBall.SetActive(false);
		punchRigid.SetActive(false);
		kick1Rigid.SetActive(false);
		kick2Rigid.SetActive(false);
		punch2Rigid.SetActive(false);
		
	}//eventFunction

	void  Update (){
		// Post-increment compares the old value, so fastAttack clears about 32 frames after
		// throwPower resets fastAttackCounter; the timing depends on frame rate, not seconds.
		if (fastAttackCounter++ > 30)
		{
			fastAttackCounter = 0;
			fastAttack = false;
		}

	}//eventFunction
	
	
	//function generatePower()
	public void generatePower ()
	{
		
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = auraPower;
		soundEffects.Play();
		// Both aura objects are shown here; throwPower later hides powerMain1 and powerOver hides
		// powerMain2.
		powerMain1.SetActive (true);
		powerMain2.SetActive (true);	
		
		
	}//function generatePower

	
	//function throwPower()
	public void throwPower ()
	{
		
		powerMain2.SetActive (true);	
		powerMain1.SetActive (false);
		// powerBall is enabled before cloning so the copy starts active; it is hidden again right
		// after, leaving only the clone in flight.
		powerBall.SetActive (true);
	
		
		GameObject power = Instantiate(powerBall, powerBall.transform.position, Quaternion.identity);
		power.GetComponent<Rigidbody>().AddRelativeForce(transform.forward * 1200, ForceMode.Impulse);
		// The clone is destroyed five seconds after the throw whether or not it has hit anything.
		Destroy(power, 5);
		powerBall.SetActive (false);
		// Resetting the counter restarts the window Update measures, so a second throw inside it
		// extends fastAttack.
		fastAttackCounter = 0;
		fastAttack = true;
	}//function throwPower

	public void DoneHit ()
	{
		// Clears the hit, jump, landing, power, double-jump and wall flags on makeRun so movement
		// and attacks can start again.
		hero.GetComponent<makeRun>().gotHit = false;
		powerThrown = false;
		hero.GetComponent<makeRun>().jumping = false;
		hero.GetComponent<makeRun>().isLanding = false;
		hero.GetComponent<makeRun>().hasLanded = false;
		hero.GetComponent<makeRun>().throwingPower = false;
		hero.GetComponent<makeRun>().doubleJump = false;
		hero.GetComponent<makeRun>().touchedWall = false;
		powerBall.SetActive(false);
		powerMain1.SetActive(false);

	}//function DoneHit

	public void powerOver ()
	{
		// powerThrown stays true until DoneHit clears it.
		powerThrown = true;
		powerMain2.SetActive(false);

	}//function powerOver
	#region audio 
	public void playStep1 ()
	{
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = step2;
		soundEffects.Play();
		
	}//function playStep1

	public void playStep2 ()
	{
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = step1;
		soundEffects.Play();
		
	}//function playStep2

	public void playJump ()
	{
		
		
	}//function playJump
	#endregion audio

	public void playKick1 ()
	{
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = kick1;
		soundEffects.Play();
	}//function playKick1

	public void playKick2 ()
	{
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = kick2;
		soundEffects.Play();
	}//function playKick2

	public void playPunch ()
	{
		soundEffects.volume = 0.8f;
		soundEffects.loop = false;
		soundEffects.clip = punch;
		soundEffects.Play();
		
	}//function playPunch


	#region animations
	public void attackDone ()
	{
		kick2Rigid.SetActive(false);
		kick1Rigid.SetActive(false);
		punchRigid.SetActive(false);
		punch2Rigid.SetActive(false);

		attacking = false;
	}//function attackDone

	public void punchActivate ()
	{
		// Enabling one hit object while disabling the rest keeps a single attack collider live
		// even if activate calls overlap.
		punchRigid.SetActive(true);

		kick1Rigid.SetActive(false);
		kick2Rigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function punchActivate

	public void punchDeactivate ()
	{
		punchRigid.SetActive(false);

		kick1Rigid.SetActive(false);
		kick2Rigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function punchDeactivate

	public void punch2Deactivate ()
	{
		punch2Rigid.SetActive(false);

		punchRigid.SetActive(false);
		kick1Rigid.SetActive(false);
		kick2Rigid.SetActive(false);
	}//function punch2Deactivate

	public void punch2Activate ()
	{
		punch2Rigid.SetActive(true);

		punchRigid.SetActive(false);
		kick1Rigid.SetActive(false);
		kick2Rigid.SetActive(false);
	}//function punch2Activate

	public void kick1Activate ()
	{
		kick1Rigid.SetActive(true);

		kick2Rigid.SetActive(false);
		punchRigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function kick1Activate

	public void kick1Deactivate ()
	{
		kick1Rigid.SetActive(false);

		kick2Rigid.SetActive(false);
		punchRigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function kick1Deactivate

	public void kick2Activate ()
	{
		kick2Rigid.SetActive(true);

		kick1Rigid.SetActive(false);
		punchRigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function kick2Activate

	public void kick2Deactivate ()
	{
		kick2Rigid.SetActive(false);

		kick1Rigid.SetActive(false);
		punchRigid.SetActive(false);
		punch2Rigid.SetActive(false);
	}//function kick2Deactivate
	#endregion animations
	
	// function finishedStage ()
	public void finishedStage ()
	{
		

		// Advances only when every enemy is killed, at least one existed and textSuggestionFinish
		// is set, e.g. countKill 5 with totalEnemy 5; with totalEnemy 0 this branch never runs.
		if (hero.GetComponent<makeRun>().countKill >= hero.GetComponent<makeRun>().totalEnemy && hero.GetComponent<makeRun>().totalEnemy > 0 && hero.GetComponent<makeRun>().textSuggestionFinish != null)
		{

			// Stage 10 is treated as the last and loads GameOver instead of stage 11.
			if (hero.GetComponent<makeRun>().stageValue == 10)
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene ("GameOver");
			}//if
			else
			{
				// Loads stageValue + 1, e.g. stage 3 loads 4; unlike the branch below, nothing is
				// saved to PlayerPrefs here.
				LoadingScreenManager.LoadScene(hero.GetComponent<makeRun>().stageValue + 1);
			}//else
		}//if

		// A null textSuggestionFinish skips the kill check, saves the next stage under "stage" and
		// loads it.
		if (hero.GetComponent<makeRun>().textSuggestionFinish == null)
		{
			PlayerPrefs.SetInt ("stage", hero.GetComponent<makeRun>().stageValue+1);
			LoadingScreenManager.LoadScene (hero.GetComponent<makeRun>().stageValue + 1);
		}//if

	}//function finishedStage

}//classCharacterActions
