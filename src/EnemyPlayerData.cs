/*
 * Holds one opponent or ranking entry: the list fields come from a list reply, and the gear,
 * hollows and soul stones are added once PVPDataManager parses that opponent's loadout.
 */
using UnityEngine;
using LitJson;

public class EnemyPlayerData
{
	public string uid;

	public string nickname;

	public int icon;

	public bool vip;

	public int power;

	public int score;

    public int[] roleId;

    public int Rank;

	public roleEquipmentInfo_[] roleEquipmentInfo;

	public EquipmentInfo_[] weapon;

	public EquipmentInfo_[] hat;

	public EquipmentInfo_[] clothes;

	public EquipmentInfo_[] shoes;

	public OtherInfo_[] hollows;

	public OtherInfo_[] talent;

	public SoulStone[] soulStone;
}
