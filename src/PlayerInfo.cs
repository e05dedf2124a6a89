/*
 * Holds one player's battle counters, ammunition and saved money. resetGameInfo starts a battle by
 * reading the character HP from LevelData and loading ammo for slots 0 to 2 through
 * getEquipmentInfo, with an EquipmentIndex of -1 marking an empty slot. During play the update
 * methods and applyDamage change the counters. Afterwards getResult packs the totals into an
 * array, updateEquipmentInfo writes the remaining ammo back into ConstInstance.StoreItemData, and
 * checkSupplyInfo reports which supplies could be bought.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class PlayerInfo
{
	[NonSerialized] 
	public static float MAX_HP=100f;
	
	//player battle info
	public float hp;
	public float defent;	
  	public int kill;
  	public int casualtyCount;
	public int hitCount;
 	public int totalShotCount;
  	public int headShotCount;
  	public int killMoney;
  	public int killScore;
  	public int casualtyMoney;
  	public int casualtyScore;
	public float totalHurt;  
	public int hitItemCount; 
	/// <summary>
	/// Indexed by equipment slot, but the ammo loops only visit slots 0 to 2.
	/// </summary>
	public int[] bulletCurrentCount=new int[4];
	public int[] bulletCurrentTotal=new int[4];
	public int[] weaponKills=new int[4];
	
	//battle level result
	public int bestHitCombo;
	public int currentHitCombo;
	public int bestGunKillCombo;
	public int bestBombKillCombo;
	public int currentFlashedKillCombo;
	public int bestFlashedKillCombo;
	public int headShotKill;
	
	//player data default values
	public int cashDefaultValue;
	public int cash; //金幣
	public int coinDefaultValue;
	public int coin;	//寶石
	
	public string EquipmentDefaultValue="0,0,0,0";
	public int[] EquipmentIndex=new int[4];	//裝備武器
	
	public int showHelpCntDefaultValue=3;
	public int showHelpCnt=3;
	
	public virtual int[] getResult() 
	{
		// The values come back in a fixed order: rounded total hurt, hits, kills, headshots,
		// shots, kill score, kill money, item hits, casualties, casualty score and casualty money.
		return (new int[]{Mathf.RoundToInt(totalHurt), hitCount, kill, headShotCount, totalShotCount, killScore, killMoney, hitItemCount, casualtyCount, casualtyScore, casualtyMoney});
	}
	
	public virtual void resetGameInfo ()
	{
		// HP is parsed from row 3 of the item table, the character entry, not taken from MAX_HP.
		hp = UnityBuiltins.parseInt(LevelData.ItemFullData[3][ConstInstance.getLevelDataEquipmentID(3)][LevelData.CHARACTER_HP]);
		getEquipmentInfo();
		kill = 0;
		casualtyCount = 0;
		hitCount = 0;
		totalShotCount = 0;
		headShotCount = 0;
		totalHurt = 0;
		killMoney = 0;
		killScore = 0;
		casualtyMoney = 0;
		casualtyScore = 0;
		hitItemCount = 0;
		weaponKills= new int[3];
		bestHitCombo=0;
		currentHitCombo=0;
		bestGunKillCombo=0;	
		bestBombKillCombo=0;
		currentFlashedKillCombo=0;
		bestFlashedKillCombo=0;
		headShotKill=0;
	}
	
	public virtual void updateHP (float _hp)
	{
		// Only healing is capped, for example 90 + 25 gives 100; a negative value lowers hp with
		// no floor at zero, unlike applyDamage.
		hp = Mathf.Min(MAX_HP, hp + _hp);
	}
	
	public virtual void addSupplyBullet (int idx)
	{	
		// Slot 2, and any weapon whose reload time is -1, adds the supply to its loaded count;
		// other weapons add it to their reserve. Either value is capped at 999.
		if (EquipmentIndex[idx] >= 0) {
			if (idx == 2) {	//knife
				bulletCurrentCount[idx] = Mathf.Min(999, bulletCurrentCount[idx]+ UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));				
			} else if (LevelData.getWeaponReloadTime(idx, EquipmentIndex[idx], 0) == -1) {
				bulletCurrentCount[idx] = Mathf.Min(999, bulletCurrentCount[idx]+ UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));
			} else {
				bulletCurrentTotal[idx] = Mathf.Min(999,bulletCurrentTotal[idx]+ UnityBuiltins.parseInt(LevelData.ItemFullData[idx][ConstInstance.getLevelDataEquipmentID(idx)][LevelData.ITEM_SUBITEM_SUPPLY]));
			}
		}
	}
	

	public virtual void getEquipmentInfo ()
	{
		 // Both arrays are rebuilt, so the loaded count starts at zero and the steps below fill
		 // one magazine from the stored total. For example, a 30-round magazine with 100 stored
		 // gives 30 loaded and 70 in reserve, while a pistol keeps its reserve at 100.
		 bulletCurrentCount = new int[4];
		 bulletCurrentTotal = new int[4];
		 
		 for (int i = 0; i < 3; i++) {
		        if (UnityEngine.Debug.isDebugBuild) {
					UnityEngine.Debug.Log("PlayerInfo getEquipmentInfo() EquipmentIndex[i]=" + EquipmentIndex[i]);
		        }  
		    	
				if (EquipmentIndex[i] != -1) {
					bulletCurrentTotal[i] = ConstInstance.StoreItemData[i][EquipmentIndex[i]][2];
					if (bulletCurrentTotal[i] != 0) {
						int magazineCount = LevelData.getWeaponDataMagazineCount(i, ConstInstance.getLevelDataEquipmentID(i), ConstInstance.getStoreItemDataMagazineCount(i, EquipmentIndex[i]));
						int newBulletCount = Mathf.Min(magazineCount - bulletCurrentCount[i], bulletCurrentTotal[i]);
						bulletCurrentCount[i] = bulletCurrentCount[i] + newBulletCount;
						//knife and pistol totalBullet不會更新
						if (!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i))) {	
							bulletCurrentTotal[i] = bulletCurrentTotal[i] - newBulletCount;
						}
					}
				} 
				if (UnityEngine.Debug.isDebugBuild) {
					UnityEngine.Debug.Log("PlayerInfo getEquipmentInfo() bullet = " + bulletCurrentCount[i] + "/" + bulletCurrentTotal[i]);
				} 

		 	}
	 
	}
	
	public virtual bool updateEquipmentInfo ()
	{
		//for update player application level CPlayerInfo
		bool needRequest = false;
		for (int i = 0; i < 3; i++) {
			if (EquipmentIndex[i] != -1) {
				if (!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i))) { //為了判斷刀只是單純給0.1版新加的條件!!
					// Writes loaded plus reserve back to the store, capped at the item limit. For
					// example, with a limit of 200, 30 + 70 stores 100 and sets needRequest.
					ConstInstance.StoreItemData[i][EquipmentIndex[i]][2] = Mathf.Min(UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT]),  bulletCurrentTotal[i] + bulletCurrentCount[i]);
										
					if (ConstInstance.StoreItemData[i][EquipmentIndex[i]][2] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT])) {
						needRequest = true;
					}
				}
			} 
		}
	    return needRequest;
	}
	
	public virtual bool[] checkSupplyInfo ()
	{
		bool[] buySupply=new bool[3];
		for (int i = 0; i < 3; i++) {

			if (EquipmentIndex[i] != -1) {
				if (!LevelData.isPistolWeapon(i, ConstInstance.getLevelDataEquipmentID(i))) { //為了判斷刀只是單純給0.1版新加的條件!!		
					if (bulletCurrentTotal[i] + bulletCurrentCount[i] < UnityBuiltins.parseInt(LevelData.ItemFullData[i][ConstInstance.getLevelDataEquipmentID(i)][LevelData.ITEM_SUBITEM_LIMIT])) {
						buySupply[i] = true;
					}
				}
			} 
		}
		// Slot 1 becomes true if slot 0 or slot 1 is short of ammo. Slot 0 is then reused to mean
		// that hp is below MAX_HP, and slot 2 keeps its own ammo flag.
		buySupply[1] = buySupply[0] || buySupply[1];//currentBullet 將刀給Hide
		buySupply[0] = hp<MAX_HP;
		return buySupply;
	}


	public virtual void updatePlayerCash (int updateCash)
	{  
	
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("PlayerInfo updatePlayerCash() cash = " + cash + "+" + updateCash);
		
		}  
		cash = cash + updateCash;
	}
	
	public virtual void updatePlayerCoin (int updateCoin)
	{
	 
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("PlayerInfo updatePlayerCoin() coin = " + coin + "+" + updateCoin);
		} 
		
		coin = coin + updateCoin;
	}
	
	public virtual void updateShowHelpCnt ()
	{
	 
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.Debug.Log("PlayerInfo updateShowHelpCnt() showHelpCnt = " + showHelpCnt);
		} 
		
		showHelpCnt--;
		// Keeps the count from going below zero once it is used up.
		if(showHelpCnt<0){
			 showHelpCnt=0;
		}
	}

	public virtual void updateKill ()
	{
		kill++;
	}
	
	public virtual void updateShot()
	{
		totalShotCount++;
	}
	
	public virtual void updateHit (bool isHit)
	{
		if (isHit) {
			hitCount++;
			currentHitCombo++;
			if(currentHitCombo>bestHitCombo){
			        bestHitCombo=currentHitCombo;
			}	
		}else{
			// A miss resets the running combo, and bestHitCombo keeps the longest run reached.
			currentHitCombo=0;
		}
	}
	
	
	public virtual void updateheadShot ()
	{
		headShotCount++;
	}

	public virtual bool applyDamage (float damage)
	{
		// hp is floored at zero, but totalHurt adds the full damage even past the remaining hp.
		// The method returns false once hp falls below 0.5; for example, 10 hp taking 9.6 damage
		// leaves 0.4 and returns false.
		hp = Mathf.Max(0, hp - damage);
		totalHurt = totalHurt + damage;
		return hp >= 0.5f;
	}
	
}
