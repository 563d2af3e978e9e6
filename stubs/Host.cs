// A plain stand-in for the plugin's host: the game, Unity, Addressables, BepInEx and the MMHOOK
// hooks. It is not the real host and holds only the members that the plugin calls.
using System;
using System.Collections.Generic;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = new Version(Version);
        }

        public string GUID { get; }
        public string Name { get; }
        public Version Version { get; }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
    }
}

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public class ScriptableObject
    {
    }

    public class GameObject
    {
        private readonly Dictionary<Type, object> components = new Dictionary<Type, object>();

        // With no asset files behind it, the object makes its one component of a type when first asked.
        public T GetComponent<T>() where T : MonoBehaviour, new()
        {
            // Unity's GetComponent returns null when the object has no component of that type;
            // this stub never does, because it adds a new T the first time a type is asked for.
            if (!components.TryGetValue(typeof(T), out object component))
            {
                components[typeof(T)] = component = new T();
            }
            return (T)component;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly Dictionary<object, object> assets = new Dictionary<object, object>();

        // Each key names one shared asset, so every load of a key returns the same object.
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) where T : new()
        {
            // Addressables fails the load when its catalog has no entry for the key; this stub
            // accepts any key and makes a new T for it, so a mistyped key still yields an object.
            if (!assets.TryGetValue(key, out object asset))
            {
                assets[key] = asset = new T();
            }
            return new AsyncOperationHandle<T>((T)asset);
        }
    }

    public struct AsyncOperationHandle<T>
    {
        private readonly T result;

        public AsyncOperationHandle(T result)
        {
            this.result = result;
        }

        public T WaitForCompletion() => result;
    }
}

namespace RoR2
{
    public class CharacterBody : UnityEngine.MonoBehaviour
    {
        public float baseArmor, levelArmor, baseDamage, levelDamage;
    }
}

namespace RoR2.Projectile
{
    public class ProjectileImpactExplosion : UnityEngine.MonoBehaviour
    {
        public float lifetime, blastRadius;
        public int childrenCount;
    }

    public class MegacrabProjectileController : UnityEngine.MonoBehaviour
    {
        public float whiteToBlackTransformationRadius;
    }
}

namespace RoR2.Skills
{
    public class SkillDef : UnityEngine.ScriptableObject
    {
        public float baseRechargeInterval;
        public bool resetCooldownTimerOnUse;
    }
}

namespace EntityStates.VoidMegaCrab.Weapon
{
    public abstract class ChargeCrabCannonBase
    {
        public float baseDuration, duration;

        /// <summary>
        /// Unity's state does more on entry than this stub, whose OnEnter only sets duration to
        /// baseDuration inside any hooks added to the matching On event.
        /// </summary>
        public void OnEnter() => On.EntityStates.VoidMegaCrab.Weapon.ChargeCrabCannonBase.Chain(self => self.duration = self.baseDuration)(this);
    }

    public class ChargeCrabWhiteCannon : ChargeCrabCannonBase
    {
    }

    public class ChargeCrabBlackCannon : ChargeCrabCannonBase
    {
    }

    public abstract class FireCrabCannonBase
    {
        public float totalYawSpread;

        public void OnEnter() => On.EntityStates.VoidMegaCrab.Weapon.FireCrabCannonBase.Chain(self => { })(this);
    }

    public class FireCrabWhiteCannon : FireCrabCannonBase
    {
    }

    public class FireCrabBlackCannon : FireCrabCannonBase
    {
    }
}

namespace EntityStates.VoidMegaCrab.BackWeapon
{
    public class FireVoidMissiles
    {
        public static float damageCoefficient, baseDurationBetweenMissiles, baseDuration;
        public static int totalMissileWaveCount;
        public float duration;

        public void OnEnter() => On.EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles.Chain(self => self.duration = baseDuration)(this);
    }
}

namespace On
{
    internal static class Detour
    {
        // Wraps orig in each hook in the order they were added, each given the one before it.
        internal static TOrig Chain<THook, TOrig>(THook hooks, TOrig orig, Func<THook, TOrig, TOrig> wrap) where THook : Delegate
        {
            foreach (THook hook in hooks?.GetInvocationList() ?? new Delegate[0])
            {
                orig = wrap(hook, orig);
            }
            return orig;
        }
    }
}

namespace On.EntityStates.VoidMegaCrab.Weapon
{
    using Charge = global::EntityStates.VoidMegaCrab.Weapon.ChargeCrabCannonBase;
    using Fire = global::EntityStates.VoidMegaCrab.Weapon.FireCrabCannonBase;

    public static class ChargeCrabCannonBase
    {
        public delegate void orig_OnEnter(Charge self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Charge self);
        public static event hook_OnEnter OnEnter;

        internal static orig_OnEnter Chain(orig_OnEnter orig) => Detour.Chain(OnEnter, orig, (hook, next) => self => hook(next, self));
    }

    public static class FireCrabCannonBase
    {
        public delegate void orig_OnEnter(Fire self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Fire self);
        public static event hook_OnEnter OnEnter;

        internal static orig_OnEnter Chain(orig_OnEnter orig) => Detour.Chain(OnEnter, orig, (hook, next) => self => hook(next, self));
    }
}

namespace On.EntityStates.VoidMegaCrab.BackWeapon
{
    using Missiles = global::EntityStates.VoidMegaCrab.BackWeapon.FireVoidMissiles;

    public static class FireVoidMissiles
    {
        public delegate void orig_OnEnter(Missiles self);
        public delegate void hook_OnEnter(orig_OnEnter orig, Missiles self);
        public static event hook_OnEnter OnEnter;

        internal static orig_OnEnter Chain(orig_OnEnter orig) => Detour.Chain(OnEnter, orig, (hook, next) => self => hook(next, self));
    }
}
