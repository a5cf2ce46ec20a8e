using UnityEngine;

public class EntityAnimation : MonoBehaviour {


	public bool bDeath;
	public float fSpeed = 1.0f;
	public GameObject PrefabPyramide;
	private GameObject Player;
	private GameObject Combo;
	private GameObject Croco;

	// Use this for initialization
	void Start () {
		Player = GameObject.Find ("Player");
		Combo = GameObject.Find ("Combo");
		Croco = GameObject.Find ("Croco");
	}
	
	// Update is called once per frame
	void Update () {
		if (bDeath)
		{
			// A kill scores the combo's multiplier, counts for the combo and leaves a pyramid for the croco.
			ComboManager combo = Combo.GetComponent<ComboManager> ();
			PlayerPrefs.SetInt ("CurrentScore", PlayerPrefs.GetInt ("CurrentScore") + combo.ComboStateMultiplier);
			combo.TickCombo ();
			Instantiate (PrefabPyramide, transform.position, Quaternion.identity);
			Croco.GetComponent<IA_Croco> ().AddPyramideOnScene ();
			Destroy (this.gameObject);
		}
		else
		{
			// Walks straight at the house, fSpeed units a second.
			Vector3 vMove = Player.transform.position - transform.position;
			float fRange = Mathf.Sqrt (vMove.x * vMove.x + vMove.y * vMove.y);
			transform.position = transform.position + vMove * (fSpeed * Time.deltaTime / fRange);
		}
	}
}
