/*
 * Drives the boss health bar: each frame, current hit points from CharacterDamage, divided by
 * those read at Start, become the fill of the Image tagged BZH.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastLevelBossZombieHealthManager : MonoBehaviour
{
	private float totalHealth;
	private float hitPoints;
	private Image bossZombieHealthBar;
	// Use this for initialization
	void Start ()
	{
		totalHealth = gameObject.GetComponent<CharacterDamage> ().hitPoints;
		bossZombieHealthBar = GameObject.FindGameObjectWithTag ("BZH").gameObject.GetComponent <Image> ();
	}
	
	void calculatingRemainingHealth ()
	{
		hitPoints = gameObject.GetComponent<CharacterDamage> ().hitPoints;
		// For example, 250 of 1000 hit points gives a fill of 0.25.
		float remainingRatio = (hitPoints / totalHealth);
		bossZombieHealthBar.fillAmount = remainingRatio;
	}
	
	void Update ()
	{
		calculatingRemainingHealth ();
	}
}
