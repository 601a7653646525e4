/*
 * Assembles the game scene in code. It sets up a shaking camera, a canvas, an object factory fed
 * with the prefabs array, a sound object and one GameSystem object carrying the system components.
 * Build then calls the private builders for the hero, the enemies and the background, and lays out
 * the screen-sized attack button, the burning gauge, the town buttons with their alarm icons and
 * the potion buttons. After that it hands the canvas to PanelBuilder. State passes through locals:
 * the prefabs array goes to both the factory and BuildEnemies, and the church panel comes back
 * from PanelBuilder to the church alarm.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App
{
    // GameScene: camera, canvas, factories and systems, the hero, the enemies, the background, the HUD
    // and the town panels, with their inspector fields wired.
    public static class GameSceneBuilder
    {
        /// <summary>
        /// Order matters in two places. PanelBuilder runs after the town loop, so the returned
        /// church panel can be put on the church alarm. The sound list is read from Kit.Clips at
        /// the very end, after every builder here and in PanelBuilder has requested its clips.
        /// </summary>
        public static void Build()
        {
            Camera cam = StartSceneBuilder.Camera();
            cam.gameObject.AddComponent<ShakeCam>();
            Transform canvas = StartSceneBuilder.Canvas(cam);

            // The same prefabs array is kept for BuildEnemies, which picks its enemy prefabs out
            // of it by name.
            var factory = Kit.Go("Factory").AddComponent<ZFactory<GameObject>>();
            GameObject[] prefabs = Prefabs.Build();
            factory.m_Objects = prefabs;
            var sound = Kit.Go("Sound").AddComponent<Sound>();

            // Later steps add Cheat and PreLoader to this same object, so it ends up holding every
            // system component this method creates.
            GameObject system = Kit.Go("GameSystem");
            system.AddComponent<AutoSave>();
            system.AddComponent<Option>();
            system.AddComponent<QuitChecker>();
            system.AddComponent<DontSleep>();
            system.AddComponent<GameScene>().m_Bgm = Kit.Clip("Bgm");
            Kit.Go("AdMob").AddComponent<AdMob>().m_RewardAdId = "reward";

            BuildPlayer();
            BuildEnemies(prefabs);
            BuildBackground();

            // Created before the other UI built here, so UGUI draws the later siblings over it and
            // gives them the raycast first; the town, potion and cheat buttons stay clickable
            // above this screen-sized target.
            Kit.Button("AttackButton", canvas, 0, 0, Screen.width, Screen.height).m_ColorChange = false;
            // Fully transparent: the button still takes touches anywhere on screen but shows
            // nothing.
            canvas.Find("AttackButton").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            BuildBurningBar(canvas);
            ChurchPanel church = null;
            // Filled only for the first four town entries, so indices 0 to 3 are Smith, Church,
            // Pub and Achieve in that order.
            var alarms = new List<OnAlram>();
            string[] town = { "Smith", "Church", "Pub", "Achieve", "Menu" };
            for (int i = 0; i < town.Length; i++)
            {
                // Buttons sit in one row 140 apart: x goes -280, -140, 0, 140, 280 for i 0 to 4,
                // all at y -570 and 120 square.
                ZButton button = Kit.Button(town[i] + "Button", canvas, -280 + 140 * i, -570, 120, 120, town[i]);
                var se = button.gameObject.AddComponent<ButtonSe>();
                se.m_Se = Kit.Clip("ButtonSe");
                se.m_Type = ButtonSe.Type.Up;
                // Menu (i == 4) only gets the click sound; it has no shine, alarm icon or alarm
                // component.
                if (i == 4) continue;
                var shine = button.gameObject.AddComponent<ShiningImage>();
                shine.m_Image = button.GetComponent<Image>();
                shine.m_Hsb = Kit.Shader("HSB");
                shine.m_Duration = 0.5f;
                var icon = button.gameObject.AddComponent<AlramIcon>();
                icon.m_Scale = 1.2f;
                icon.m_ScaleDuration = 0.3f;
                icon.m_ShiningEffect = new ShiningEffect[] { shine };
                icon.m_Se = Kit.Clip("AlramSe");
                // The "!" text is the object the alarm icon switches on; it sits 45 right and 45
                // up from the button centre.
                icon.m_EnableObj = new[] { Kit.Text(town[i] + "Alram", button.transform, 45, 45, "!", 30, 30).gameObject };
                // The casts give the nested conditional expressions a common type; the chain maps
                // 0 to Smith, 1 to Church, 2 to Pub and 3 to Achieve.
                OnAlram alarm = i == 0 ? (OnAlram)button.gameObject.AddComponent<OnAlramSmith>()
                    : i == 1 ? button.gameObject.AddComponent<OnAlramChurch>()
                    : i == 2 ? (OnAlram)button.gameObject.AddComponent<OnAlramPub>()
                    : button.gameObject.AddComponent<OnAlramAchieve>();
                alarm.m_Alram = icon;
                alarms.Add(alarm);
            }
            BuildPotionButtons(canvas);
            // Raycast is off so this screen-sized overlay never catches touches meant for the
            // attack button, and the image itself starts disabled.
            Image cri = Kit.Img("CriticalPanel", canvas, 0, 0, Screen.width, Screen.height, new Color(1, 1, 1, 0), false);
            cri.enabled = false;
            var criPanel = cri.gameObject.AddComponent<CriticalPanel>();
            criPanel.m_Image = cri;
            criPanel.m_Sprite = new[] { Kit.Sprite("Critical0"), Kit.Sprite("Critical1") };
            criPanel.m_Duration = 0.5f;
            Kit.Button("CheatButton", canvas, -300, 500, 100, 60, "Cheat");
            var cheat = system.AddComponent<Cheat>();
            cheat.m_ButtonName = "CheatButton";
            // Each entry binds a key to a value under a save key; only the kill entry sets m_Stay.
            // The EnemyKill key is the same one PetUnlockPanel is given in PanelBuilder.
            cheat.m_Info = new[]
            {
                new Cheat.GsInfo { m_GsKey = "Gold", m_KeyCode = KeyCode.G, m_Value = 1000 },
                new Cheat.GsInfo { m_GsKey = "Dia", m_KeyCode = KeyCode.D, m_Value = 100 },
                new Cheat.GsInfo { m_GsKey = "Stone", m_KeyCode = KeyCode.S, m_Value = 100 },
                new Cheat.GsInfo { m_GsKey = "EnemyKill", m_KeyCode = KeyCode.K, m_Value = 1, m_Stay = true },
            };

            // alarms[1] is the church alarm by the loop order above, so this cast holds only while
            // the town array keeps Church second.
            GameObject[] panels = PanelBuilder.Build(canvas, out church);
            ((OnAlramChurch)alarms[1]).m_ChurchPanel = church;

            var preloader = system.AddComponent<PreLoader>();
            // A position 100000 units out on both x and y.
            preloader.m_TempPos = new Vector3(100000, 100000, 0);
            preloader.m_Panel = panels;
            // The HitEffect and CriHitEffect keys match the effect names given to the player in
            // BuildPlayer.
            preloader.m_PoolObject = new[]
            {
                new PreLoader.ObjectInfo { m_Key = "DamageText", m_Num = 3 },
                new PreLoader.ObjectInfo { m_Key = "CoinText", m_Num = 2 },
                new PreLoader.ObjectInfo { m_Key = "HitEffect", m_Num = 2 },
                new PreLoader.ObjectInfo { m_Key = "CriHitEffect", m_Num = 2 },
            };
            // Kit.Clip caches every clip it creates, so reading the cache last collects every clip
            // the scene builders asked for.
            sound.m_Objects = Kit.Clips.Values.ToArray();
        }

        /// <summary>
        /// Builds the hero at (-2, -2.5) and wires Player, PlayerBuffSystem and PotionSystem to
        /// each other. The buff system gets the player and the potion system, the potion system
        /// gets the buff system back, and both shop buffs point at that same buff system. Skin,
        /// weapon and pet lists come from every asset of that type under Resources, so their counts
        /// follow the project's data.
        /// </summary>
        static void BuildPlayer()
        {
            GameObject go = Kit.Go("Player", null, -2, -2.5f);
            go.tag = "Player";
            var player = go.AddComponent<Player>();
            var buffs = go.AddComponent<PlayerBuffSystem>();
            var potions = go.AddComponent<PotionSystem>();
            go.AddComponent<ChurchBuff>().m_BuffSystem = buffs;
            go.AddComponent<PubBuff>().m_BuffSystem = buffs;

            SpriteRenderer hero = Kit.Sr("Hero", go.transform, 0, 0);
            var skins = Resources.LoadAll<SkinData>(string.Empty).Select(s => s.name).ToArray();
            var weapons = Resources.LoadAll<WeaponData>(string.Empty).Select(s => s.name).ToArray();
            // Each skin name yields two clip names, taken skin by skin: a skin asset named X gives
            // X_Attack1 and X_Attack2.
            player.m_Anim = Prefabs.Animator(hero.gameObject, hero, skins.SelectMany(s => new[] { s + "_Attack1", s + "_Attack2" }), 4, 0.05f, false);
            SpriteRenderer weapon = Kit.Sr("Weapon", go.transform, 0.4f, 0);
            player.m_WeaponAnim = Prefabs.Animator(weapon.gameObject, weapon, weapons.SelectMany(s => new[] { s + "_Attack1", s + "_Attack2" }), 4, 0.05f, false);
            player.m_CharSr = hero;
            player.m_WeaponSr = weapon;
            // Two attack boxes at local x 1.25. With the player at world x -2, the boxes are
            // centred at -0.75 and, being 1.5 wide, cover -1.5 to 0. That span includes the enemy
            // stop position -0.8 set in BuildEnemies.
            player.m_MeleeAtk = new MeleeAtk[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject melee = Kit.Go("Melee" + (i + 1), go.transform, 1.25f, 0);
                var bounds = melee.AddComponent<ZBounds>();
                bounds.m_Bounds = new Bounds(Vector3.zero, new Vector3(1.5f, 1, 1));
                var atk = melee.AddComponent<MeleeAtk>();
                atk.m_AtkBounds = bounds;
                // Both attacks share the weapon animator built above.
                atk.m_Anim = player.m_WeaponAnim;
                atk.m_TargetTag = "Enemy";
                atk.m_Se = Kit.Clip("SwingSe");
                player.m_MeleeAtk[i] = atk;
            }
            var hitArea = Kit.Go("HitArea", go.transform, 1.5f, 0).AddComponent<ZBounds>();
            hitArea.m_Bounds = new Bounds(Vector3.zero, new Vector3(0.4f, 0.6f, 0));
            player.m_EffectBounds = hitArea;

            // One pet slot per PetData asset; with none, the sprite array is empty and no pet
            // objects are made.
            int pets = Resources.LoadAll<PetData>(string.Empty).Length;
            player.m_PetSr = new SpriteRenderer[pets];
            for (int i = 0; i < pets; i++)
            {
                // Pets line up behind the hero 0.5 apart: x is -0.8, -1.3, -1.8 for the first
                // three, all 1.2 up.
                GameObject pet = Kit.Go("Pet" + i, go.transform, -0.8f - 0.5f * i, 1.2f);
                var floating = pet.AddComponent<Pet>();
                floating.m_XRange = 0.1f;
                floating.m_YRange = 0.2f;
                floating.m_Speed = 3;
                floating.m_MaxTime = 6.28f;
                floating.m_Delay = 0.5f;
                player.m_PetSr[i] = Kit.Sr("PetSprite" + i, pet.transform, 0, 0);
            }
            var effects = new List<GameObject>();
            // Four buff effects, all starting inactive; they are handed to the buff system in this
            // order.
            foreach (string name in new[] { "BurningEffect", "APotionEffect", "BPotionEffect", "CPotionEffect" })
            {
                SpriteRenderer sr = Kit.Sr(name, go.transform, 0, 0);
                var smooth = sr.gameObject.AddComponent<SmoothActive>();
                smooth.m_Sr = new[] { sr };
                smooth.m_Duration = 0.3f;
                sr.gameObject.SetActive(false);
                effects.Add(sr.gameObject);
            }

            player.m_AtkMult = 1;
            player.m_CriPer = 10;
            player.m_CriMult = 2;
            player.m_AtkState = "Attack";
            player.m_AutoAttackTime = 1;
            player.m_TouchToBurning = 2;
            player.m_BurningDurationMult = 1;
            player.m_BurningEndDuration = 1;
            player.m_CriShake = new Player.ShakeInfo { m_Swing = 0.1f, m_Duration = 0.2f, m_Delay = 0.02f };
            player.m_BurningBuff = "Buff_Burning";
            player.m_BurningKey = "BurningCount";
            player.m_BuffSystem = buffs;
            player.m_BurningSe = Kit.Clip("BurningSe");
            player.m_NormalHitEft = "HitEffect";
            player.m_CriHitEft = "CriHitEffect";
            player.m_HitSe = new[] { Kit.Clip("HitSe0"), Kit.Clip("HitSe1") };
            player.m_CriSe = new[] { Kit.Clip("CriSe") };

            buffs.m_Player = player;
            buffs.m_PotionSystem = potions;
            buffs.m_BuffEffect = effects.ToArray();
            potions.m_BuffSystem = buffs;
            potions.m_UseSe = Kit.Clip("PotionUseSe");
            potions.m_UISe = Kit.Clip("UISe");
            // Each key becomes one entry; APotion gives button key APotion, buff Buff_APotion and
            // the PotionData loaded from Resources under APotion. The keys match the button names
            // made in BuildPotionButtons, and Resources.Load returns null for a missing asset.
            potions.m_Potion = new[] { "APotion", "BPotion", "CPotion" }.Select(key => new PotionSystem.PotionInfo
            {
                m_ButtonKey = key,
                m_BuffName = "Buff_" + key,
                m_Data = Resources.Load<PotionData>(key),
            }).ToArray();
        }

        /// <summary>
        /// Builds one spawn table: nine copies of the Enemy prefab plus one GemEnemy, and the Boss
        /// prefab alone. First throws if no prefab of that name is in the array, so the array must
        /// hold Enemy, GemEnemy and Boss.
        /// </summary>
        static void BuildEnemies(GameObject[] prefabs)
        {
            var mgr = Kit.Go("EnemyMgr").AddComponent<EnemyMgr>();
            var spawn = ScriptableObject.CreateInstance<SpawnData>();
            spawn.m_MinLv = 0;
            spawn.m_MaxLv = -1;
            GameObject enemy = prefabs.First(p => p.name == "Enemy"), gem = prefabs.First(p => p.name == "GemEnemy");
            spawn.m_Enemys = Enumerable.Repeat(enemy, 9).Concat(new[] { gem }).ToArray();
            spawn.m_Boss = new[] { prefabs.First(p => p.name == "Boss") };
            mgr.m_SpawnData = new[] { spawn };
            mgr.m_InitHp = 10;
            mgr.m_InitHpUp = 2;
            mgr.m_BossHpMult = 5;
            mgr.m_BossSpawnLv = 10;
            mgr.m_EnemyMoveSpeed = 3;
            mgr.m_EnemyMoveMin = 1;
            mgr.m_EnemySpacing = 0.5f;
            mgr.m_SpawnEnemyNum = 3;
            mgr.m_EnemyTag = "Enemy";
            // Both markers share the player's y of -2.5; enemies start at x 1.5 and stop at -0.8,
            // in front of the hero at -2.
            mgr.m_FirstSpawnPos = Kit.Go("FirstSpawnPos", null, 1.5f, -2.5f).transform;
            mgr.m_EnemyStopPos = Kit.Go("EnemyStopPos", null, -0.8f, -2.5f).transform;
        }

        /// <summary>
        /// Three backgrounds under one root at z 5, each with its own colour fade; only index 1 is
        /// flagged for the cloud. A 720 by 1280 sprite at 100 pixels per unit spans 7.2 by 12.8
        /// world units, and the cloud 7.2 by 3 at y 3.
        /// </summary>
        static void BuildBackground()
        {
            GameObject root = Kit.Go("Background", null, 0, 0, 5);
            var bgMgr = root.AddComponent<BgMgr>();
            Color[] colors = { new Color(0.6f, 0.8f, 1), new Color(1, 0.7f, 0.5f), new Color(0.3f, 0.3f, 0.5f) };
            bgMgr.m_Info = new BgMgr.BgInfo[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                SpriteRenderer sr = Kit.Sr("Bg" + i, root.transform, 0, 0, Kit.Sprite("Bg" + i, 720, 1280));
                bgMgr.m_Info[i] = new BgMgr.BgInfo { m_Bg = ColorAnim(sr, colors[i]), m_Cloud = i == 1 };
            }
            SpriteRenderer cloud = Kit.Sr("Cloud", root.transform, 0, 3, Kit.Sprite("Cloud", 720, 300));
            bgMgr.m_Clound = ColorAnim(cloud, Color.white);
            bgMgr.m_ChangeKill = 20;
        }

        /// <summary>
        /// Gives the sprite a SpriteColorAnim that does not play on its own and fades in over one
        /// second: the gradient runs from the given colour with alpha 0 to the same colour opaque.
        /// </summary>
        static ColorAnim ColorAnim(SpriteRenderer sr, Color color)
        {
            var anim = sr.gameObject.AddComponent<SpriteColorAnim>();
            anim.m_Sr = sr;
            anim.m_AutoPlay = false;
            // global:: is needed because inside this class ColorAnim names this method, not the
            // type that holds PlayType.
            anim.m_Type = global::ColorAnim.PlayType.Clamp;
            anim.m_Duration = 1;
            anim.m_OriginColor = color;
            anim.m_Gradient = Kit.Gradient(new Color(color.r, color.g, color.b, 0), color);
            return anim;
        }

        /// <summary>
        /// Orange filled bar, 600 wide at y 560, starting empty. Its shine is added but disabled,
        /// and BurningGauge reaches the image through ImageGauge.
        /// </summary>
        static void BuildBurningBar(Transform canvas)
        {
            Image bar = Kit.Img("BurningGauge_Bar", canvas, 0, 560, 600, 40, new Color(1, 0.5f, 0), false);
            bar.type = Image.Type.Filled;
            bar.fillAmount = 0;
            var shine = bar.gameObject.AddComponent<ShiningImage>();
            shine.m_Image = bar;
            shine.m_Hsb = Kit.Shader("HSB");
            shine.m_Duration = 0.5f;
            shine.enabled = false;
            var gauge = bar.gameObject.AddComponent<ImageGauge>();
            gauge.m_Image = bar;
            bar.gameObject.AddComponent<BurningGauge>().m_Gauge = gauge;
        }

        /// <summary>
        /// Three buttons stacked at x 290, with y at -180, -310 and -440. Each label is the key's
        /// first letter, so APotion shows A. Each button object is named by its key, which
        /// PotionSystem's entries and PotionEmptyEffect's save key reuse.
        /// </summary>
        static void BuildPotionButtons(Transform canvas)
        {
            string[] keys = { "APotion", "BPotion", "CPotion" };
            for (int i = 0; i < keys.Length; i++)
            {
                ZButton button = Kit.Button(keys[i], canvas, 290, -180 - 130 * i, 110, 110, keys[i].Substring(0, 1));
                // Half-transparent black overlay over the whole button, of filled type and
                // starting at 0 so nothing is covered yet.
                Image cool = Kit.Img("CoolTime", button.transform, 0, 0, 110, 110, new Color(0, 0, 0, 0.5f), false);
                cool.type = Image.Type.Filled;
                cool.fillAmount = 0;
                var plus = button.gameObject.AddComponent<PotionPlusIcon>();
                plus.m_PotionKey = keys[i];
                plus.m_Image = Kit.Img("Plus", button.transform, 40, -40, 30, 30, Color.green, false);
                var hsb = button.gameObject.AddComponent<ImageHSB>();
                hsb.m_Shader = Kit.Shader("UIHSB");
                var empty = button.gameObject.AddComponent<PotionEmptyEffect>();
                empty.m_GsKey = keys[i];
                empty.m_Hsb = hsb;
            }
        }
    }
}
