/*
 * Runs the plugin's Awake against the stub host and checks what it changes: armor and damage on
 * the body, projectile settings, a skill's cooldown, and the crab's state durations and spread
 * through its OnEnter hooks. Assets are read back by the same keys Awake loads, and the stub
 * returns one shared object per key, so the tests see the plugin's writes. The stub's asset table
 * and hook events are static, so changes made by one Awake stay for the later ones.
 */
using System.Reflection;
using BepInEx;
using EntityStates.VoidMegaCrab.BackWeapon;
using EntityStates.VoidMegaCrab.Weapon;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace VoidDevastatorBuff.Tests
{
    public class VoidDevastatorBuffTests
    {
        private const string Crab = "RoR2/DLC1/VoidMegaCrab/";

        // Each test starts the plugin as the host does: one new plugin, then its Awake.
        public VoidDevastatorBuffTests()
        {
            new VoidDevastatorBuff().Awake();
        }

        /// <summary>
        /// Builds the key from the folder and the prefab name, so "VoidMegaCrabBody" becomes
        /// "RoR2/DLC1/VoidMegaCrab/VoidMegaCrabBody.prefab", the object that Awake must have
        /// edited.
        /// </summary>
        private static T Component<T>(string prefab) where T : MonoBehaviour, new()
        {
            return Addressables.LoadAssetAsync<GameObject>(Crab + prefab + ".prefab").WaitForCompletion().GetComponent<T>();
        }

        [Fact]
        public void HostReadsThePluginIdentity()
        {
            BepInPlugin plugin = typeof(VoidDevastatorBuff).GetCustomAttribute<BepInPlugin>();
            // ToString(3) gives major.minor.build, so the version string "1.0.0" reads back as
            // "1.0.0".
            Assert.Equal(("CalriBex.VoidDevastatorBuff", "VoidDevastatorBuff", "1.0.0"), (plugin.GUID, plugin.Name, plugin.Version.ToString(3)));
        }

        [Fact]
        public void BodyGetsArmorAndDamage()
        {
            CharacterBody body = Component<CharacterBody>("VoidMegaCrabBody");
            Assert.Equal((30f, 1f, 15f, 3f), (body.baseArmor, body.levelArmor, body.baseDamage, body.levelDamage));
        }

        [Fact]
        public void ProjectilesGetTheirEdits()
        {
            Assert.Equal(30f, Component<ProjectileImpactExplosion>("MegaCrabWhiteCannonStuckProjectile").lifetime);
            Assert.Equal(32f, Component<MegacrabProjectileController>("MegaCrabBlackCannonProjectile").whiteToBlackTransformationRadius);
            Assert.Equal(18f, Component<ProjectileImpactExplosion>("MegaCrabBlackCannonStuckProjectile1").blastRadius);
            Assert.Equal(18f, Component<ProjectileImpactExplosion>("MegaCrabBlackCannonStuckProjectile2").blastRadius);
            Assert.Equal(8, Component<ProjectileImpactExplosion>("VoidMegaCrabDeathBombProjectile").childrenCount);
        }

        [Fact]
        public void PrimarySkillCoolsDownWithoutReset()
        {
            SkillDef skill = Addressables.LoadAssetAsync<SkillDef>(Crab + "FireCrabWhiteCannon.asset").WaitForCompletion();
            // The stub's new SkillDef starts with the flag false, so the test sets it true and
            // runs Awake again. A false result then shows that Awake cleared the flag.
            skill.resetCooldownTimerOnUse = true;
            new VoidDevastatorBuff().Awake();
            Assert.Equal((4f, false), (skill.baseRechargeInterval, skill.resetCooldownTimerOnUse));
        }

        [Fact]
        public void OnlyWhiteCannonChargesInOneSecond()
        {
            // Both states start at baseDuration 2. The black one keeps the 2 that the stub's
            // OnEnter sets, so only the white state is changed by the hook.
            ChargeCrabCannonBase white = new ChargeCrabWhiteCannon { baseDuration = 2f };
            ChargeCrabCannonBase black = new ChargeCrabBlackCannon { baseDuration = 2f };
            white.OnEnter();
            black.OnEnter();
            Assert.Equal((1f, 2f), (white.duration, black.duration));
        }

        [Fact]
        public void OnlyWhiteCannonFiresWithWideSpread()
        {
            // The stub's own OnEnter leaves the spread alone, so the white state going from 20 to
            // 60 comes only from the plugin's hook.
            FireCrabCannonBase white = new FireCrabWhiteCannon { totalYawSpread = 20f };
            FireCrabCannonBase black = new FireCrabBlackCannon { totalYawSpread = 20f };
            white.OnEnter();
            black.OnEnter();
            Assert.Equal((60f, 20f), (white.totalYawSpread, black.totalYawSpread));
        }

        [Fact]
        public void MissileBarrageLastsOneAndAHalfSeconds()
        {
            FireVoidMissiles missiles = new FireVoidMissiles();
            missiles.OnEnter();
            // damageCoefficient, the wave count and the missile interval are static, so they are
            // read from the type, not from the instance.
            Assert.Equal((0.2f, 12, 0.125f, 1.5f), (FireVoidMissiles.damageCoefficient, FireVoidMissiles.totalMissileWaveCount, FireVoidMissiles.baseDurationBetweenMissiles, missiles.duration));
        }
    }
}
