/*
 * Letterboxes or pillarboxes the main camera so the game keeps a 16:9 view on any screen, and
 * offers a skip that loads the scene at build index 2.
 */
using UnityEngine;

public class Cinematique : MonoBehaviour {


	// Use this for initialization
	void Start () {
		float targetaspect = 16.0f / 9.0f;   // 16:9
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float scaleheight = windowaspect / targetaspect;
 
        Camera camera = Camera.main;
		
        // A 4:3 screen gives 1.333 / 1.778 = 0.75, so the view uses 75% of the height with 12.5%
        // bars above and below; wider screens narrow the width instead.
        if (scaleheight < 1.0f)  {  
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            camera.rect = rect;
        } else {

            float scalewidth = 1.0f / scaleheight;
 
            Rect rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
			camera.rect = rect;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Skip()
	{
		Application.LoadLevel(2);		
	}
}
