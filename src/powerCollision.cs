/*
 * Destroys this object when it collides with an object whose name is on a fixed list, and leaves a
 * copy of the Explosion template in its place that is removed after 2 seconds. Hits on
 * Fire(Clone), hittable, TargetMagic and SawBlade double the copy's scale. A breakwall also loses
 * its BoxCollider, and a SawBlade is destroyed as well.
 */
using UnityEngine;

public class powerCollision : MonoBehaviour {
    public GameObject Explosion;
    // Use this for initialization
    void Start () {
        // Hiding the template keeps it out of view. Instantiate copies this inactive state, so
        // each copy must be switched on with SetActive(true).
        Explosion.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.name == "breakwall")
        {
            GameObject myExp = Instantiate(Explosion, transform.position, Quaternion.identity);
            myExp.SetActive(true);
            Destroy(myExp, 2);
            print("Got Hit");
            // Turning off the wall's collider lets later bodies pass through it while the wall
            // object stays in the scene.
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject);
            
        }

        if (col.gameObject.name == "Fire(Clone)")
        {
            GameObject fireExp = Instantiate(Explosion, transform.position, Quaternion.identity);
            // Scales from the template's value; for example, (1,1,1) becomes (2,2,2).
            fireExp.transform.localScale = fireExp.transform.localScale * 2;
            fireExp.SetActive(true);
            Destroy(fireExp, 2);
            print("Got Hit");
            Destroy(gameObject);
            

        }

        if (col.gameObject.name == "hittable")
        {
            GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity);
            explosion.transform.localScale = explosion.transform.localScale * 2;
            explosion.SetActive(true);
            Destroy(explosion,2);
            print("Got Hit");
            Destroy(gameObject);
  
        }

        if (col.gameObject.name == "wall" || col.gameObject.name=="Obstacle")
        {
            GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity);
            explosion.SetActive(true);
            Destroy(explosion, 2);
            print("Got Wall Hit");
            Destroy(gameObject);
            
        }

        if (col.gameObject.name == "TargetMagic")
        {
            GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity);
            explosion.transform.localScale = explosion.transform.localScale * 2;
            explosion.SetActive(true);
            Destroy(explosion, 2);
            print("Hit the magician");
            Destroy(gameObject);

        }

        if(col.gameObject.name== "SawBlade")
        {
            GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity);
            explosion.transform.localScale = explosion.transform.localScale * 2;
            explosion.SetActive(true);
            Destroy(explosion, 2);
            print("Hit the magician");
            // Unlike the other cases, the struck object is destroyed too.
            Destroy(col.gameObject);
            Destroy(gameObject);
        }

    }
}
