using UnityEngine;

public class botCollision : MonoBehaviour
{

	float collidedCount;
	bool collidedWithWall;

	// Use this for initialization
	void Start()
	{

	}



	// Update is called once per frame
	void Update()
	{
	}
	/// <summary>
	/// Animation stops while touching an object named exactly "wall" and resumes on exit.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{

		if (col.gameObject.name == "wall")
		{
			print("CamColliding");
			GetComponent<Animation>().Stop();
		}

	}
	void OnCollisionExit(Collision col)
	{

		if (col.gameObject.name == "wall")
		{
			print("CamCollidingDone");
			GetComponent<Animation>().Play();
		}

	}
}
