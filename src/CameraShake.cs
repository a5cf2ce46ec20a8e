using UnityEngine;

/// <summary>
/// Empty component; it has no fields and its Start and Update do nothing.
/// </summary>
public class CameraShake : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
