/*
 * Shared component on each boss object that handles boss death and routes summon damage to
 * whichever specific boss component is attached. bossDead advances the level, plays the death
 * sound, disables the collider, shows the chest drop, stops boss music when music is on and flags
 * the boss as defeated. scareEnemies turns around enemies that carry an Advance component.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

	GameObject[] enemy;
	
	public void bossDead()
	{
		LvLManager.Instance.levelUpAfterBoss();		
		SoundEffects.Instance.playBossDead();
		  
		// Disabling the collider keeps further trigger contacts from reaching the dead boss.
		GetComponent<Collider2D>().enabled = false;         
		LevelManager.Instance.showDropChest();
		// The boss music is stopped only when the stored music state is 1.
		if(DataManager.Instance.getMusicState() == 1)
		{
			MusicManager.musicMngr.bossLevelMusic.Stop();
		} 
		LevelManager.Instance.isBossDefeated = true;
	}
	
	public void checkBossHitType(float _damag)
	{
		// Checks run in a fixed order and only the first boss component found receives the damage;
		// an object with none of them takes nothing.
		int ssDam = BossesManager.Instance.ssDamage;
		
		if(GetComponent<BossTroll>())
			GetComponent<BossTroll>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossBigBat>())
			GetComponent<BossBigBat>().hitBossWithSummon(ssDam);
		
		else if(GetComponent<BossCalabHead>())
			GetComponent<BossCalabHead>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossDwarf>())
			GetComponent<BossDwarf>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossGiantSpider>())
			GetComponent<BossGiantSpider>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossBigCrow>())
			GetComponent<BossBigCrow>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossDragon>())
			GetComponent<BossDragon>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<BossOtylea>())
			GetComponent<BossOtylea>().hitBossWithSummon(ssDam);
			
		else if(GetComponent<Saghot>())
			GetComponent<Saghot>().hitBossWithSummon(ssDam);
	}
	
	public void scareEnemies()
	{
		if(enemy == null)
		{
			// The lookup runs only on the first call. Later calls reuse the same array, so objects
			// tagged Enemy after that are not turned.
			enemy = GameObject.FindGameObjectsWithTag("Enemy");
		}
		foreach (GameObject obj in enemy) 
		{
			if(obj.GetComponent<Advance>())
			{
				obj.GetComponent<Advance>().changeDirection();
			}
		}
	}
}
