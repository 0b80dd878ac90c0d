/*
 * Tracks poison buffs on its host. SetBuff copies the values into the scratch NewType, and
 * SetAddBuff either merges them into an entry with the same Id or stores NewType as a new entry.
 * Update counts every entry's CurTime down by Tool.DeltaTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class Buff : MonoBehaviour 
{
    [System.Serializable]
    public class TypeClass
    {
        // 效果编号
        public int Id;
        // 效果数值
        public float EffectNum;
        // buff持续时间
        public float CurTime;
        // 冷却时间
        public float Cd;
    }

    public Transform HostTF;
    // 毒
    List<TypeClass> PoisonTypes = new List<TypeClass>();

    /// <summary>
    /// This scratch object is reused between calls. Once it is added to a list it is replaced with
    /// a fresh instance, so later calls do not overwrite the stored entry.
    /// </summary>
    TypeClass NewType = new TypeClass();

	void Awake () 
    {
        HostTF = transform;
	}
	
	void Start () 
    {
	}

    void Update()
    {
        for (int i = 0; i < PoisonTypes.Count; i++)
        {
            PoisonTypes[i].CurTime -= Tool.DeltaTime;
        }
    }

    public void SetBuff(BuffEnum buffEnumType, int id, float effectNum, float time, float cd)
    {
        NewType.Id = id;
        NewType.EffectNum = effectNum;
        NewType.CurTime = time;
        NewType.Cd = cd;

        switch (buffEnumType)
        {
            case BuffEnum.Poison:

                SetAddBuff(PoisonTypes);

                break;
        }

    }

    void SetAddBuff(List<TypeClass> types)
    {
        //判断是否之前添加过
        for (int i = 0; i < types.Count; i++)
        {
            if (types[i].Id == NewType.Id)
            {
                // A merge keeps the stronger values. For example, an existing entry {EffectNum 5,
                // CurTime 2, Cd 1} merged with a new {3, 4, 0.5} becomes {5, 4, 0.5}.
                if (types[i].EffectNum < NewType.EffectNum)
                {
                    types[i].EffectNum = NewType.EffectNum;
                }
                if (types[i].CurTime < NewType.CurTime)
                {
                    types[i].CurTime = NewType.CurTime;
                }
                if (types[i].Cd > NewType.Cd)
                {
                    types[i].Cd = NewType.Cd;
                }

                return;
            }
        }

        types.Add(NewType);
        NewType = new TypeClass();
    }
}
