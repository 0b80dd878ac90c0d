/*
 * Serializable holder that lets the Inspector edit one set of weapon objects.
 */
using UnityEngine;
[System.Serializable]
public class WeaponShow
{
    public GameObject[] Weapon;
}
