/*
 * Strengthens the Void Devastator enemy by editing its loaded prefabs and skill asset once at
 * plugin start, then hooking three entity-state entry methods. Awake loads each asset
 * synchronously through Addressables with WaitForCompletion, so every edit is made on the shared
 * asset before any Devastator spawns from it. Each hook runs on every state entry. It writes new
 * values into the state, or into static fields of its class, and only then calls the original
 * OnEnter, which reads those values.
 */
using BepInEx;
using EntityStates;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using System.Security;
using System.Security.Permissions;
using UnityEngine;
using UnityEngine.AddressableAssets;

#pragma warning disable CS0436

namespace VoidDevastatorBuff
{
    /// <summary>
    /// The attribute takes its values from the constants declared below; C# allows a constant to be
    /// used before its declaration.
    /// </summary>
    [BepInPlugin(
        VoidDevastatorBuff.PluginGUID,
        VoidDevastatorBuff.PluginName,
        VoidDevastatorBuff.PluginVersion)]

    public class VoidDevastatorBuff : BaseUnityPlugin
    {
        public const string PluginGUID = PluginAuthor + "." + PluginName;

        public const string PluginAuthor = "CalriBex";
        public const string PluginName = "VoidDevastatorBuff";
        public const string PluginVersion = "1.0.0";

        public GameObject crabPrefab;
        public GameObject whiteholePrefab;
        public GameObject blackholePrefab;
        public GameObject blackholestuckPrefab1;
        public GameObject blackholestuckPrefab2;

        public GameObject deathbombPrefab;
        public SkillDef crabm1skill;

        /// <summary>
        /// A single radius shared by both stuck black-hole projectiles; it is read only inside
        /// Awake, so changing it afterwards does not alter the prefabs.
        /// </summary>
        public int smRad = 18;
        public void Awake()
        {
            crabPrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/VoidMegaCrabBody.prefab").WaitForCompletion();
            CharacterBody crabbody = crabPrefab.GetComponent<CharacterBody>();
            crabbody.baseArmor = 30;
            crabbody.levelArmor = 1.0f;
            crabbody.baseDamage = 15;
            // Derived from the value just set, so it must stay after that line: 15 × 0.2 gives 3
            // extra damage per level.
            crabbody.levelDamage = crabbody.baseDamage * 0.2f;

            whiteholePrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/MegaCrabWhiteCannonStuckProjectile.prefab").WaitForCompletion();

            ProjectileImpactExplosion whiteholeblastcontroller = whiteholePrefab.GetComponent<ProjectileImpactExplosion>();
            // Raises the lifetime of the stuck white-cannon projectile to 30.
            whiteholeblastcontroller.lifetime = 30;

            blackholePrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/MegaCrabBlackCannonProjectile.prefab").WaitForCompletion();

            MegacrabProjectileController blackholecontroller = blackholePrefab.GetComponent<MegacrabProjectileController>();

            // Sets the white-to-black transformation radius on the black cannon projectile's
            // controller to 32.
            blackholecontroller.whiteToBlackTransformationRadius = 32;


            blackholestuckPrefab1 = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/MegaCrabBlackCannonStuckProjectile1.prefab").WaitForCompletion();

            ProjectileImpactExplosion blackholeblastcontroller = blackholestuckPrefab1.GetComponent<ProjectileImpactExplosion>();
            // With smRad at 18, the first stuck black projectile's blast covers a radius of 18.
            blackholeblastcontroller.blastRadius = smRad;

            MegacrabProjectileController blackholecontroller2 = blackholestuckPrefab1.GetComponent<MegacrabProjectileController>();
            blackholecontroller2.whiteToBlackTransformationRadius = smRad;
            MegacrabProjectileController blackholecontroller3 = blackholestuckPrefab1.GetComponent<MegacrabProjectileController>();
            blackholecontroller3.whiteToBlackTransformationRadius = smRad;


            blackholestuckPrefab2 = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/MegaCrabBlackCannonStuckProjectile2.prefab").WaitForCompletion();

            ProjectileImpactExplosion blackholeblastcontroller2 = blackholestuckPrefab2.GetComponent<ProjectileImpactExplosion>();
            blackholeblastcontroller2.blastRadius = smRad;


            deathbombPrefab = Addressables.LoadAssetAsync<GameObject>("RoR2/DLC1/VoidMegaCrab/VoidMegaCrabDeathBombProjectile.prefab").WaitForCompletion();
            ProjectileImpactExplosion deathbombballcontroller = deathbombPrefab.GetComponent<ProjectileImpactExplosion>();
            // The death bomb explosion now spawns 8 child projectiles.
            deathbombballcontroller.childrenCount = 8;

            crabm1skill = Addressables.LoadAssetAsync<SkillDef>("RoR2/DLC1/VoidMegaCrab/FireCrabWhiteCannon.asset").WaitForCompletion();

            // Gives the primary cannon skill a 4-second recharge; with reset turned off, using the
            // skill does not restart a cooldown that is already counting.
            crabm1skill.baseRechargeInterval = 4.0f;
            crabm1skill.resetCooldownTimerOnUse = false;
            // These hooks attach to the base-class OnEnter, so the handlers check the concrete
            // state type themselves.
            On.EntityStates.VoidMegaCrab.Weapon.FireCrabCannonBase.OnEnter += M1firespread;
            On.EntityStates.VoidMegaCrab.Weapon.ChargeCrabCannonBase.OnEnter += M1chargetime;



            On.EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.OnEnter += Special;
        }

        private void Special(On.EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.orig_OnEnter orig, EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles self)
        {
            // These are static fields, so the values apply to every FireVoidMissiles state, and
            // they must be set before orig because the original OnEnter reads them.
            EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.damageCoefficient = 0.2f;

            EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.totalMissileWaveCount = 12;

            EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.baseDurationBetweenMissiles = 0.125f; //DONT DELETE THIS, ITS REFERENCED

            // The total duration follows from the spacing: 0.125 × 12 waves gives 1.5.
            EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.baseDuration = EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.baseDurationBetweenMissiles * EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.totalMissileWaveCount;


            
            orig(self);
        }

        private void M1chargetime(On.EntityStates.VoidMegaCrab.Weapon.ChargeCrabCannonBase.orig_OnEnter orig, EntityStates.VoidMegaCrab.Weapon.ChargeCrabCannonBase self)
        {
            // Only the white-cannon charge is shortened to 1; other subclasses that reach this
            // hook keep their own duration.
            if (self is EntityStates.VoidMegaCrab.Weapon.ChargeCrabWhiteCannon)
            {
                self.baseDuration = 1f;
            }
            orig(self);
        }
        private void M1firespread(On.EntityStates.VoidMegaCrab.Weapon.FireCrabCannonBase.orig_OnEnter orig, EntityStates.VoidMegaCrab.Weapon.FireCrabCannonBase self)
        {
            if (self is EntityStates.VoidMegaCrab.Weapon.FireCrabWhiteCannon)
            {
                // Applies only to the white cannon; the spread is written on this instance before
                // orig so the original OnEnter uses it.
                self.totalYawSpread = 60f;
            }

            orig(self);
        }
    }
}
