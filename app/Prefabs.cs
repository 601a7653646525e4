/*
 * Builds in code the template objects that GameScene hands out: two fade images, three enemies, an
 * HP bar, three floating texts, two hit effects, three potion drops and a set of buffs. Each
 * helper makes a GameObject through Kit, adds and wires its components, then returns what
 * Host.MakePrefab gives back for it. Build collects these into one array in a fixed order. Buff<T>
 * builds through the non-generic Buff and then adds an effect name, and HitEffect builds its
 * frames through the public Animator helper.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace App
{
    // The prefabs that ZFactory<GameObject> and ObjectPool hand out in GameScene.
    public static class Prefabs
    {
        public static GameObject[] Build()
        {
            // The list starts with the two fades from StartSceneBuilder.Fades, which creates new
            // fade objects on each call.
            var list = new List<GameObject>(StartSceneBuilder.Fades());
            list.Add(Enemy("Enemy", 100, false));
            list.Add(Enemy("GemEnemy", 100, true));
            list.Add(Enemy("Boss", 150, false));
            list.Add(HpBar());
            list.Add(FloatText("DamageText"));
            list.Add(FloatText("CoinText"));
            list.Add(FloatText("DiaText"));
            list.Add(HitEffect());
            list.Add(CriHitEffect());
            // Each potion name is also the sprite name that PotionDrop asks Kit.Sprite for.
            foreach (string potion in new[] { "APotion", "BPotion", "CPotion" }) list.Add(PotionDrop(potion));
            // Only these four buffs get an effect name, and only Buff_APotion gets a nonzero value
            // (2).
            list.Add(Buff<Buff_Burning>("Buff_Burning", 5, 0, "BurningEffect"));
            list.Add(Buff<Buff_APotion>("Buff_APotion", 10, 2, "APotionEffect"));
            list.Add(Buff<Buff_BPotion>("Buff_BPotion", 10, 0, "BPotionEffect"));
            list.Add(Buff<Buff_CPotion>("Buff_CPotion", 10, 0, "CPotionEffect"));
            Type[] church = { typeof(Buff_Church01), typeof(Buff_Church02), typeof(Buff_Church03), typeof(Buff_Church04),
                typeof(Buff_Church05), typeof(Buff_Church06), typeof(Buff_Church07), typeof(Buff_Church08) };
            // Each church buff is named after its own type, for example Buff_Church03, with
            // duration -1 and value 0.
            foreach (Type t in church) list.Add(Buff(t, t.Name, -1, 0));
            // Pet and skin buffs reuse church buff classes under their own names, so
            // Buff_Church01, for example, is built three times under three names.
            list.Add(Buff(typeof(Buff_Church01), "Pet_Atk", -1, 0));
            list.Add(Buff(typeof(Buff_Church02), "Pet_Cri", -1, 0));
            list.Add(Buff(typeof(Buff_Church05), "Pet_Gold", -1, 0));
            list.Add(Buff(typeof(Buff_Church05), "Skin_Gold", -1, 0));
            list.Add(Buff(typeof(Buff_Church01), "Skin_Atk", -1, 0));
            return list.ToArray();
        }

        static GameObject Enemy(string name, int size, bool gem)
        {
            // The size is used for both sprite sides, so Boss is 150 by 150 and the two other
            // enemies are 100 by 100.
            SpriteRenderer sr = Kit.Sr(name, null, 0, 0, Kit.Sprite(name, size, size));
            GameObject go = sr.gameObject;
            go.tag = "Enemy";
            // Hp is added first so the Enemy component can be given it directly, without searching
            // for it.
            var hp = go.AddComponent<Hp>();
            var enemy = go.AddComponent<Enemy>();
            enemy.m_Hp = hp;
            enemy.m_DiaDrop = gem;
            var flash = go.AddComponent<DamageEffect>();
            flash.m_Renderer = sr;
            flash.m_Shader = Kit.Shader("HSB");
            flash.m_Brightness = 1;
            flash.m_Duration = 0.2f;
            // The damage flash is hooked to the Hp damage event, which FeedDamage raises on every
            // hit it accepts.
            hp.m_DamageEvent.AddPersistentListener(new UnityAction(flash.OnDamage));
            return Host.MakePrefab(go);
        }

        static GameObject HpBar()
        {
            GameObject root = Kit.Go("HpBar");
            SpriteRenderer sr = Kit.Sr("Gauge", root.transform, 0, 0);
            // Sliced mode lets size set the bar to 1 by 0.12 instead of scaling the sprite.
            sr.drawMode = SpriteDrawMode.Sliced;
            sr.size = new Vector2(1, 0.12f);
            sr.color = Color.red;
            var gauge = sr.gameObject.AddComponent<SpriteGauge>();
            gauge.m_Sr = sr;
            // HpToGauge.m_Hp is not set here, and its Update does nothing while it is null, so the
            // bar moves only once an Hp is assigned.
            sr.gameObject.AddComponent<HpToGauge>().m_Gauge = gauge;
            return Host.MakePrefab(root);
        }

        static GameObject FloatText(string name)
        {
            var text = Kit.Go(name).AddComponent<TextMeshPro>();
            text.gameObject.AddComponent<PoolTag>();
            var fade = text.gameObject.AddComponent<SmoothDestroy>();
            fade.m_Text = new[] { text };
            // An empty array, not null, so that SmoothDestroy fades only the text.
            fade.m_Sr = new SpriteRenderer[0];
            fade.m_Duration = 0.6f;
            return Host.MakePrefab(text.gameObject);
        }

        /// <summary>
        /// Adds a SimpleAnimator and one child per state, named after that state, each holding a
        /// clip with `frames` frames from Kit.Frames and sharing the same loop flag and delay.
        /// HitEffect, for example, gets one non-looping state "Play" with 3 frames at 0.05 s each.
        /// </summary>
        public static SimpleAnimator Animator(GameObject go, SpriteRenderer sr, IEnumerable<string> states, int frames, float delay, bool loop)
        {
            var anim = go.AddComponent<SimpleAnimator>();
            anim.m_Sr = sr;
            var list = new List<ZAniState>();
            foreach (string state in states)
            {
                var clip = Kit.Go(state, go.transform).AddComponent<SimpleAniClip>();
                clip.m_Loop = loop;
                clip.m_Delay = delay;
                clip.m_Sprite = Kit.Frames(state, frames);
                list.Add(new ZAniState { state = state, clip = clip });
            }
            anim.m_States = list.ToArray();
            return anim;
        }

        static GameObject HitEffect()
        {
            SpriteRenderer sr = Kit.Sr("HitEffect", null, 0, 0);
            sr.gameObject.AddComponent<PoolTag>();
            Animator(sr.gameObject, sr, new[] { "Play" }, 3, 0.05f, false);
            sr.gameObject.AddComponent<AnimatorEffect>();
            return Host.MakePrefab(sr.gameObject);
        }

        static GameObject CriHitEffect()
        {
            SpriteRenderer sr = Kit.Sr("CriHitEffect", null, 0, 0);
            sr.gameObject.AddComponent<PoolTag>();
            // The critical hit has no animator, and AutoDestroy removes it after 0.3 s.
            sr.gameObject.AddComponent<AutoDestroy>().m_Duration = 0.3f;
            return Host.MakePrefab(sr.gameObject);
        }

        static GameObject PotionDrop(string name)
        {
            SpriteRenderer sr = Kit.Sr(name, null, 0, 0, Kit.Sprite(name, 50, 50));
            GameObject go = sr.gameObject;
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            var bounce = go.AddComponent<RandomBounce>();
            bounce.m_Angle = 90;
            bounce.m_RandRange = 30;
            bounce.m_Speed = 6;
            bounce.m_RandSpeed = 1;
            bounce.m_ZOrder = -1;
            var potion = go.AddComponent<Potion>();
            potion.m_BounceNum = 3;
            potion.m_RotSpeed = 360;
            potion.m_RecoverSpeed = 5;
            potion.m_Durtaion = 3;
            potion.m_bPickWait = true;
            potion.m_Bounce = bounce;
            potion.m_SpawnSe = Kit.Clip("PotionDropSe");
            potion.m_PickSe = Kit.Clip("PotionPickSe");
            return Host.MakePrefab(go);
        }

        /// <summary>
        /// T only picks the component type; the name, duration and value are handled by the Type
        /// overload.
        /// </summary>
        static GameObject Buff<T>(string name, float duration, float value, string effect) where T : PBuff
        {
            GameObject go = Buff(typeof(T), name, duration, value);
            // Replaces the empty effect array set in Buff with a single effect name;
            // GetComponent<PBuff> finds the T component because T derives from PBuff.
            go.GetComponent<PBuff>().m_BuffEffect = new[] { effect };
            return go;
        }

        static GameObject Buff(Type type, string name, float duration, float value)
        {
            // The cast throws InvalidCastException if the type does not derive from PBuff.
            var buff = (PBuff)Kit.Go(name).AddComponent(type);
            buff.m_Duration = duration;
            buff.m_Value = value;
            buff.m_BuffEffect = new string[0];
            buff.gameObject.AddComponent<PoolTag>();
            return Host.MakePrefab(buff.gameObject);
        }
    }
}
