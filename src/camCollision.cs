/*
 * Hides the Renderer of any object named wall, ground, fightGround or FightArena while this object
 * is in contact with it, and shows it again when contact ends. Objects with other names are
 * ignored.
 */
using UnityEngine;

public class camCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter(Collision col)
	{

		if (col.gameObject.name == "wall")
		{
			print("CamColliding");
			col.gameObject.GetComponent<Renderer>().enabled = false;

		}
		if (col.gameObject.name == "ground")
		{
			print("CamColliding");
			col.gameObject.GetComponent<Renderer>().enabled = false;
		}

		if (col.gameObject.name == "fightGround" || col.gameObject.name == "FightArena")
		{
			print("CamColliding");
			col.gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
	/// <summary>
	/// Mirrors OnCollisionEnter name for name. Each matched object is expected to have a Renderer
	/// component.
	/// </summary>
	void OnCollisionExit(Collision col)
	{

		if (col.gameObject.name == "wall")
		{
			print("CamCollidingDone");
			col.gameObject.GetComponent<Renderer>().enabled = true;
		}
		
		if (col.gameObject.name == "ground")
		{
			print("CamColliding");
			col.gameObject.GetComponent<Renderer>().enabled = true;
		}

		if (col.gameObject.name == "fightGround"|| col.gameObject.name == "FightArena")
		{
			print("CamColliding");
			col.gameObject.GetComponent<Renderer>().enabled = true;
		}
	}
}
