/*
 * Holds one opponent role as PVPDataManager.CalculateRoleInfo assembles it: the ids and levels of
 * the role and its four gear pieces, the computed combat attributes, the shared hollows and one
 * soul stone.
 */
using UnityEngine;

public class roleInfo_
{
    public int id;

    public int level;

    public int weaponId;

    public int weaponLevel;

    public int hatId;

    public int hatLevel;

    public int clothesId;

    public int clothesLevel;

    public int shoesId;

    public int shoesLevel;
    //攻击
    public int attack;
    //生命
    public int hp;
    //魔法
    public int mp;
    //暴击
    public int crit;
    //闪避
    public int dodge;
    //命中
    public int hit;
    //防御
    public int def;
    //5s回血
    public int hp5s;
    //魔法
    public int mp5s;
    //吸血
    public int suckBlood;
    //暴击伤害
    public int critDamage;

    public OtherInfo_[] hollows;

    public OtherInfo_[] talent;

    public SoulStone soulStone;
}
