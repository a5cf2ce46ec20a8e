/*
 * Spawns enemy waves from a prefab list: each time the wave timer passes the wave length, the
 * level rises, one enemy spawns at once, and a queue of more is released at an even interval.
 */
using UnityEngine;

public class IAManager : MonoBehaviour {

	public GameObject[] TabPrefabEntity;

	private float fTimerGame;
	private float fTIMEBetweenEnnemy;
	private float fTimerBetweenEnnemy;
	private int iLevelGame;
	private float fFutureWave;
	private int iNumberEnnemyTotal;
	private int iNumberEnnemyToSpawn;

	private int iSizeTab;		// Taille du tableau des prefabs ennemis

	void Start () {
		fTimerGame = 0;
		fTIMEBetweenEnnemy = 0;
		fTimerBetweenEnnemy = 0;
		iLevelGame = 0;
		fFutureWave = 0;
		iSizeTab = TabPrefabEntity.Length;
		iNumberEnnemyTotal = 5;
	}
	

	void Update () {

		fTimerGame += Time.deltaTime;

		// fFutureWave starts at 0, so wave 1 begins on the first frame with 5 queued at a 0
		// interval, one per frame; wave 2 then gets 10 / 15 ≈ 0.67 seconds.
		if(fTimerGame > fFutureWave)
		{
			iLevelGame ++;
			CreationEnnemy(Random.Range(0, iSizeTab));
			fTimerGame = 0;
			// Any enemies still queued from the previous wave are dropped here.
			iNumberEnnemyToSpawn = iNumberEnnemyTotal;
			if(iLevelGame == 1)
			{
				fTimerBetweenEnnemy = 2;
			}
			fTIMEBetweenEnnemy = fFutureWave / iNumberEnnemyTotal;
		}

		// Tiers are set after the wave check, so each new tier takes effect one wave late: wave 6
		// still uses 10 seconds and 15 enemies.
		if(iLevelGame > 0 && iLevelGame <= 5)
		{
			fFutureWave =  10.0f;
			iNumberEnnemyTotal = 15;
		}
		else if(iLevelGame > 5 && iLevelGame <= 10)
		{
			fFutureWave =  20.0f;
			iNumberEnnemyTotal = 25;
		}
		else if(iLevelGame > 10 && iLevelGame <= 15)
		{
			fFutureWave =  30.0f;
			iNumberEnnemyTotal = 35;
		}
		else if(iLevelGame > 15 && iLevelGame <= 20)
		{
			fFutureWave =  40.0f;
			iNumberEnnemyTotal = 45;
		}
		else if(iLevelGame > 20)
		{
			fFutureWave =  40.0f;
			iNumberEnnemyTotal = 55;
		}

		if(iNumberEnnemyToSpawn > 0)
		{
			SpawnEnnemy();
		}
	}

	// Gere le timer entre ennemy et le nombre d'ennemy qu'il reste a spawn
	void SpawnEnnemy()
	{
		fTimerBetweenEnnemy += Time.deltaTime;

		if(fTimerBetweenEnnemy > fTIMEBetweenEnnemy)
		{
			CreationEnnemy(Random.Range(0,iSizeTab));
			iNumberEnnemyToSpawn--;
			fTimerBetweenEnnemy = 0;
		}
	}

	// Creation d'un ennemi aleatoirement parmis les prefabs du tableau
	void CreationEnnemy(int _rand)
	{
		// Random.Range with ints excludes the upper bound, so this only skips when the list is
		// empty.
		if(_rand != TabPrefabEntity.Length)
		{
			Instantiate(TabPrefabEntity[_rand], transform.position, transform.rotation);
		}
	}
}
