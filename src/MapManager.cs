/*
 * Makes the sprite's alpha pulse endlessly, stepping it 0.01 per frame down to 0 and then back up
 * to 1. m_Fading sets the direction and flips at each bound, so the speed depends on frame rate.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    private float m_fTimerMap = 0;

    public float Timer = 2;
    bool m_Fading = true;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // At 0.01 per frame, one full fade takes about 100 frames.
        if (this.GetComponent<SpriteRenderer>().color.a >= 0 && m_Fading == true)
        {
            Color tmp = this.GetComponent<SpriteRenderer>().color;
            tmp.a -= 0.01f;
            this.GetComponent<SpriteRenderer>().color = tmp;

        }

        if (this.GetComponent<SpriteRenderer>().color.a <= 0 && m_Fading == true)
        {
            m_Fading = false;
        }

        // This runs in the same frame the flag flips, so the change of direction happens at once.
        if (this.GetComponent<SpriteRenderer>().color.a <= 1 && m_Fading == false)
        {
            Color tmp = this.GetComponent<SpriteRenderer>().color;
            tmp.a += 0.01f;
            this.GetComponent<SpriteRenderer>().color = tmp;
        }
        if (this.GetComponent<SpriteRenderer>().color.a >= 1 && m_Fading == false)
        {
            m_Fading = true;
        }

    }
}
