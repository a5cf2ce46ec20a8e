/*
 * Shows the last and best scores saved in PlayerPrefs, clears the PlayIntro flag, and offers
 * buttons that load build index 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathMenu : MonoBehaviour {


	public GameObject GO_CurrentScore;
	public GameObject GO_BestScore;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("PlayIntro", 0);

		GO_CurrentScore.GetComponent<Text>().text = PlayerPrefs.GetInt ("CurrentScore").ToString();
		GO_BestScore.GetComponent<Text>().text = PlayerPrefs.GetInt ("BestScore").ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonMenu()
	{
		Application.LoadLevel (0);
	}
	public void ButtonReplay()
	{
		Application.LoadLevel (1);
	}
}
