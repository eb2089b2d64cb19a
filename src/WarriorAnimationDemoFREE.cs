/*
 * Runs an enemy fighter that reacts to a player object, `target`, whose makeRun component reports
 * whether the player is on the fight ground. Each frame while the player is within range (25 units
 * when aggressive, 15 otherwise), the enemy plays a discovery sound once, turns to face the
 * player, counts frames, and starts an attack every delayReaction + 2 frames. Between attacks it
 * can run toward the player. Collisions with the player's attack objects, matched by name, cost
 * health. When health reaches zero the enemy adds a kill to the player's counter and removes
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;


public class WarriorAnimationDemoFREE : MonoBehaviour
{

	public Animator animator;
	Vector3 inputVec;
	float rotationSpeed = 30f;
	Vector3 targetDirection;
	/// <summary>
	/// The player object. Its makeRun component supplies characterOnFightGround, stageValue and
	/// countKill.
	/// </summary>
	public GameObject target;
	public GameObject lightning;
	public GameObject lightTarget;
	public GameObject lightEmitter;
	public GameObject deadExplode;
	public GameObject magician;
	/// <summary>
	/// Hits cost fist 20, kick1 40, kick2 40 and ErekiBallLeft 50. For example, 100 - 40 - 40 - 20
	/// reaches 0, so two kick1 hits and one fist defeat the enemy.
	/// </summary>
	private int health = 100;
	public Warrior warrior;
	public GameObject Explosion;
	float count;
	FadeInOut fio;


	// Use this for initialization
	public void Start()
	{
		// Scene template that is cloned at each melee hit position in OnCollisionEnter.
		hitEffect = GameObject.Find("skillAttack2");

		if (warrior == Warrior.Mage) lightning.SetActive(false);

		// Difficulty 1 starts the enemy in aggressive mode, which widens the detection radius in
		// Update from 15 to 25 units.
		if (PlayerPrefs.GetInt("difficulty") == 1)
		{
			aggressive = true;
		}

		// lightTarget stays hidden until onFound, activateSword or hitLightning shows it.
		lightTarget.SetActive(false);

		AnimationEvent eventStrikeL = new AnimationEvent();
		eventStrikeL.functionName = "hitLightning";
		//60 frames sec = desired frame / 60
		eventStrikeL.time = 10.2f / 60;
	}

	/// <summary>
	/// Counts frames spent in range. It is not reset when the player leaves, so progress toward the
	/// next attack carries over.
	/// </summary>
	int counter = 0;
	public int delayReaction = 180;

	public enum Warrior
	{
		Karate, Ninja, Brute, Sorceress, Knight, Mage, Archer, TwoHanded, Swordsman, Spearman, Hammer, Crossbow
	}

	// Update is called once per frame
	void Update()
	{
		// All behaviour waits until the player's makeRun reports it is on the fight ground.
		if (target.GetComponent<makeRun>().characterOnFightGround)
		{
			float distance = Vector3.Distance(target.transform.position, transform.position);
			if (aggressive)
			{
				if (distance < 25 && isActiveAndEnabled)
				{
					// Together with the reset in the else branch, this plays discoveredPlayer only
					// on the first frame after the player enters range.
					if (discovered == false)
					{
						audio.clip = discoveredPlayer;
						audio.Play();
					}
					
					discovered = true;
					this.transform.LookAt(target.transform);
					target.transform.LookAt(target.transform);

					// The post-increment compares the old value. With delayReaction 180, the check
					// first passes when counter was 181, so an attack fires on the 182nd in-range
					// frame and then every 182 frames after the reset.
					if (counter++ > delayReaction)
					{
						counter = 0;
						onFound();
					}
					else if (target.GetComponent<makeRun>().stageValue == 10 && distance > 6)
					{
						// normalizedTime above 1 means the current state has played through at
						// least once. This keeps Run from cutting into an attack. MoveTowards
						// moves at most 5 units per qualifying frame and never overshoots the
						// player.
						if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f &&
									!animator.IsInTransition(0))
						{
							animator.Play("Run");
							transform.position =
							Vector3.MoveTowards(transform.position, target.transform.position, 5);
						}
					}
				}
				else
				{
					discovered = false;
				}
			}
			else if (distance < 15 && isActiveAndEnabled)
			{
				if (discovered == false)
				{
					audio.clip = discoveredPlayer;
					audio.Play();
				}

				discovered = true;
				this.transform.LookAt(target.transform);
				target.transform.LookAt(target.transform);

				if (counter++ > delayReaction)
				{
					counter = 0;
					onFound();
				}
				else if (target.GetComponent<makeRun>().stageValue == 10 && distance > 6)
				{
					if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f &&
						!animator.IsInTransition(0))
					{
						animator.Play("Run");
						transform.position =
						Vector3.MoveTowards(transform.position, target.transform.position, 5);
					}
				}
			}
			else
			{
				discovered = false;
			}
		}
	}

	/// <summary>
	/// Mage only. It puts lightTarget at the emitter, aims both at the player, then slerps from the
	/// player's position with t = deltaTime * 0.2. At 60 fps t is about 0.003, so lightTarget ends
	/// up almost exactly on the player.
	/// </summary>
	public void hitLightning()
	{
		if (warrior == Warrior.Mage && lightning != null)
		{
			lightTarget.SetActive(true);
			lightTarget.transform.position = lightEmitter.transform.position;
			lightTarget.transform.rotation = lightEmitter.transform.rotation;

			lightning.SetActive(true);
			lightTarget.SetActive(true);
			lightTarget.transform.LookAt(target.transform.position);
			lightEmitter.transform.LookAt(target.transform.position);
			lightTarget.transform.position = Vector3.Slerp(target.transform.position, lightTarget.transform.position, Time.deltaTime * 0.2f);
		}
	}

	public void activateSword()
	{
		lightTarget.SetActive(true);
	}

	public void deactivateSword()
	{
		lightTarget.SetActive(false);
	}

	public void doneHitting()
	{
		if (lightning != null) lightning.SetActive(false);
	}

	/// <summary>
	/// Waits pauseTime seconds and finishes, with nothing after the wait.
	/// </summary>
	public IEnumerator COStunPause(float pauseTime)
	{
		yield return new WaitForSeconds(pauseTime);
	}

	/// <summary>
	/// Builds targetDirection from the raw axes in the camera's ground plane. For example, forward
	/// (0,0,1) gives right (1,0,0), and h = 1, v = 1 gives the unnormalized (1,0,1).
	/// </summary>
	void GetCameraRelativeMovement()
	{
		Transform cameraTransform = Camera.main.transform;

		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;

		// Right vector relative to the camera
		// Always orthogonal to the forward vector
		Vector3 right = new Vector3(forward.z, 0, -forward.x);

		float v = Input.GetAxisRaw("Vertical");
		float h = Input.GetAxisRaw("Horizontal");

		// Target direction relative to the camera
		targetDirection = h * right + v * forward;

	}

	// Rotate the Knight towards target direction

	void RotateTowardMovementDirection()
	{
		// Slerps by deltaTime * 30 of the remaining angle, which is about half per frame at 60
		// fps.
		if (inputVec != Vector3.zero)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDirection), Time.deltaTime * rotationSpeed);
		}
	}

	void UpdateMovement()
	{
		Vector3 motion = inputVec;
	}


	/// <summary>
	/// Plays Attack1 directly and starts the pause coroutine: 4.2 s for Brute or Sorceress, 3.6 s
	/// for the others.
	/// </summary>
	void onFound()
	{
		lightTarget.SetActive(true);
		animator.Play("Attack1");

		if (warrior == Warrior.Brute
	|| warrior == Warrior.Sorceress)
		{
			StartCoroutine(COStunPause(4.2f));
		}
		else
		{
			StartCoroutine(COStunPause(3.6f));
		}
	}
	/// <summary>
	/// Each name test is independent, so only the branch matching the collider's exact name runs.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "fist")
		{
			GameObject hit = Instantiate(hitEffect, col.gameObject.transform.position, Quaternion.identity);
			hit.transform.localScale = hit.transform.localScale * 2;
			hit.SetActive(true);
			Destroy(hit, 3);
			if (warrior == Warrior.Mage) GetComponent<Animator>().Play("GotShock");

			audio.clip = hurt;
			audio.Play();
			health = health - 20;
			if (health <= 0)
			{
				GameObject expl = Instantiate(deadExplode, col.gameObject.transform.position, Quaternion.identity);
				expl.transform.localScale = expl.transform.localScale * 2;
				expl.SetActive(true);
				Destroy(expl, 3);
				// The kill is counted before the object is deactivated. Destroy(this) removes only
				// this component, not the GameObject.
				target.GetComponent<makeRun>().countKill+=1;
				this.gameObject.SetActive(false);
				Destroy(this);
			}
		}


		if (col.gameObject.name == "kick1")
		{
			GameObject hit = Instantiate(hitEffect, col.gameObject.transform.position, Quaternion.identity);
			hit.transform.localScale = hit.transform.localScale * 2;
			hit.SetActive(true);
			Destroy(hit, 3);
			if (warrior == Warrior.Mage) GetComponent<Animator>().Play("GotShock");

			audio.clip = hurt;
			audio.Play();
			health = health - 40;
			if (health <= 0)
			{
				GameObject expl = Instantiate(deadExplode, col.gameObject.transform.position, Quaternion.identity);
				expl.transform.localScale = expl.transform.localScale * 2;
				expl.SetActive(true);
				Destroy(expl, 3);
				target.GetComponent<makeRun>().countKill+=1;
				this.gameObject.SetActive(false);
				Destroy(this);
			}
		}

		if (col.gameObject.name == "kick2")
		{
			GameObject hit = Instantiate(hitEffect, col.gameObject.transform.position, Quaternion.identity);
			hit.transform.localScale = hit.transform.localScale * 2;
			hit.SetActive(true);
			Destroy(hit, 3);
			if (warrior == Warrior.Mage) GetComponent<Animator>().Play("GotShock");
			audio.clip = hurt;
			audio.Play();
			health = health - 40;
			if (health <= 0)
			{
				GameObject expl = Instantiate(deadExplode, col.gameObject.transform.position, Quaternion.identity);
				expl.transform.localScale = expl.transform.localScale * 2;
				expl.SetActive(true);
				Destroy(expl, 3);
				target.GetComponent<makeRun>().countKill+=1;
				this.gameObject.SetActive(false);
				Destroy(this);
			}
		}

		// A hit by this projectile makes the enemy aggressive and sets delayReaction to 5, so
		// attacks then come every 7 in-range frames. Destroy is deferred to the end of the frame,
		// so the projectile's position can still be read below.
		if (col.gameObject.name == "ErekiBallLeft(Clone)")
		{
			aggressive = true;
			delayReaction = 5;
			GameObject expl = Instantiate(Explosion, col.gameObject.transform.position, Quaternion.identity);
			expl.transform.localScale = expl.transform.localScale * 2;
			expl.SetActive(true);
			Destroy(expl, 2);
			Destroy(col.gameObject);
			if (warrior == Warrior.Mage) GetComponent<Animator>().Play("GotShock");
			audio.clip = hurt;
			audio.Play();
			health = health - 50;
			if (health <= 0)
			{
				GameObject expls = Instantiate(deadExplode, col.gameObject.transform.position, Quaternion.identity);
				expls.transform.localScale = expls.transform.localScale * 2;
				expls.SetActive(true);
				Destroy(expls, 3);
				target.GetComponent<makeRun>().countKill+=1;
				this.gameObject.SetActive(false);
				Destroy(this);
			}
		}
	}

	GameObject hitEffect;
	public AudioClip hurt;
	public AudioSource audio;
	public AudioClip discoveredPlayer;
	/// <summary>
	/// Reset whenever the player is out of range, so the discovery sound can play again on
	/// re-entry.
	/// </summary>
	bool discovered;
	bool aggressive;
}
