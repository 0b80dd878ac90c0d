/*
 * Stores the player's role data in PlayerPrefs under keys built from the role name and manages
 * three PvP fighter slots. It turns a role's base stats, gear, soul stone and talents into combat
 * attributes and a single power number. The slots live in PlayerPrefs as "PlayAtmId0" to
 * "PlayAtmId2", with -1 for empty, and are mirrored in the static MyPVPRoleList, which Awake
 * rebuilds from them. PVPToPlay and CancelPVPToPlay keep the two in step. CalculateRolePower and
 * CalCulMyPVPRoleInfo rely on the first CalculateRoleAttribute overload, while the roleInfo_
 * overload works from an already filled record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家持有角色管理脚本.
/// </summary>
public class RolesManager : MonoBehaviour {

	/// <summary>
	/// 角色manager实例
	/// </summary>
	private static RolesManager rolesManager;

	/// <summary>
	/// instances计数器
	/// </summary>
	static int instances = 0;

	public static List<int> MyPVPRoleList;	//角色列表中可使用奥特曼的ID值
	public static List<roleInfo_> MyPVPRoleInfo;	//角色列表中可使用奥特曼的ID值

	void Awake()
	{
		instances++;
		if(instances <= 1)
		{
			rolesManager = this;
		}
		else
		{
			Debug.LogError("多个RolesManager实例");
		}
		// This runs on every Awake, so the list is rebuilt from the stored slots each time;
		// MyPVPRoleInfo stays empty until CalCulMyPVPRoleInfo fills it.
		MyPVPRoleList = new List<int>();
		InitMyPVPRoleList();
		MyPVPRoleInfo = new List<roleInfo_>();
	}

	public static RolesManager Instances
	{
		get 
		{ 
			// Falls back to a scene search when accessed before Awake has set the instance.
			if (rolesManager == null)
			{
				rolesManager = FindObjectOfType(typeof(RolesManager)) as RolesManager;
			}
			return rolesManager;
		}
	}

	/// <summary>
	/// 解锁奥特人.
	/// </summary>
	public void BuyRole(string name){
		PlayerPrefs.SetString (name+"isBuy", "true");
	}
	
	/// <summary>
	/// 升级奥特人.
	/// </summary>
	public void UpgradeRole(string name,int level){
		// Levels above 50 are stored as 50; lower values, negatives included, are stored as given.
		if(level>50)
			level=50;
		PlayerPrefs.SetInt (name+"level", level);
	}
	
	/// <summary>
	/// 保存奥特人的经验
	/// </summary>
	public void SaveRoleExp(string name,int Exp){
		PlayerPrefs.SetInt (name+"EXP", Exp);
	}
	
	/// <summary>
	/// 装备奥特人.
	/// 装备武器。
	/// </summary>
	public void EquipWeapon(string name,int WeaponID){
		PlayerPrefs.SetInt (name+"EquippedID", WeaponID);
	}
	
	/// <summary>
	/// 查询角色武器
	/// </summary>
	public int QueryRole_WeaponID(string name){
		int WeaponID = 0;
		
		// An unset weapon reads as 0, while hat, clothes and shoes read as -1.
		WeaponID = PlayerPrefs.GetInt (name+"EquippedID");
		
		return WeaponID;
		
	}

	/// <summary>
	/// 查询角色帽子
	/// </summary>
	public int QueryRole_HatID(string name){
		int ID = PlayerPrefs.GetInt (name+"HatID", -1);
		return ID;
	}
	
	/// <summary>
	/// 查询角色衣服
	/// </summary>
	public int QueryRole_ClothesID(string name){
		int ID = PlayerPrefs.GetInt (name+"ClothesID", -1);
		return ID;
	}
	
	/// <summary>
	/// 查询角色鞋子
	/// </summary>
	public int QueryRole_ShoesID(string name){
		int ID = PlayerPrefs.GetInt (name+"ShoesID", -1);
		return ID;
	}
	
	//选择出战
	public void ToPlay(int id)
	{
		PlayerPrefs.SetInt("PlayAtmId",id);
	}

	public void PVPToPlay(int id)
	{
		// Fills the first empty slot in the order 0, 1, 2 and appends the id to the list; if all
		// three slots hold a role, nothing changes.
		for(int i= 0;i<3;i++){
			if(QueryRolePVPToPlay(i) == -1){
				PlayerPrefs.SetInt("PlayAtmId"+i,id);
				MyPVPRoleList.Add(id);
				break;
			}

		}

	}

	public void CancelPVPToPlay(int id)
	{
		// Clears the slot holding this id, then rewrites every slot from the list so filled ones
		// sit at the front: slots 4, 2, 1 with id 2 cancelled become 4, 1, -1.
		for(int i= 0;i<3;i++){
			if(QueryRolePVPToPlay(i) == id){
				PlayerPrefs.SetInt("PlayAtmId"+i,-1);
				MyPVPRoleList.Remove(id);
				break;
			}
		}

		for(int i =0;i<MyPVPRoleList.Count;i++)
		{
			PlayerPrefs.SetInt("PlayAtmId"+i,MyPVPRoleList[i]);
		}

		for(int i =MyPVPRoleList.Count; i<3;i++)
		{
			PlayerPrefs.SetInt("PlayAtmId"+i,-1);
		}
	}
	
	//查询出战角色	
	public int QueryRole_N_ToPlay()
	{
		return PlayerPrefs.GetInt("PlayAtmId");
	}

	//查询Pvp出战角色	
	public int QueryRolePVPToPlay(int id)
	{
		// Only 0, 1 and 2 are slots; any other index yields -1, like an empty slot.
		int idd = -1;
		switch(id)
		{
		case 0:
			idd = PlayerPrefs.GetInt("PlayAtmId0",-1);
			break;
		case 1:
			idd = PlayerPrefs.GetInt("PlayAtmId1",-1);
			break;
		case 2:
			idd = PlayerPrefs.GetInt("PlayAtmId2",-1);
			break;
		}

		return idd;
	}

	public void InitMyPVPRoleList()
	{
		for(int i =0;i<3;i++)
		{
			if(QueryRolePVPToPlay(i)!=-1)
				MyPVPRoleList.Add(PlayerPrefs.GetInt("PlayAtmId"+i));
		}
	}
	
	/// <summary>
	/// 计算角色属性
	/// </summary>
	/// <returns>角色属性.</returns>
	/// <param name="atm">奥特曼数据.</param>
	/// <param name="WeaponId">武器ID</param>
	/// <param name="AtmLevel">奥特曼等级</param>
	public ATMData CalculateRoleAttribute(ATMData atm, int WeaponId, int AtmLevel){
		ATMData loadattribute = new ATMData();
		ATMData atmAttribute = ATMData.CalculateEquipmentAttribute (atm, AtmLevel-1);
		HatData weaponAttribute = WeaponData.CalculateWeaponsAttribute (atm.weapon[WeaponId]);
		EquipmentData equipmentAttribute = EquipmentData.CalculateEquipmentAttribute (Loading.equipment);
		// When no id is stored, the lookup uses index 0 while -1 is passed as the id.
		HatData hatAttribute = HatData.CalculateHatAttribute (atm.hat[PlayerPrefs.GetInt(atm.name + "HatID")], PlayerPrefs.GetInt(atm.name + "HatID",-1));
		HatData clothesAttribute = HatData.CalculateHatAttribute (atm.clothes[PlayerPrefs.GetInt(atm.name + "ClothesID")],PlayerPrefs.GetInt(atm.name + "ClothesID",-1));
		HatData shoesAttribute = HatData.CalculateHatAttribute (atm.shoes[PlayerPrefs.GetInt(atm.name + "ShoesID")], PlayerPrefs.GetInt(atm.name + "ShoesID",-1));

		loadattribute.stoneAttribute = new SoulStone();
		// The soul stone entry is found at atm.id - 1; without one, a new SoulStone is used.
		if(SnowDataManager.AbilityIncreased[atm.id-1]!=null)
			loadattribute.stoneAttribute = SnowDataManager.AbilityIncreased[atm.id-1]; 

		loadattribute.id = atm.id;
		loadattribute.name = atm.name;
		// Each stat draws on its own sources: hp on base, equipment, all three gear pieces and
		// stone; hit on base, weapon and hat; speed on base, equipment and shoes. Clothes add only
		// a tenth of their dodge.
		loadattribute.hp = atmAttribute.hp + equipmentAttribute.hp + hatAttribute.hp
						 	+ clothesAttribute.hp + shoesAttribute.hp + loadattribute.stoneAttribute.hp;
		loadattribute.mp = atmAttribute.mp + equipmentAttribute.mp;
		loadattribute.attack = atmAttribute.attack + equipmentAttribute.attack + weaponAttribute.attack + loadattribute.stoneAttribute.attack;
		loadattribute.crit = atmAttribute.crit + weaponAttribute.crit + loadattribute.stoneAttribute.crit;
		loadattribute.hit = atmAttribute.hit + weaponAttribute.hit + hatAttribute.hit;
		loadattribute.dodge = atmAttribute.dodge + equipmentAttribute.dodge + clothesAttribute.dodge/10 + loadattribute.stoneAttribute.dodge;
		loadattribute.speed = atmAttribute.speed + equipmentAttribute.speed + shoesAttribute.speed;
		
		//装备强化数值追加（添加了def,mp5s,hp5s攻击，闪避，暴击，命中，等数值）

		loadattribute.def = loadattribute.stoneAttribute.def;
		// Regen, lifesteal and crit damage, like def, come from the soul stone alone.
		loadattribute.mp5s = loadattribute.stoneAttribute.mp5s;
		loadattribute.hp5s = loadattribute.stoneAttribute.hp5s;
		loadattribute.suckBlood = loadattribute.stoneAttribute.blood;
		loadattribute.critDamage = loadattribute.stoneAttribute.critDamage;
		// Each talent adds its value as the talent screen shows it: base + level * step. So a
		// talent's level-up raises the power, and the hero fights with it.
		foreach (TalentData t in Loading.talent)
		{
			int level = Loading.ReadLevel(t.name);
			loadattribute.mp += t.mp + level * t.addmp;
			loadattribute.crit += t.crit + level * t.addcrit;
			loadattribute.hp += t.hp + level * t.addhp;
			loadattribute.hit += t.hit + level * t.addhit;
			loadattribute.dodge += t.dodge + level * t.adddodge;
		}
		return loadattribute;
	}

	//reload
	public ATMData CalculateRoleAttribute(roleInfo_ role)
	{
		ATMData loadattribute;//保存攻防血 等数值
		// A -1 id marks an empty slot and yields all-zero stats.
		if(role.id == -1)
		{
			loadattribute = new ATMData();
			loadattribute.hp = 0;
			loadattribute.mp = 0;
			loadattribute.attack = 0;
			loadattribute.crit = 0;
			loadattribute.hit = 0;
			loadattribute.dodge = 0;
			loadattribute.speed = 0;
			
			loadattribute.def = 0;
			loadattribute.hp5s = 0;
			loadattribute.mp5s = 0;
			loadattribute.critDamage = 0;
			loadattribute.suckBlood = 0;
			return loadattribute;
		}
		ATMData atmAttribute = new ATMData();
		ATMData loadatmattribute = new ATMData();
		// Works from the record's own ids and levels and the shared Equip tables rather than
		// PlayerPrefs, and adds no talent bonus.
		atmAttribute = ATMData.CalculateEquipmentAttribute (role.id, role.level-1);			//计算角色属性
		HatData weaponAttribute = WeaponData.CalculateWeaponsAttribute (role.weaponId,role.weaponLevel);					//计算武器属性
		EquipmentData equipmentAttribute = EquipmentData.CalculateEquipmentAttribute (role.hollows);		//计算装备属性
		HatData hatAttribute = HatData.CalculateHatAttribute (Equip.hat,role.hatId,role.hatLevel,1);						//计算帽子属性
		HatData clothesAttribute = HatData.CalculateHatAttribute (Equip.clothes,role.clothesId, role.clothesLevel,1);				//计算衣服属性
		HatData shoesAttribute = HatData.CalculateHatAttribute (Equip.shoes,role.shoesId,role.shoesLevel,1);					//计算鞋子属性
		
		loadatmattribute.stoneAttribute = new SoulStone();
		// A record without a soul stone gets a new SoulStone, as in the other overload.
		if(role.soulStone!=null)
			loadatmattribute.stoneAttribute = role.soulStone;

		// Uses the same per-stat sources as the other overload.
		loadatmattribute.hp = atmAttribute.hp + equipmentAttribute.hp + hatAttribute.hp + clothesAttribute.hp + shoesAttribute.hp + loadatmattribute.stoneAttribute.hp;
		loadatmattribute.mp = atmAttribute.mp + equipmentAttribute.mp;
		loadatmattribute.attack = atmAttribute.attack + equipmentAttribute.attack + weaponAttribute.attack + loadatmattribute.stoneAttribute.attack;
		loadatmattribute.crit = atmAttribute.crit + weaponAttribute.crit + loadatmattribute.stoneAttribute.crit;
		loadatmattribute.hit = atmAttribute.hit + weaponAttribute.hit + hatAttribute.hit;
		loadatmattribute.dodge = atmAttribute.dodge + equipmentAttribute.dodge + clothesAttribute.dodge/10 + loadatmattribute.stoneAttribute.dodge;
		loadatmattribute.speed = atmAttribute.speed + equipmentAttribute.speed + shoesAttribute.speed;
		
		loadatmattribute.speed = atmAttribute.speed + equipmentAttribute.speed + shoesAttribute.speed;
		
		loadatmattribute.def = loadatmattribute.stoneAttribute.def;
		loadatmattribute.mp5s = loadatmattribute.stoneAttribute.mp5s;
		loadatmattribute.hp5s = loadatmattribute.stoneAttribute.hp5s;
		loadatmattribute.suckBlood = loadatmattribute.stoneAttribute.blood;
		loadatmattribute.critDamage = loadatmattribute.stoneAttribute.critDamage;

		return loadatmattribute;
	}

	//计算角色能力值
	public int CalculateRolePower(int id)
	{
		// Negative ids, as read from empty slots, score 0.
		if (id<0) {
			return 0;		
		}
		int power;
		ATMData atm = Loading.atm[id];					//选择该角色
		int WeaponId = QueryRole_WeaponID(atm.name);	//查询角色武器
		int AtmLevel = Loading.ReadLevel(atm.name);		//查询角色等级
	
		ATMData attribute;								//角色属性
		attribute = CalculateRoleAttribute(atm, WeaponId, AtmLevel);		//计算角色属性（带装备）

		// Weights are: hp once; mp, attack, regen and lifesteal times 7; hit, crit, dodge, def and
		// crit damage times 300; speed times 100; the total is truncated to int. For example, hp
		// 1000, attack 50, crit 2 and speed 5 give 1000 + 350 + 600 + 500 = 2450.
		power = (int)(attribute.hp + 
			      (attribute.mp + attribute.attack + attribute.mp5s + attribute.hp5s + attribute.suckBlood) * 7 +
			      (attribute.hit + attribute.crit + attribute.dodge + attribute.def + attribute.critDamage) * 300 +
			      attribute.speed * 100f);

		return power;
	}

	//计算我能参加pvp的角色们的属性
	public void CalCulMyPVPRoleInfo()
	{
		// Rebuilt from scratch in MyPVPRoleList order, so MyPVPRoleInfo[i] describes
		// MyPVPRoleList[i].
		MyPVPRoleInfo.Clear();
		for(int i = 0;i<MyPVPRoleList.Count;i++)
		{
			roleInfo_ roleTemp = new roleInfo_();
			ATMData roleAtm = new ATMData();//角色属性

			// The level from Loading.ReadLevel is passed as is; CalculateRoleAttribute subtracts
			// one before the base lookup.
			roleAtm = CalculateRoleAttribute(Loading.atm[MyPVPRoleList[i]], 
			                                 QueryRole_WeaponID(Loading.atm[MyPVPRoleList[i]].name), 
			                                 Loading.ReadLevel(Loading.atm[MyPVPRoleList[i]].name));		//计算角色属性（带装备）

			roleTemp.id = MyPVPRoleList[i];
			roleTemp.level = Loading.ReadLevel(Loading.atm[MyPVPRoleList[i]].name);
			roleTemp.attack = roleAtm.attack;//攻击
			roleTemp.dodge = roleAtm.dodge;//闪避
			roleTemp.weaponId = QueryRole_WeaponID(Loading.atm[MyPVPRoleList[i]].name);
			roleTemp.crit = roleAtm.crit;//暴击
			roleTemp.hit = roleAtm.hit;//命中
			roleTemp.hp = roleAtm.hp;//血
			roleTemp.mp = roleAtm.mp;//魔
			roleTemp.def = roleAtm.def;//防御
			roleTemp.hp5s = roleAtm.hp5s;//5秒回血
			roleTemp.mp5s = roleAtm.mp5s;//5秒回蓝
			roleTemp.suckBlood = roleAtm.suckBlood;//吸血
			roleTemp.critDamage = roleAtm.critDamage;				//暴伤
			MyPVPRoleInfo.Add(roleTemp);
		}
	}
}
