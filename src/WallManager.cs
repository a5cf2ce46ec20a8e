/*
 * Takes each hit off a wall's life, destroying the wall at zero.
 */
using UnityEngine;

public class WallManager : MonoBehaviour {


	public int iLife = 100;

	public void TakeDamages(int _iDamages)
	{
		iLife -= _iDamages;
		if (iLife <= 0)
		{
			Destroy (this.gameObject);
		}
	}
}
