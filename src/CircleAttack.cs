/*
 * Expanding trigger circle that grows each frame for 0.22 seconds and then destroys itself,
 * dealing 20 damage to walls and flagging any enemy it touches for death.
 */
using UnityEngine;

public class CircleAttack : MonoBehaviour {


	public float m_fLife;
	// Use this for initialization
	void Start () {
		m_fLife = 0.220f;
		this.transform.GetComponent<CircleCollider2D> ().isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Growth is per frame, so the final size depends on how many frames fit in the lifetime.
		this.transform.localScale += new Vector3 (0.2f, 0.2f, 0.0f);
		m_fLife -= Time.deltaTime;
		if(m_fLife <= 0.0f)
		{
			Destroy(this.gameObject);
		}
	}


	public void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "WALL")
		{
			coll.transform.GetComponent<WallManager>().TakeDamages(20);
		}
		else if(coll.gameObject.tag == "ENEMY")
		{
			coll.transform.GetComponent<EntityAnimation>().bDeath = true;
		}
	}
}
