// The GamePlay scene (build index 1), built in code in place of the scene file, and the prefabs
// it loads: the three heroes ("Prefab/DragonFist", "Prefab/SilverThunder", "Prefab/LadyOfDeath")
// and what the ObjectPooler hands out by tag.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the GamePlay scene's objects and the hero prefabs in code, and wires their fields to
    /// one another. Field values are set here; the scripts that read them are not.
    /// </summary>
    static class GamePlay
    {
        /// <summary>
        /// Used twice: it is registered under "Character" in Prefabs and set as each hero body's
        /// layer in Hero. Both uses read this one constant, so changing it changes both.
        /// </summary>
        public const int CharacterLayer = 8;

        // The heroes, registered for Resources.Load. Each has its body on the Character layer and
        // the hitboxes of its attacks and skills, tagged as the enemies read them.
        public static void Prefabs()
        {
            // The layer name is registered before any hero prefab is built, so the name and each
            // hero's layer number stay consistent.
            LayerMask.layers["Character"] = CharacterLayer;
            // Type 1 gives this hero the tag "Char1", and its base attack hitbox is tagged "Char1"
            // as well. The callback adds the skill hitboxes after Hero has added the Char1
            // component.
            Resources.assets["Prefab/DragonFist"] = Hero<Char1>("DragonFist", 1, hero =>
            {
                hero.boxSkill1 = Hitbox("FireBall", hero.gameObject, "FireBall", 3, 4);
                hero.boxSkill2 = Hitbox("Kill2", hero.gameObject, "boxKill2", 1.5f, 3);
                // Skill3 is a bare parent with no collider of its own. Its two hitboxes are
                // children, so switching boxSkill3 switches both at once.
                hero.boxSkill3 = Ui.Obj("Skill3", hero.gameObject, false);
                // Left is centred at x -3 with width 3, so it spans local x -4.5 to -1.5. Right
                // mirrors it from 1.5 to 4.5. Each child is set active here, which leaves the
                // parent alone in deciding whether they show.
                Hitbox("Left", hero.boxSkill3, "EfSkill3Left", -3, 3).SetActive(true);
                Hitbox("Right", hero.boxSkill3, "EfSkill3Right", 3, 3).SetActive(true);
            });
            Resources.assets["Prefab/SilverThunder"] = Hero<Char2>("SilverThunder", 2, hero =>
            {
                // Attacks 2 to 4 carry the same "Char2" tag as the base attack made in Hero. A hit
                // from any of the four is therefore told apart by the object it touched, not by
                // its tag.
                hero.eventAttack2 = Hitbox("Attack2", hero.gameObject, "Char2", 1.2f, 1.5f);
                hero.eventAttack3 = Hitbox("Attack3", hero.gameObject, "Char2", 1.2f, 1.5f);
                hero.eventAttack4 = Hitbox("Attack4", hero.gameObject, "Char2", 1.5f, 2);
                hero.boxSkill1 = Hitbox("Ice", hero.gameObject, "boxSkill1Char2", 2, 4);
                hero.boxSkill2 = Hitbox("Kill2", hero.gameObject, "boxKill2Char2", 1.5f, 3);
            });
            Resources.assets["Prefab/LadyOfDeath"] = Hero<Char3>("LadyOfDeath", 3, hero =>
            {
                hero.boxSkill1 = Hitbox("Skill1", hero.gameObject, "EfSkill1_Char3", 2, 3);
                hero.boxSkill2 = Hitbox("Kill2", hero.gameObject, "boxKill2Char3", 1.5f, 3);
                // Kill3 is centred on the hero (x 0) with width 6, so it reaches 3 units to each
                // side.
                hero.boxSkill3 = Hitbox("Kill3", hero.gameObject, "boxKill3_char3", 0, 6);
            });
        }

        /// <summary>
        /// Builds one hero. The steps are: a body on CharacterLayer tagged "Char" + type; a
        /// Rigidbody2D; CharControl with a 1×2 box; one Animator, shared by CharControl and the
        /// hero script T; the LevelUp effect; and the base attack hitbox. Only then is skills
        /// called, so the callback can rely on hero and hero.gameObject already existing.
        /// </summary>
        static GameObject Hero<T>(string name, int type, System.Action<T> skills) where T : CharBase
        {
            return Ui.Prefab(() =>
            {
                var go = new GameObject(name);
                go.layer = CharacterLayer;
                go.tag = "Char" + type;
                go.AddComponent<Rigidbody2D>();
                CharControl control = go.AddComponent<CharControl>();
                control.typeChar = type;
                control.boxCharacter = go.AddComponent<BoxCollider2D>();
                control.boxCharacter.size = new Vector2(1, 2);
                control.allAnim = go.AddComponent<Animator>();
                T hero = go.AddComponent<T>();
                // The hero script gets the same Animator instance that CharControl holds, so both
                // drive one animation state.
                hero.allAnim = control.allAnim;
                hero.levelUp = Effect("LevelUp", go);
                // The base attack sits at local x 1.2 with width 1.5, covering x 0.45 to 1.95 in
                // front of the body.
                hero.eventAttack = Hitbox("Attack", go, "Char" + type, 1.2f, 1.5f);
                skills(hero);
                return go;
            });
        }

        /// <summary>
        /// Makes a trigger box 2 units high, offset along x from its parent. For example, FireBall
        /// (x 3, width 4) spans local x 1 to 5. A negative x places the box on the left.
        /// </summary>
        static GameObject Hitbox(string name, GameObject parent, string tag, float x, float width)
        {
            GameObject box = Ui.Obj(name, parent, false);
            box.tag = tag;
            box.transform.localPosition = new Vector3(x, 0, 0);
            BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(width, 2);
            // Setting isTrigger makes the box report overlaps instead of blocking bodies.
            collider.isTrigger = true;
            return box;
        }

        // An effect that goes off by itself once its animation has played.
        static GameObject Effect(string name, GameObject parent)
        {
            GameObject effect = Ui.Obj(name, parent, false);
            // DestroyUnit is handed the Animator that sits on its own object, which is the
            // animation it waits on.
            effect.AddComponent<DestroyUnit>().anim = effect.AddComponent<Animator>();
            return effect;
        }

        /// <summary>
        /// Builds a pool prefab tagged with the same string as its name. With effect set, the
        /// object gets the Effect setup (DestroyUnit and Animator); otherwise it is a plain object.
        /// </summary>
        static GameObject Pooled(string tag, bool effect)
        {
            return Ui.Prefab(() =>
            {
                GameObject go = effect ? Effect(tag, null) : Ui.Obj(tag, null);
                go.tag = tag;
                return go;
            });
        }

        // A hit number: its text shows the hero's last damage, then it goes off by itself.
        static GameObject HitNumber<T>(string tag, System.Action<T, Text> text) where T : Component
        {
            return Ui.Prefab(() =>
            {
                GameObject go = Effect(tag, null);
                // The object is set active after Effect has built it, and before the text
                // component and label are attached.
                go.SetActive(true);
                go.tag = tag;
                // The callback stores the new Text label in the component's own field, such as
                // NbHit.txtHit. This is how one builder serves both hit-number kinds.
                text(go.AddComponent<T>(), Ui.Label("Text", go));
                return go;
            });
        }

        // Enemy1..Enemy15: one Enemy script on each, its kind's stats read from the game data.
        static Enemy EnemyPrefab(int type)
        {
            return Ui.Prefab(() =>
            {
                Enemy enemy = Body<Enemy>("Enemy" + type, type, 1);
                // The modulo is applied before the multiplication, giving (type % 3) × 0.5. Type 3
                // gets 2, type 1 gets 2.5 and type 5 gets 3, so speeds cycle through these three
                // values.
                enemy.speed = 2 + type % 3 * 0.5f;
                return enemy;
            });
        }

        // An Enemy's body: its skeleton, rigidbody and box, its clips and where its hit numbers show.
        static T Body<T>(string name, int type, float width) where T : Enemy
        {
            // Shared by EnemyPrefab and Boss: Boss passes RaidBoss as T, so both end up with the
            // same body, collider and clip names.
            T enemy = Ui.Add<T>(name, null, false);
            GameObject go = enemy.gameObject;
            enemy.typeE = type;
            enemy.allAnimEne = go.AddComponent<Spine.Unity.SkeletonAnimation>();
            go.AddComponent<MeshRenderer>();
            enemy.rid2d = go.AddComponent<Rigidbody2D>();
            enemy.boxEne = go.AddComponent<BoxCollider2D>();
            // Width comes from the caller and height is fixed at 2. Ordinary enemies are 1 wide
            // and raid bosses 2.
            enemy.boxEne.size = new Vector2(width, 2);
            enemy.adventAnimation = "advent";
            enemy.idleAnimation = "idle";
            enemy.walkAnimation = "walk";
            enemy.attackAnimation = "attack";
            enemy.dieAnimation = "die";
            enemy.spawnHit = Ui.Obj("SpawnHit", go).transform;
            // The hit spot sits 2 units above the body's origin.
            enemy.spawnHit.localPosition = new Vector3(0, 2, 0);
            return enemy;
        }

        // A raid boss: its life is the HUD's boss bar, its attacks are hitboxes, each with its attack script.
        static RaidBoss Boss(string name, params System.Type[] attacks)
        {
            return Ui.Prefab(() =>
            {
                // Every raid boss is built as type 15, with width 2. The lines below then override
                // level, speed, range and health.
                RaidBoss boss = Body<RaidBoss>(name, 15, 2);
                boss.levelEnemy = 5;
                boss.speed = 1;
                boss.attackRange = 2.5f;
                boss.healthMax = 3000;
                // Each attack type becomes an inactive child named after the type, carrying that
                // script and a 3×2 trigger box. The list keeps the order in which the types were
                // passed to Boss.
                boss.attacks = attacks.Select(a =>
                {
                    GameObject attack = Ui.Obj(a.Name, boss.gameObject, false);
                    attack.AddComponent(a);
                    BoxCollider2D box = attack.AddComponent<BoxCollider2D>();
                    box.size = new Vector2(3, 2);
                    box.isTrigger = true;
                    return attack;
                }).ToList();
                return boss;
            });
        }

        // MiniBoss1..6 with what their code uses: sight points, life bar, hitbox, hit spot, and
        // MiniBoss4's bullet and spawns, MiniBoss5's and 6's hitbox scripts, MiniBoss6's skills.
        static MiniBossControl MiniBoss(int n)
        {
            return Ui.Prefab(() =>
            {
                // The script type is looked up by the name "MiniBoss" + n in the Game assembly, so
                // n must match an existing class that derives from MiniBossControl for the cast to
                // hold.
                var mb = (MiniBossControl)Ui.Obj("MiniBoss" + n, null, false).AddComponent(System.Type.GetType("MiniBoss" + n + ", Game"));
                GameObject go = mb.gameObject;
                mb.animMiniBoss = go.AddComponent<Spine.Unity.SkeletonAnimation>();
                go.AddComponent<MeshRenderer>();
                mb.rid2d = go.AddComponent<Rigidbody2D>();
                mb.box = go.AddComponent<BoxCollider2D>();
                mb.box.size = new Vector2(1.5f, 2.5f);
                mb.adventAnimation = "advent";
                mb.idleAnimation = "idle";
                // Each clip name is written into the field of the same name. A MiniBoss class
                // without one of these fields is skipped by Set.
                foreach (string clip in new[] { "walk", "walk_back", "attack1", "attack2", "Skill_start", "Skill_End", "die", "def" }) Set(mb, clip, clip);
                // Points sit 0.5 up at these x offsets. The sight line runs from -15 to 15, the
                // attack range is ±2 and the spawns are at ±3.
                foreach (var sight in new[] { ("sightStart", 0f), ("sightEndLeft", -15f), ("sightEndRight", 15f), ("sightAtkLeft", -2f), ("sightAtkRight", 2f), ("spawnLeft", -3f), ("spawnRight", 3f) })
                {
                    Transform point = Ui.Obj(sight.Item1, go).transform;
                    point.localPosition = new Vector3(sight.Item2, 0.5f, 0);
                    Set(mb, sight.Item1, point);
                }
                Set(mb, "spawnHit", Ui.Obj("SpawnHit", go).transform);
                Set(mb, "nbHit", Ui.Obj("NbHit", go));
                // Only the field numbered for this boss, such as effMiniBoss3, is matched, so each
                // mini-boss sees just its own effect.
                Set(mb, "effMiniBoss" + n, Effect("Effect", go));
                GameObject bar = Ui.Label("Health", go, "MINI BOSS", false).gameObject;
                Slider life = Ui.Add<Slider>("Bar", bar);
                // The life slider runs from 0 to 400.
                life.maxValue = 400;
                Set(mb, "healthMiniBoss" + n, bar);
                Set(mb, "healthMnBo" + n, life);
                GameObject hitbox = Ui.Obj("Attack", go);
                // MiniBoss4 keeps its hitbox in boxAt1 and the others use boxAttack. The collider
                // type added comes from that field's declared type, so the field always accepts
                // the component.
                System.Reflection.FieldInfo field = mb.GetType().GetField(n == 4 ? "boxAt1" : "boxAttack");
                var collider = (Collider2D)hitbox.AddComponent(field.FieldType);
                collider.isTrigger = true;
                // Set only writes fields and does nothing when the name is missing. Of size and
                // radius, only whichever field the collider's type has is assigned.
                Set(collider, "size", new Vector2(5, 2));
                Set(collider, "radius", 2.5f);
                field.SetValue(mb, collider);
                // Only MiniBoss5 and MiniBoss6 get a hitbox script. Its heal field points back at
                // the boss, cast to the concrete class.
                if (n == 5) hitbox.AddComponent<BoxMiniBoss5>().heal = (MiniBoss5)mb;
                if (n == 6)
                {
                    hitbox.AddComponent<BoxMiniBoss6>().heal = (MiniBoss6)mb;
                    foreach (string skill in new[] { "skillLeft", "skillRight" })
                    {
                        GameObject box = Ui.Obj(skill, go, false);
                        // skillLeft is placed at x -2 and skillRight at x 2, and each gets its own
                        // trigger and BoxMiniBoss6 pointing at the same boss.
                        box.transform.localPosition = new Vector3(skill == "skillLeft" ? -2 : 2, 0, 0);
                        box.AddComponent<BoxCollider2D>().isTrigger = true;
                        box.AddComponent<BoxMiniBoss6>().heal = (MiniBoss6)mb;
                        Set(mb, skill, box);
                    }
                }
                // A Bullet effect is built for every mini-boss, but Set stores it only where the
                // class has a bulletMiniBoss4 field.
                Set(mb, "bulletMiniBoss4", Effect("Bullet", go));
                return mb;
            });
        }

        /// <summary>
        /// Assigns an instance field by name, public or not. If the field is missing, the ?. skips
        /// the call, so a typo fails silently. A value of the wrong type makes SetValue throw.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.SetValue(target, value);
        }

        // The spawn points (0-8 on the ground, 10-18 in the air), the enemies, mini-bosses and
        // raid bosses, and the spawners.
        static void Spawn(SpawnEnemyCtrl spawn)
        {
            // Index i holds the prefab for Enemy(i + 1), so enemys[0] is Enemy1 and enemys[14] is
            // Enemy15.
            spawn.enemys = Enumerable.Range(1, 15).Select(EnemyPrefab).ToList();
            spawn.miniBosses = Enumerable.Range(1, 6).Select(MiniBoss).ToList();
            // Boss2 comes first with one attack, and Boss3 second with a normal attack and a skill
            // attack.
            spawn.bosses = new List<RaidBoss> { Boss("Boss2", typeof(AttackBoss2)), Boss("Boss3", typeof(AttackNormal_Boss3), typeof(AttackSkill_Boss3)) };
            GameObject points = Ui.Obj("Points", spawn.gameObject);
            spawn.points = Enumerable.Range(0, 19).Select(i => Ui.Obj("Point" + i, points).transform).ToList();
            // x = -12 + 3 × (i % 10) and y is 3 from i = 10 on. Point 0 is (-12, 0), point 8 is
            // (12, 0), point 9 is (15, 0), point 10 is (-12, 3) and point 18 is (12, 3).
            for (int i = 0; i < 19; i++) spawn.points[i].position = new Vector3(-12 + 3 * (i % 10), i < 10 ? 0 : 3, 0);
            // Four spawners are created, named Spawner0 to Spawner3.
            spawn.spawners = Enumerable.Range(0, 4).Select(i => Ui.Add<SpawnController>("Spawner" + i, spawn.gameObject, false)).ToList();
        }

        public static void Build()
        {
            GameObject camera = Ui.Obj("Main Camera", null);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The camera sits at z -10, behind the objects at z 0, and looks toward them.
            camera.transform.position = new Vector3(0, 0, -10);
            // The new WaveController is handed to MainMenu.Data. Its fields are not set here.
            MainMenu.Data(Ui.Add<WaveController>("WaveController", null));
            Sound(Ui.Add<SoundManager>("SoundManager", null));
            AdsController ads = Ui.Add<AdsController>("AdsController", null);
            ads.bannerId = "gameplay-banner";
            ads.interstitialId = "gameplay-interstitial";
            Spawn(Ui.Add<SpawnEnemyCtrl>("SpawnEnemyCtrl", null));
            ObjectPooler pooler = Ui.Add<ObjectPooler>("ObjectPooler", null);
            string[] effects = { "EfAppearEnemy", "EffectExplosive", "ExplosionChar2", "ExplosionChar3", "ice_skill_area" };
            // The pool lists 19 prefabs in this order: SkillSp1 to 6 as effects, ItemSp1 to 6 as
            // plain objects, the five named effects, then the two hit numbers. Each starts with
            // one copy and may grow.
            pooler.itemsToPool = Enumerable.Range(1, 6).Select(i => Pooled("SkillSp" + i, true))
                .Concat(Enumerable.Range(1, 6).Select(i => Pooled("ItemSp" + i, false)))
                .Concat(effects.Select(e => Pooled(e, true)))
                .Concat(new[] { HitNumber<NbHit>("NumBerHit", (n, t) => n.txtHit = t), HitNumber<NbCritHit>("NumBerCritHit", (n, t) => n.txtCritHit = t) })
                .Select(prefab => new ObjectPooler.ObjectPoolItem { amountToPool = 1, objectToPool = prefab, shouldExpand = true }).ToList();

            ScrollMap background = Ui.Add<ScrollMap>("Background", null);
            background.render = background.gameObject.AddComponent<Renderer>();
            // The background renderer covers 20×10 units, and the map scroll speed is 0.01.
            background.render.size = new Vector3(20, 10, 1);
            background.speed = 0.01f;
            MapControl maps = Ui.Add<MapControl>("Maps", null);
            maps.map1 = Ui.Obj("DarkessJungle", maps.gameObject, false);
            maps.map2 = Ui.Obj("CityOfDeath", maps.gameObject, false);
            maps.map3 = Ui.Obj("FallenDungeon", maps.gameObject, false);

            GameObject hud = Ui.Obj("HUD", null);
            MutilKill combo = Ui.Add<MutilKill>("Combo", hud);
            // COMBO text, the number and the blood splash each get their own Animator, with the
            // count label placed under the number.
            combo.combo1 = Ui.Add<Animator>("ComboText", combo.gameObject, false);
            Ui.Label("Text", combo.combo1.gameObject, "COMBO");
            combo.combo2 = Ui.Add<Animator>("ComboNumber", combo.gameObject, false);
            combo.txtCombo = Ui.Label("Count", combo.combo2.gameObject);
            combo.blood = Ui.Add<Animator>("Blood", combo.gameObject, false);
            // The HUD object is passed on so the hero controls can be built under it.
            Controls(hud, Ui.Add<GameControler>("GameControler", null));
        }

        static void Sound(SoundManager sound)
        {
            // The first AudioSource becomes bgMusic and the second becomes effect, so music and
            // sound effects play on separate sources.
            sound.bgMusic = sound.gameObject.AddComponent<AudioSource>();
            sound.effect = sound.gameObject.AddComponent<AudioSource>();
            // Every public AudioClip field of SoundManager gets a clip named after the field. A
            // new clip field is filled without changes here.
            foreach (System.Reflection.FieldInfo clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                clip.SetValue(sound, new AudioClip(clip.Name));
        }

        // The HUD's controls: CharAnimCtrl with each hero's buttons (a button's first child is
        // its image and cooldown; its second the lock that UnlockSkill takes off), and the
        // GameControler's bars, texts and panels.
        static void Controls(GameObject hud, GameControler gc)
        {
            // CharAnimCtrl sits on the HUD object itself, and every hero button below calls its
            // methods.
            CharAnimCtrl ca = hud.AddComponent<CharAnimCtrl>();
            ca.collision_Char = Effect("CollisionEffect", null);
            ca.ghost = Ui.Prefab(() => Ui.Add<Ghost>("Ghost", null).gameObject.AddComponent<SpriteRenderer>().gameObject);
            gc.bloodEf = Effect("Blood", hud);
            gc.char3_Revival = Effect("Revival", hud);
            Ui.Label("Text", gc.char3_Revival, "REVIVED");
            gc.healthBar = Ui.Add<Slider>("Health", hud);
            gc.healthBoss = Ui.Add<Slider>("BossHealth", hud, false);
            Ui.Label("Text", gc.healthBoss.gameObject, "BOSS");
            gc.txtLevelChar = Ui.Label("Level", hud);
            gc.txtExp = Ui.Label("Exp", hud);
            gc.imgLevelChar = Ui.Add<Image>("ExpBar", hud);
            // Forty thresholds of 100 + 50 × i: level 0 needs 100, level 1 needs 150 and level 39
            // needs 2050.
            gc.levels = Enumerable.Range(0, 40).Select(i => 100 + 50 * i).ToList();
            // Player.Tap finds a control by its target and method name, so each string passed here
            // must be a public method on the given target.
            gc.btnPause = Ui.Button("Pause", hud, gc, "BtnPause").GetComponent<Button>();
            // Move is wired with argument 0, and the arrows pass -1 for left and 1 for right.
            // Player.Tap converts that text to the method's parameter type before calling it.
            gc.move = Ui.Button("Move", hud, ca, "Move", 0, false);
            Ui.Label("Text", Ui.Button("Left", gc.move, ca, "Move", -1), "<");
            Ui.Label("Text", Ui.Button("Right", gc.move, ca, "Move", 1), ">");
            // The flag decides whether a button starts locked. For DragonFist, Skill1, Shield and
            // Damage start locked. For the other two heroes, Skill3, Shield and Damage do.
            gc.atCb = HudButton("Attack", hud, ca, "Attack", false);
            gc.spDash = HudButton("Dash", hud, ca, "Dash", false);
            gc.sp1 = HudButton("Skill1", hud, ca, "Skill1", true);
            gc.sp2 = HudButton("Skill2", hud, ca, "Skill2", false);
            gc.sp3 = HudButton("Skill3", hud, ca, "Skill3", false);
            gc.spShield = HudButton("Shield", hud, ca, "BuffShield", true);
            gc.spDame = HudButton("Damage", hud, ca, "BuffDame", true);
            gc.atCb_Char2 = HudButton("Attack_Char2", hud, ca, "Attack", false);
            gc.spDash_Char2 = HudButton("Dash_Char2", hud, ca, "Dash", false);
            gc.sp1_Char2 = HudButton("Skill1_Char2", hud, ca, "Skill1", false);
            gc.sp2_Char2 = HudButton("Skill2_Char2", hud, ca, "Skill2", false);
            gc.sp3_Char2 = HudButton("Skill3_Char2", hud, ca, "Skill3", true);
            gc.spShield_char2 = HudButton("Shield_Char2", hud, ca, "BuffShield", true);
            gc.spDame_char2 = HudButton("Damage_Char2", hud, ca, "BuffDame", true);
            gc.atCb_Char3 = HudButton("Attack_Char3", hud, ca, "Attack", false);
            gc.spDash_Char3 = HudButton("Dash_Char3", hud, ca, "Dash", false);
            gc.sp1_Char3 = HudButton("Skill1_Char3", hud, ca, "Skill1", false);
            gc.sp2_Char3 = HudButton("Skill2_Char3", hud, ca, "Skill2", false);
            gc.sp3_Char3 = HudButton("Skill3_Char3", hud, ca, "Skill3", true);
            gc.spShield_char3 = HudButton("Shield_Char3", hud, ca, "BuffShield", true);
            gc.spDame_char3 = HudButton("Damage_Char3", hud, ca, "BuffDame", true);
            // Each cooldown image is taken from its HUD button, so the cooldown shows on the same
            // image the player taps.
            ca.buffDame = Cooldown(gc.spDame);
            ca.buffShield = Cooldown(gc.spShield);
            ca.isSkill1 = Cooldown(gc.sp1);
            ca.buffDame_Char2 = Cooldown(gc.spDame_char2);
            ca.isSkill3_Char2 = Cooldown(gc.sp3_Char2);
            ca.buffShield_Char2 = Cooldown(gc.spShield_char2);
            ca.buffDame_Char3 = Cooldown(gc.spDame_char3);
            ca.buffShield_Char3 = Cooldown(gc.spShield_char3);
            ca.isSkill3_Char3 = Cooldown(gc.sp3_Char3);

            gc.tut4 = Ui.Add<Image>("Tutorial", null, false);
            Ui.Label("Text", gc.tut4.gameObject, "HOW TO PLAY");
            Ui.Button("Back", gc.tut4.gameObject, gc, "BtnBackTut");
            gc.panelPause = Ui.Obj("PausePanel", null, false);
            Ui.Label("Text", gc.panelPause, "PAUSE");
            Ui.Button("Resume", gc.panelPause, gc, "BtnResume");
            Ui.Button("Restart", gc.panelPause, gc, "BtnRestart");
            Ui.Button("Home", gc.panelPause, gc, "BtnHome");
            gc.loadingPanel = Ui.Obj("Loading", null, false);
            Ui.Label("Text", gc.loadingPanel, "LOADING...");
            gc.CheckMaterialAndGem = Ui.Obj("CheckMaterialAndGem", null, false);
            gc.giftQuest = Ui.Add<Image>("QuestGift", null, false);

            gc.defeatWin = Ui.Obj("WinPanel", null, false);
            Ui.Label("Text", gc.defeatWin, "VICTORY");
            Ui.Button("Next", gc.defeatWin, gc, "Next");
            Ui.Button("Home", gc.defeatWin, gc, "BtnHome");
            // The reward button is kept as a Button so its state can be changed later.
            gc.btnReward = Ui.Button("VideoX2", gc.defeatWin, gc, "BtnReward").GetComponent<Button>();
            gc.txtGold = Ui.Label("Coin", gc.defeatWin);
            gc.objDamond = Ui.Obj("Diamond", gc.defeatWin);
            gc.txtDiamond = Ui.Label("Text", gc.objDamond);
            gc.raidPoint = Ui.Label("RaidPoint", gc.defeatWin, "+1 RAID POINT", false).gameObject;

            gc.panelGift = Ui.Obj("GiftPanel", null, false);
            gc.desTakeGiftText = Ui.Label("Text", gc.panelGift);
            gc.btntakeGifts = new List<Button>();
            // The gift buttons pass 0, 1 and 2 to SelectGift, and each carries a TAKEN label.
            for (int i = 0; i < 3; i++)
            {
                Button gift = Ui.Button("Gift" + i, gc.panelGift, gc, "SelectGift", i).GetComponent<Button>();
                Ui.Label("Taken", gift.gameObject, "TAKEN", false);
                gc.btntakeGifts.Add(gift);
            }
            // The material count is shown on the third gift only.
            gc.numberMatText = Ui.Label("Number", gc.btntakeGifts[2].gameObject);
            gc.btnOKTakeGift = Ui.Button("OK", gc.panelGift, gc, "BtnGift").GetComponent<Button>();
            gc.txtcurrentwaveMode2 = Ui.Label("CurrentWave", gc.panelGift);
            gc.txtbestwaveMode2 = Ui.Label("BestWave", gc.panelGift);
            gc.imgCoinMode2 = Ui.Add<Image>("WaveCoin", gc.panelGift, false);
            gc.txtCoinMode2 = Ui.Label("Text", gc.imgCoinMode2.gameObject);
            gc.imgDiamondMode2 = Ui.Add<Image>("WaveDiamond", gc.panelGift, false);
            gc.txtDiamondMode2 = Ui.Label("Text", gc.imgDiamondMode2.gameObject);

            gc.defeatLose = Ui.Obj("LosePanel", null, false);
            Ui.Label("Text", gc.defeatLose, "DEFEAT");
            gc.revivalDiamond = Ui.Button("ReviveDiamond", gc.defeatLose, gc, "BtnRevival_Diamond").GetComponent<Button>();
            // Both revival buttons start non-interactable. Player.Tappable refuses them until game
            // code turns interactable on.
            gc.revivalDiamond.interactable = false;
            gc.txtRevival = Ui.Label("Price", gc.revivalDiamond.gameObject, "", false);
            gc.revivalVideo = Ui.Button("ReviveVideo", gc.defeatLose, gc, "BtnRevival_Video").GetComponent<Button>();
            gc.revivalVideo.interactable = false;
            Ui.Button("Home", gc.defeatLose, gc, "BtnHome");
        }

        /// <summary>
        /// A HUD button is an inactive container. Its first child is the tappable image wired to
        /// the CharAnimCtrl method, and its second is the LOCKED label, shown only when the button
        /// is locked.
        /// </summary>
        static GameObject HudButton(string name, GameObject hud, CharAnimCtrl ca, string method, bool locked)
        {
            GameObject button = Ui.Obj(name, hud, false);
            GameObject image = Ui.Button("Button", button, ca, method);
            // A locked button's image ignores raycasts. Player.Tappable tests raycastTarget, so
            // the button cannot be tapped until this is turned back on.
            image.GetComponent<Image>().raycastTarget = !locked;
            // The caption is the name up to the first underscore, in capitals. "Skill1_Char2"
            // shows "SKILL1".
            Ui.Label("Text", image, name.Split('_')[0].ToUpper());
            Ui.Label("Lock", button, "LOCKED", locked);
            return button;
        }

        static Image Cooldown(GameObject button)
        {
            // This relies on HudButton creating the image before the Lock label. Reordering those
            // two lines would hand back the lock's object instead.
            return button.transform.GetChild(0).GetComponent<Image>();
        }
    }
}
