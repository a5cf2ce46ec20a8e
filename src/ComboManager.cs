/*
 * Tracks a kill combo: each TickCombo refreshes a 2-second window and every second kill raises the
 * level up to 8, while Update shrinks the indicator as the window runs out, resets on expiry, and
 * maps the level to a multiplier and a two-frame sprite.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {


	public int	ComboState;
	public float	TimerCombo = 2.0f;
	public float	CurrentComboTimer = 2.0f;
	public Sprite[]	m_tabCombo;
	private int		Spritesindex;
	private float	m_fTimerAnim =0.2f;
	public bool		bUseParticles = true;
	private int		iCountEnemy;
	public float	m_fScaleBase = 0.7f; 
	public int		ComboStateMultiplier = 1;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(m_fScaleBase,m_fScaleBase,1.0f);
		// Replaces any sprites set in the inspector; Animate reads two sprites per level, so level
		// 8 needs indices 14 and 15.
		m_tabCombo = Resources.LoadAll <Sprite>("Combo");
		// Continuous emission is off, so particles only appear in the bursts TickCombo emits.
		GetComponent<ParticleSystem>().emissionRate = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Levels 1-2 give x2, 3-4 x3, 5-6 x5, 7 and above x10, and 0 gives x1.
		if (ComboState >= 1 && ComboState < 3)
		{
			ComboStateMultiplier = 2;
		}
		else if (ComboState >= 3 && ComboState < 5)
		{
			ComboStateMultiplier = 3;
		}
		else if (ComboState >= 5 && ComboState < 7)
		{
			ComboStateMultiplier = 5;
		}
		else if (ComboState >= 7)
		{
			ComboStateMultiplier = 10;
		}
		else
		{
			ComboStateMultiplier = 1;
		}

		Animate();

		if (CurrentComboTimer > 0.0f)
		{
			CurrentComboTimer -= Time.deltaTime;
			// Scale shrinks linearly with the time left: with 1 second left, 0.7 * 1 / 2 = 0.35.
			float fScale = m_fScaleBase*CurrentComboTimer/TimerCombo;
			transform.localScale = new Vector3(fScale,fScale,1.0f);
		}
		else if (CurrentComboTimer <= 0.0f)
		{
			// After a reset the timer stays at 0, so this branch runs every frame until TickCombo
			// refills it.
			ResetCombo();
		}
		// The B key raises the combo, capped at 8 like TickCombo.
		if (Input.GetKeyDown (KeyCode.B) && ComboState < 8)
		{
			ComboState++;
		}
	}

	void Animate()
	{
		if (ComboState > 0)
		{
			if (m_fTimerAnim > 0.1f)
			{
				GetComponent<SpriteRenderer>().sprite = m_tabCombo[(ComboState-1) * 2];	
				m_fTimerAnim -= Time.deltaTime;
			}
			else if (m_fTimerAnim < 0.1f && m_fTimerAnim >0.0f)
			{
				GetComponent<SpriteRenderer>().sprite = m_tabCombo[(ComboState-1) * 2 + 1];
				m_fTimerAnim -= Time.deltaTime;
			}
			else if (m_fTimerAnim <= 0.0f)
			{
				m_fTimerAnim = 0.2f;
			}
		}
	}

	public void ResetCombo()
	{
		ComboState = 0;
		CurrentComboTimer = 0.0f;
		float fScale = m_fScaleBase*CurrentComboTimer/TimerCombo;
		transform.localScale = new Vector3(fScale,fScale,1.0f);
		GetComponent<SpriteRenderer>().sprite = null;
	}
	public void TickCombo()
	{
		CurrentComboTimer = 2.0f;

		if (bUseParticles)
		{		
			// At level 0 this emits nothing.
			GetComponent<ParticleSystem>().Emit(20*ComboState);	
		}
		iCountEnemy++;
		if (iCountEnemy >= 2 && ComboState < 8)
		{
			ComboState++;
			iCountEnemy = 0;
		}
	}
}
