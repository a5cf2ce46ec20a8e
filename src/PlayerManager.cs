using UnityEngine;

public class PlayerManager : MonoBehaviour {


	public GameObject PrefabCircle;
	public GUIManager GUI;
	public float fHouseLife = 100.0f;

	// Use this for initialization
	void Start () {
		// A new game starts its score at 0.
		PlayerPrefs.SetInt ("CurrentScore", 0);
	}
	
	// Update is called once per frame
	void Update () {
		// A tap throws a circle where it lands, unless the game is paused.
		if (Input.GetMouseButtonDown (0) && !GUI.GetPause ())
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			pos.z = 0.0f;
			Instantiate (PrefabCircle, pos, Quaternion.identity);
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		// An enemy reaching the house hurts it and is gone, with no score.
		if (coll.gameObject.tag == "ENEMY")
		{
			fHouseLife -= 10.0f;
			Destroy (coll.gameObject);
		}
	}

	public float GetHouseLife()
	{
		return fHouseLife;
	}
}
