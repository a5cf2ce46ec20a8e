/*
 * Drives the in-game HUD: each frame it reads the player's house life to fill a ring and pick a
 * pyramid sprite, ends the run when life reaches 0, and applies the pause flag to Time.timeScale.
 * On the first run a two-step tutorial shows with the game paused, and finishing it stores a flag
 * so later runs skip it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {
	public Sprite _Sprite100;
	public Sprite _Sprite80;
	public Sprite _Sprite60;
	public Sprite _Sprite40;
	public Sprite _Sprite20;
	public Sprite _Sprite0;
	private GameObject Player;

	[HideInInspector]
	private bool bPause = false;
	public Button ButtonPause;
	public GameObject PanelPause;

	void Start () {
		bPause = false;
		PanelPause.SetActive (false);
		Player = GameObject.Find ("Player");
		// A missing key counts as a first run, so the tutorial shows.
		if(!PlayerPrefs.HasKey("bTuto")) 
			PlayerPrefs.SetInt ("bTuto", 1);
		if (PlayerPrefs.GetInt ("bTuto") == 1) 
		{
			bPause = true;
			transform.Find("Tuto1").gameObject.SetActive(true);
			transform.Find("ButtonTuto2").gameObject.SetActive(false);
		}	
		else
		{
			transform.Find("Tuto1").gameObject.SetActive(false);
			transform.Find("Tuto2").gameObject.SetActive(false);
			transform.Find("ButtonTuto").gameObject.SetActive(false);
			transform.Find("ButtonTuto2").gameObject.SetActive(false);
		}

	}

	void Update () {
	
		float fLife = Player.GetComponent<PlayerManager> ().GetHouseLife ();

		// Life is read on a 0-100 scale: 50 fills half the ring.
		transform.Find("CercleBlanc").GetComponent<Image>().fillAmount = fLife/100.0f;

		// Each band covers 20 points; above 80 the sprite is left as set in the scene.
		if(fLife <= 80 && fLife >60)
		{
			transform.Find("PyramideLife").GetComponent<Image>().sprite = _Sprite80;
		}
		else if(fLife <= 60 && fLife > 40)
		{
			transform.Find("PyramideLife").GetComponent<Image>().sprite = _Sprite60;
		}
		else if(fLife <= 40 && fLife > 20)
		{
			transform.Find("PyramideLife").GetComponent<Image>().sprite = _Sprite40;
		}
		else if(fLife <= 20 && fLife > 0)
		{
			transform.Find("PyramideLife").GetComponent<Image>().sprite = _Sprite20;
		}
		else if(fLife <= 0)
		{
			transform.Find("PyramideLife").GetComponent<Image>().sprite = _Sprite0;
			// The best score is saved before loading build index 2, so a scene that reads
			// BestScore afterwards sees the new value.
			if(PlayerPrefs.GetInt ("CurrentScore") > PlayerPrefs.GetInt ("BestScore"))
			{
				PlayerPrefs.SetInt ("BestScore", PlayerPrefs.GetInt("CurrentScore"));
			}
			Application.LoadLevel(2);
		}

		// Time scale is reapplied every frame, so the pause flag alone controls it, including
		// during the tutorial.
		if (bPause == true) 
		{
			Time.timeScale = 0.0f;
			PanelPause.SetActive(true);
		}
		else 
		{
			Time.timeScale = 1.0f;
			PanelPause.SetActive(false);
		}
	}

	public void ButtonPauseFct()
	{
		bPause = !bPause;
	}

	public bool GetPause()
	{
		return bPause;
	}

	public void Tuto()
	{
		transform.Find("Tuto1").gameObject.SetActive(false);
		transform.Find("Tuto2").gameObject.SetActive(true);
		transform.Find("ButtonTuto").gameObject.SetActive(false);
		transform.Find("ButtonTuto2").gameObject.SetActive(true);
	}

	public void Tuto2()
	{
		transform.Find("Tuto2").gameObject.SetActive(false);
		transform.Find("ButtonTuto2").gameObject.SetActive(false);
		bPause = false;
		PlayerPrefs.SetInt ("bTuto", 0);
	}


}
