// Does the host's part with the stand-in in stubs/: loads the plugin as BepInEx would, then enters
// the Void Devastator's states as the game would, and prints what the plugin changed.
using System;
using System.Reflection;
using BepInEx;
using EntityStates.VoidMegaCrab.BackWeapon;
using EntityStates.VoidMegaCrab.Weapon;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using Plugin = VoidDevastatorBuff.VoidDevastatorBuff;

// Reads the plugin's BepInPlugin attribute, builds the plugin and calls Awake directly, then
// prints prefab and skill values read from the plugin's fields. After that it enters each cannon
// charge and fire state and the missile state, and prints the values they hold once OnEnter has
// run. GetCustomAttribute returns null when the attribute is absent, so the next line would then
// throw.
BepInPlugin identity = typeof(Plugin).GetCustomAttribute<BepInPlugin>();
Console.WriteLine($"Loading {identity.Name} {identity.Version} ({identity.GUID})");
var plugin = new Plugin();
plugin.Awake();

CharacterBody body = plugin.crabPrefab.GetComponent<CharacterBody>();
Console.WriteLine($"Body: armor {body.baseArmor} +{body.levelArmor}, damage {body.baseDamage} +{body.levelDamage} a level");
Console.WriteLine($"White hole lifetime {Explosion(plugin.whiteholePrefab).lifetime}");
Console.WriteLine($"Black hole radius {plugin.blackholePrefab.GetComponent<MegacrabProjectileController>().whiteToBlackTransformationRadius}");
Console.WriteLine($"Stuck black holes blast radius {Explosion(plugin.blackholestuckPrefab1).blastRadius} and {Explosion(plugin.blackholestuckPrefab2).blastRadius}");
Console.WriteLine($"Death bomb children {Explosion(plugin.deathbombPrefab).childrenCount}");
Console.WriteLine($"Primary skill cooldown {plugin.crabm1skill.baseRechargeInterval} s, reset on use {plugin.crabm1skill.resetCooldownTimerOnUse}");

// The game sets each state's fields from its configuration before entering it.
foreach (ChargeCrabCannonBase charge in new ChargeCrabCannonBase[] { new ChargeCrabWhiteCannon { baseDuration = 2f }, new ChargeCrabBlackCannon { baseDuration = 2f } })
{
    // The printed duration is read after OnEnter, so it shows whatever OnEnter derived from the
    // preset baseDuration of 2.
    charge.OnEnter();
    Console.WriteLine($"{charge.GetType().Name} charges in {charge.duration} s");
}
foreach (FireCrabCannonBase fire in new FireCrabCannonBase[] { new FireCrabWhiteCannon { totalYawSpread = 20f }, new FireCrabBlackCannon { totalYawSpread = 20f } })
{
    // The spread is preset to 20 and read back after OnEnter, so any other printed value was set
    // during OnEnter.
    fire.OnEnter();
    Console.WriteLine($"{fire.GetType().Name} yaw spread {fire.totalYawSpread}");
}
var missiles = new FireVoidMissiles();
missiles.OnEnter();
// Wave count and damage coefficient are static, read through the type rather than the instance.
Console.WriteLine($"Void missiles: {FireVoidMissiles.totalMissileWaveCount} waves at {FireVoidMissiles.damageCoefficient} damage over {missiles.duration} s");

// Local helper behind the lifetime, blast radius and children prints, fetching each prefab's
// ProjectileImpactExplosion.
static ProjectileImpactExplosion Explosion(GameObject prefab) => prefab.GetComponent<ProjectileImpactExplosion>();
