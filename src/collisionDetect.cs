/*
 * Reacts to the hero's collisions by matching the other object's name, with no tag or layer
 * checks. OnCollisionEnter applies damage and the hurt sound through the makeRun component on
 * hero, calls landed while jumping, and switches box colliders and rotation limits by ground type.
 * It also starts meteor coroutines on lava rocks and ends the stage on StageCompleted.
 * OnCollisionExit clears the wall, lava, slope and fight-ground state. Hazard branches are skipped
 * once playerDead is set, and the animator and explosion template come from geru3dJump.
 */
using UnityEngine;
using System.Collections;

public class collisionDetect : MonoBehaviour {

	public GameObject geru3dJump;
	public GameObject geru3dJumpLand;
	public GameObject rock;
	public GameObject rock2;
	public GameObject meteoreShower;
	public GameObject hero;
	/// <summary>
	/// Set when StageCompleted is handled, so a second contact cannot replay the victory.
	/// </summary>
	bool gameFinished;
	/// <summary>
	/// movingInLava and movingInLava2 let each rock start its ride and meteors only on the first
	/// landing; nothing in this class resets them.
	/// </summary>
	bool movingInLava;
	bool movingInLava2;
	void Start () {
	
	}//function Start

	// function Update ()
	void Update()
	{
	
	}//function Update
	// function OnCollisionEnter (col : Collision)
	void OnCollisionEnter (Collision col)
	{
		// fallingNextStage is hidden on contact, so it triggers once, starting the falling jump
		// and one delayed meteor shower.
		if (col.gameObject.name == "fallingNextStage" && !hero.GetComponent<makeRun>().playerDead)
		{
			print("Next Stage");
			col.gameObject.SetActive(false);
			onJumpEvent();
			StartCoroutine(SpawnMeteor());
		}//if

		if (col.gameObject.name == "movingRock" && !movingInLava && !hero.GetComponent<makeRun>().playerDead)
		{
			movingInLava = true;
			print("Landed");
			hero.GetComponent<makeRun>().landed();
			// Stopping first clears any clip already playing before RockOnLavaMoving starts.
			rock.GetComponent<Animation>().Stop();
			rock.GetComponent<Animation>().Play("RockOnLavaMoving");
			StartCoroutine(SpawnMeteor());

		}//if

		if (col.gameObject.name == "movingRock2" && !movingInLava2 && !hero.GetComponent<makeRun>().playerDead)
		{
			movingInLava2 = true;
			print("Landed");
			hero.GetComponent<makeRun>().landed();
			rock2.GetComponent<Animation>().Stop();
			rock2.GetComponent<Animation>().Play("RockOnLavaMoving");
			StartCoroutine(SpawnMeteor());
			// Two coroutines with separate random delays, so this rock can bring two showers.
			StartCoroutine(SpawnMeteor());
		}//if

		if (col.gameObject.name == "lavarock" && !hero.GetComponent<makeRun>().playerDead)
		{
			print("Saved");			
			StartCoroutine(SpawnMeteor());
		}//if

		// Lava and the meteor clone hurt only while the hero is alive.
		if ((col.gameObject.name == "Lava_diffuse" || col.gameObject.name == "Meteor(Clone)") && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			// OnCollisionEnter fires once per new contact, so staying on lava costs 35 only once;
			// heroTouchingLava holds until OnCollisionExit clears it.
			hero.GetComponent<makeRun>().heroHealth -= 35;
			hero.GetComponent<makeRun>().heroTouchingLava = true;
		}//if

		// The next block is an else-if, so a "Fire(Clone)" hit costs 25 once.
		if (col.gameObject.name == "Fire(Clone)" && !hero.GetComponent<makeRun>().playerDead)
		{
			// characterActions.Start hides the Explosion template, so the clone is inactive until
			// enabled here and is destroyed after two seconds.
			GameObject explosion = Instantiate(geru3dJump.GetComponent<characterActions>().Explosion, transform.position, Quaternion.identity);
			explosion.SetActive(true);
			Destroy(explosion, 2f);
			geru3dJump.GetComponent<Animator>().Play("gothit");
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			hero.GetComponent<makeRun>().heroHealth -= 25;
			hero.GetComponent<makeRun>().heroTouchingLava = true;
		}//if
		
		// Fire, its clone and the cannon hurt only while the hero is alive.
		else if ((col.gameObject.name == "Fire" ||col.gameObject.name == "Fire(Clone)"|| col.gameObject.name == "Cannon") && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			hero.GetComponent<makeRun>().heroHealth -= 25;
			hero.GetComponent<makeRun>().heroTouchingLava = true;
		}//if

		// Shuriken01, Obstacle, Barrier and SawBlade form one else-if chain, so a contact matches
		// at most one; with 100 health, Obstacle's 101 leaves -1.
		if (col.gameObject.name == "Shuriken01" && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			hero.GetComponent<makeRun>().heroHealth -= 100;
		}//if
		else if (col.gameObject.name == "Obstacle" && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();			
			hero.GetComponent<makeRun>().heroHealth -= 101;
			GameObject explosion = Instantiate(geru3dJump.GetComponent<characterActions>().Explosion, transform.position, Quaternion.identity);
			explosion.SetActive(true);
			Destroy(explosion, 2f);
		}//elseif
		else if (col.gameObject.name == "Barrier" && !hero.GetComponent<makeRun>().playerDead)
		{
			print("Dead");
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			hero.GetComponent<makeRun>().heroHealth -= 101;
			
			// Only Barrier handles death here: health is clamped to 0, flags reset and the active
			// scene reloads by name, e.g. 80 - 101 = -21, clamped to 0.
			if (hero.GetComponent<makeRun>().heroHealth <= 0)
			{
				hero.GetComponent<makeRun>().heroHealth = 0;
				hero.GetComponent<makeRun>().gotHit = false;
				geru3dJump.GetComponent<characterActions>().powerThrown = false;
				hero.GetComponent<makeRun>().jumping = false;
				hero.GetComponent<makeRun>().isLanding = false;
				hero.GetComponent<makeRun>().hasLanded = false;
				hero.GetComponent<makeRun>().throwingPower = false;
				hero.GetComponent<makeRun>().doubleJump = false;
				hero.GetComponent<makeRun>().touchedWall = false;	
				hero.GetComponent<makeRun>().touchedWall = true;
				UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			}//if
		}//elseif 

		else if (col.gameObject.name == "SawBlade" && !hero.GetComponent<makeRun>().playerDead)
		{
			print("Dead");
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			hero.GetComponent<makeRun>().heroHealth -= 100;
		}//elseif

		
		if ( col.gameObject.name == "wall" )
		{
			print("TouchingWall");
			
			
		}//if
		// Any listed name ends a jump through landed, including hazards and walls, so touching
		// them in the air counts as landing.
		if (hero.GetComponent<makeRun>().jumping)
		{
			
			if (col.gameObject.name == "ground" || col.gameObject.name == "slopeGround" || col.gameObject.name == "fightGround" || col.gameObject.name == "hittable" || col.gameObject.name == "GameObject" || col.gameObject.name == "Lava_diffuse" || col.gameObject.name == "lavarock" || col.gameObject.name == "Fire" || col.gameObject.name == "Cannon" || col.gameObject.name == "Obstacle" || col.gameObject.name == "wall" || col.gameObject.name == "movingRock2" || col.gameObject.name == "movingRock")
			{
				print("Landed");
				hero.GetComponent<makeRun>().landed();
				
				
			}//if
		}//if
		if (col.gameObject.name == "fightGround")
		{
			hero.GetComponent<makeRun>().characterOnFightGround = true;
			// With two or more box colliders, index 0 is enabled and index 1 disabled, in the
			// order GetComponents returns them.
			BoxCollider[] bc = hero.GetComponents<BoxCollider>();
			if (bc.Length > 1)
			{
				bc[1].enabled = false;
				bc[0].enabled = true;
			}//if
			
		}//if
		if (col.gameObject.name == "ground")
		{
			hero.GetComponent<makeRun>().characterOnFightGround = false;
			Rigidbody rb = hero.GetComponent<Rigidbody>();
			// Flat ground frees rotation about Y only, and the rotation keeps its y and w
			// components while x and z are set to zero.
			rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
			hero.GetComponent<makeRun>().transform.rotation = new Quaternion(0,hero.GetComponent<makeRun>().transform.rotation.y,0,hero.GetComponent<makeRun>().transform.rotation.w);
			BoxCollider[] bc = hero.GetComponents<BoxCollider>();
			if (bc.Length > 1)
			{
				bc[1].enabled = false;
				bc[0].enabled = true;
			}//if
			
		}//if
		// TargetMagic and the sword are disabled on contact so each hits once, setting gotHit and
		// playing gothit; TargetMagic costs 25, the sword 30.
		if (col.gameObject.name == "TargetMagic" && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			col.gameObject.SetActive(false);
			hero.GetComponent<makeRun>().gotHit = true;
			geru3dJump.GetComponent<Animator>().Play("gothit");
			hero.GetComponent<makeRun>().heroHealth -= 25;
		}//if

		if (col.gameObject.name == "2Handed-Sword" && !hero.GetComponent<makeRun>().playerDead)
		{
			hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().gotHurt;
			hero.GetComponent<makeRun>().audio.Play();
			col.gameObject.SetActive(false);
			hero.GetComponent<makeRun>().gotHit = true;
			geru3dJump.GetComponent<Animator>().Play("gothit");
			hero.GetComponent<makeRun>().heroHealth -= 30;
		}//if
		
		if (col.gameObject.name == "StageCompleted" && !gameFinished)
		{
			// Same win test as characterActions.finishedStage, but no scene loads: the hero's box
			// collider is disabled, its body made kinematic, and the victory sound replaces the
			// camera's music.
			if (hero.GetComponent<makeRun>().countKill >= hero.GetComponent<makeRun>().totalEnemy && hero.GetComponent<makeRun>().totalEnemy > 0 && hero.GetComponent<makeRun>().textSuggestionFinish != null)
			{

				// At stage 10 nothing is saved; otherwise stageValue + 1 goes to the "stage" key,
				// e.g. 4 after stage 3.
				if (hero.GetComponent<makeRun>().stageValue == 10)
				{
					hero.GetComponent<makeRun>().gameOver = true;
					hero.GetComponent<makeRun>().victoryBlast.SetActive(true);

					geru3dJump.GetComponent<Animator>().Play("victory");
					col.gameObject.SetActive (false);
					gameFinished =  true;
					hero.GetComponent<BoxCollider>().enabled =  false;
					hero.GetComponent<Rigidbody>().isKinematic = true;
					hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().won;
					hero.GetComponent<makeRun>().audio.Play();	
					
					GameObject.Find("Main Camera").GetComponent<AudioSource>().Stop();
				
				}//if
				else
				{
					hero.GetComponent<makeRun>().gameOver = true;
					hero.GetComponent<makeRun>().victoryBlast.SetActive(true);
					
					PlayerPrefs.SetInt ("stage", hero.GetComponent<makeRun>().stageValue+1);
					geru3dJump.GetComponent<Animator>().Play("victory");
					col.gameObject.SetActive (false);
					gameFinished =  true;
					hero.GetComponent<BoxCollider>().enabled =  false;
					hero.GetComponent<Rigidbody>().isKinematic = true;
					hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().won;
					hero.GetComponent<makeRun>().audio.Play();	
					

					GameObject.Find("Main Camera").GetComponent<AudioSource>().Stop();


				}//else
			}//if

			// Without textSuggestionFinish the kill requirement is skipped, and contact alone ends
			// the stage.
			if (hero.GetComponent<makeRun>().textSuggestionFinish == null)
			{
				hero.GetComponent<makeRun>().gameOver = true;
				hero.GetComponent<makeRun>().victoryBlast.SetActive(true);

				col.gameObject.SetActive (false);
				PlayerPrefs.SetInt ("stage", hero.GetComponent<makeRun>().stageValue+1);
				geru3dJump.GetComponent<Animator>().Play("victory");
				gameFinished = true;
				hero.GetComponent<BoxCollider>().enabled =  false;
				hero.GetComponent<Rigidbody>().isKinematic = true;
				
				hero.GetComponent<makeRun>().audio.clip = hero.GetComponent<makeRun>().won;
				hero.GetComponent<makeRun>().audio.Play();	
				
				GameObject.Find("Main Camera").GetComponent<AudioSource>().Stop();
			}//if
		}//if
		// onSlope stays true until OnCollisionExit with slopeGround clears it.
		if (col.gameObject.name == "slopeGround")
		{
			hero.GetComponent<makeRun>().onSlope = true;
		}//if
		
	}//OnCollisionEnter
	

	// function OnCollisionExit (col : Collision)
	void OnCollisionExit(Collision col)
	{
		if (col.gameObject.name == "fightGround")
		{
			hero.GetComponent<makeRun>().characterOnFightGround = false;
		
		}//if

		if ( col.gameObject.name == "wall" )
		{
			print("TouchingWall");
			
			hero.GetComponent<makeRun>().touchedWall = false;
		}//if

		// Clears heroTouchingLava when the hero leaves lava, a meteor, fire or a cannon.
		if (col.gameObject.name == "Lava_diffuse" || col.gameObject.name == "Meteor(Clone)" || col.gameObject.name == "Fire" || col.gameObject.name == "Fire(Clone)" || col.gameObject.name == "Cannon" )
		{
			hero.GetComponent<makeRun>().heroTouchingLava = false;
			
		}//if

		if (col.gameObject.name == "slopeGround")
		{
			hero.GetComponent<makeRun>().onSlope = false;
			Rigidbody rb = hero.GetComponent<Rigidbody>();
			// Leaving a slope freezes all rotation, stricter than the X and Z freeze set on
			// ground.
			rb.constraints = RigidbodyConstraints.FreezeRotation;
			BoxCollider[] bc = hero.GetComponents<BoxCollider>();
			bc[1].enabled = false;
			bc[0].enabled = true;
		}//if
	}//OnCollisionExit

	// function onJumpEvent ()
	public void onJumpEvent ()
	{
		
		print("Moving Right");
		// Setting jumping makes the next ground contact call landed; both jet boots' particles and
		// trails are turned on for the fall.
		hero.GetComponent<makeRun>().jumping = true;
		geru3dJump.GetComponent<Animator>().Play("falling");
		hero.GetComponent<makeRun>().heroTouchingLava = false;

		hero.GetComponent<makeRun>().jetBoot1.SetActive(true);
		hero.GetComponent<makeRun>().jetBoot2.SetActive(true);
		hero.GetComponent<makeRun>().jetBoot1.GetComponent<ParticleSystem>().enableEmission = true;
		hero.GetComponent<makeRun>().jetBoot2.GetComponent<ParticleSystem>().enableEmission = true;
		hero.GetComponent<makeRun>().trailLeft.GetComponent<TrailRenderer>().enabled = true;
		hero.GetComponent<makeRun>().trailRight.GetComponent<TrailRenderer>().enabled = true;
	}//onJumpEvent
	// function SpawnMeteor ()
	IEnumerator SpawnMeteor ()
	{
		// wait random amount of seconds
		var delay = UnityEngine.Random.Range(0.0f, 10.0f);

		// The delay falls between 0 and 10 seconds, so showers from several coroutines arrive
		// independently.
		yield return new WaitForSeconds(delay);
		
		// The clone copies the template's position and rotation and is activated, so the template
		// itself can stay hidden.
		var obj = Instantiate(meteoreShower);
		obj.transform.position = meteoreShower.transform.position;
		obj.transform.rotation = meteoreShower.transform.rotation;
		
		obj.SetActive(true);
	}//SpawnMeteor()

}//classcollisionDetect
