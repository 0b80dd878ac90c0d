using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Uploads the player's own arena team and its equipment through AldeniaManager.gameArchive, in
/// the form the arena's getPvpUserData answers: roleList "hero_level_weapon_hat_clothes_shoes",
/// the weapon, hat, clothes and shoes lists "hero_id_level", the armament pieces "id_level" and
/// each hero's gem bonuses, "hero_" and then the nine stats.
/// </summary>
public class SendPlayerData : MonoBehaviour
{
    static SendPlayerData instances;

    public static SendPlayerData Instances
    {
        get
        {
            if (instances == null)
            {
                instances = (SendPlayerData)FindObjectOfType(typeof(SendPlayerData));
            }
            return instances;
        }
    }

    /// <summary>
    /// The table index of a hero's item: hero i's k-th of n items is row i * n + k.
    /// </summary>
    static int Row(int hero, int k, int n)
    {
        return k < 0 ? -1 : hero * n + k;
    }

    static string Items(List<int> team, System.Func<ATMData, HatData[]> items, int n)
    {
        List<string> list = new List<string>();
        foreach (int i in team)
        {
            HatData[] owned = items(Loading.atm[i]);
            for (int k = 0; k < owned.Length; k++)
            {
                if (Loading.ReadisBuy(owned[k].name))
                {
                    list.Add(i + "_" + Row(i, k, n) + "_" + Loading.ReadLevel(owned[k].name));
                }
            }
        }
        return string.Join(",", list.ToArray());
    }

    public void SendGameData()
    {
        List<int> team = RolesManager.MyPVPRoleList;
        List<string> roles = new List<string>();
        List<string> stones = new List<string>();
        foreach (int i in team)
        {
            string name = Loading.atm[i].name;
            roles.Add(i + "_" + Loading.ReadLevel(name) + "_" + Row(i, RolesManager.Instances.QueryRole_WeaponID(name), 6)
                + "_" + Row(i, RolesManager.Instances.QueryRole_HatID(name), 3)
                + "_" + Row(i, RolesManager.Instances.QueryRole_ClothesID(name), 3)
                + "_" + Row(i, RolesManager.Instances.QueryRole_ShoesID(name), 3));
        }
        for (int i = 0; i < SnowDataManager.AbilityIncreased.Length; i++)
        {
            SoulStone s = SnowDataManager.AbilityIncreased[i] ?? new SoulStone();
            stones.Add(i + "_" + s.attack + "_" + s.crit + "_" + s.critDamage + "_" + s.hp + "_" + s.def + "_" + s.dodge + "_" + s.hp5s + "_" + s.mp5s + "_" + s.blood);
        }
        List<string> hollows = new List<string>();
        for (int i = 0; i < Loading.equipment.Length; i++)
        {
            if (Loading.ReadisBuy(Loading.equipment[i].name))
            {
                hollows.Add(i + "_" + Loading.ReadLevel(Loading.equipment[i].name));
            }
        }

        JsonData weaponList = new JsonData();
        weaponList["weapon"] = Items(team, a => a.weapon, 6);
        weaponList["hat"] = Items(team, a => a.hat, 3);
        weaponList["clothes"] = Items(team, a => a.clothes, 3);
        weaponList["shoes"] = Items(team, a => a.shoes, 3);
        JsonData other = new JsonData();
        other["hollows"] = string.Join(",", hollows.ToArray());
        other["stoneAttr"] = string.Join(",", stones.ToArray());
        JsonData data = new JsonData();
        data["roleList"] = string.Join(",", roles.ToArray());
        data["weaponList"] = weaponList;
        data["other"] = other;
        AldeniaManager.self.gameArchive(data.ToJson());
    }
}
