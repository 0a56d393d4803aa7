using System;
using UnityEngine;

/// <summary>
/// Weapons, targets and health of the player's helicopter. Guns and rockets fire along the
/// helicopter's forward ray while the touch zones hold them; drop bombs and guided missiles each
/// take out one remaining target. Every target destroyed adds its reward to this level's earnings.
/// </summary>
[Serializable]
public class Helicopter_Weapon_Script : MonoBehaviour
{
    [NonSerialized]
    public static bool fireBullets;

    [NonSerialized]
    public static bool fireRockets;

    public int No_of_Targets;

    public UnityScript.Lang.Array TargetObjects;

    public int HealthValue;

    public int DropBombsCount;

    public int GuidedMissileCount;

    public int TargetReward;

    public int HitDamage;

    public Helicopter_Weapon_Script()
    {
        HealthValue = 100;
        DropBombsCount = 3;
        GuidedMissileCount = 3;
        TargetReward = 500;
        HitDamage = 10;
    }

    public virtual void Start()
    {
        TargetObjects = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag("Target"));
        No_of_Targets = TargetObjects.length;
        AppLevelData.doller = 0;
    }

    public virtual void Update()
    {
        if (fireBullets || fireRockets)
        {
            // Opening fire wakes the enemy turrets, which wait for "gotHits".
            PlayerPrefs.SetInt("gotHits", 1);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(transform.position, transform.forward, out hit) && hit.collider.tag == "Target")
                DestroyTarget(hit.collider.gameObject);
        }
    }

    /// <summary>
    /// Allied planes drop bombs on one remaining target.
    /// </summary>
    public virtual void AlliedAttack()
    {
        Strike(ref DropBombsCount);
    }

    /// <summary>
    /// A guided missile finds one remaining target.
    /// </summary>
    public virtual void FireMissile()
    {
        Strike(ref GuidedMissileCount);
    }

    /// <summary>
    /// Spends one of the count on a remaining target; with none of either, nothing happens.
    /// </summary>
    private void Strike(ref int count)
    {
        if (count > 0 && TargetObjects.length > 0)
        {
            count--;
            DestroyTarget((GameObject)TargetObjects[0]);
        }
    }

    public virtual void DestroyTarget(GameObject target)
    {
        TargetObjects.Remove(target);
        Destroy(target);
        AppLevelData.doller += TargetReward;
    }

    /// <summary>
    /// Each hit takes HitDamage off the health, which stops at 0.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        HealthValue = Math.Max(0, HealthValue - HitDamage);
    }
}
