// Placeholder prefabs that the scripts load from Resources or are wired to, built as the engine
// would load them. Models and art are missing here: the objects carry the components and wiring
// the scripts use, nothing more. Enemy numbers are placeholder values, not the game's own data.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds, from code, every asset the game loads by path through Host.RegisterAsset, and the
    /// prefabs the level generator is given; each registered factory makes a fresh object each time
    /// it is called.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// Indexed by monster type: the registration loop reads EnemyNames[type] for every type
        /// from 0 to PlayerStats.MAX_MONSTER_INDEX, so the array must hold at least that many
        /// entries plus one.
        /// </summary>
        public static readonly string[] EnemyNames =
        {
            "Imp", "Horned fiend", "Goatman", "Hellhound", "Terror imp", "Medusae", "Vile beast", "Succubus", "Maggot demon"
        };

        public static void Register()
        {
            // Each effect name becomes a particle-only prefab registered under "Effects/" plus the
            // name, for example "Effects/takedamage_fire".
            foreach (string effect in new[] { "takedamage_phys", "takedamage_fire", "takedamage_occ", "takedamage_bio", "default_skill" })
            {
                string path = "Effects/" + effect;
                // path is declared inside the loop body, so each lambda keeps its own path and
                // names the object it builds after it.
                Host.RegisterAsset(path, () => new GameObject(path).AddComponent<ParticleSystem>().gameObject);
            }
            Host.RegisterAsset("Enemies/Enemy Health Bar", EnemyHealthBar);
            Host.RegisterAsset("Environment/hatch", Hatch);
            Host.RegisterAsset("Environment/ladder", () => Model("ladder"));
            // The bound is inclusive: types 0 through MAX_MONSTER_INDEX each get an
            // "Enemies/<type>" entry.
            for (int i = 0; i <= PlayerStats.MAX_MONSTER_INDEX; i++)
            {
                // A copy of the counter. A for loop shares one i across all iterations, so a
                // lambda that captured i would see its final value when the factory runs later,
                // and would index past the end of EnemyNames.
                int type = i;
                Host.RegisterAsset("Enemies/" + type, () => Enemy(EnemyNames[type], type, false, false));
            }
            for (int i = 0; i <= PlayerStats.MAX_BOSS_INDEX; i++)
            {
                int type = i;
                // Display names count from 1 while paths and types count from 0, so
                // "Enemies/Bosses/0" builds "Demon lord 1".
                Host.RegisterAsset("Enemies/Bosses/" + type, () => Enemy("Demon lord " + (type + 1), type, true, false));
            }
            // Registered after the boss loop, under type 9, with both the boss and the satan flags
            // set.
            Host.RegisterAsset("Enemies/Bosses/9", () => Enemy("Satahn", 9, true, true));
        }

        /// <summary>
        /// An empty root with one child named "mesh" that carries a MeshRenderer; SetParent with
        /// false keeps the child at the root's local origin.
        /// </summary>
        static GameObject Model(string name)
        {
            GameObject go = new GameObject(name);
            GameObject mesh = new GameObject("mesh");
            mesh.AddComponent<MeshRenderer>();
            mesh.transform.SetParent(go.transform, false);
            return go;
        }

        static AnimationClip Clip(string name, float length, bool loop = false)
        {
            // Only name, length and wrap mode are set: looping clips repeat and the rest play
            // once.
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            clip.wrapMode = loop ? WrapMode.Loop : WrapMode.Once;
            return clip;
        }

        public static Animation Animator(GameObject go, AnimationClip defaultClip, params AnimationClip[] clips)
        {
            // Each clip is added under its own name so it can be played by that name; the default
            // clip is set separately, and callers also pass it among the named clips.
            Animation animation = go.AddComponent<Animation>();
            foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
            animation.clip = defaultClip;
            return animation;
        }

        /// <summary>An AudioSource and a CharacterSFX with a blank clip for each sound.</summary>
        public static CharacterSFX Sfx(GameObject go)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            CharacterSFX sfx = go.AddComponent<CharacterSFX>();
            // The component gets the AudioSource made just above. Each sound field then gets its
            // own half-second clip named without the leading underscore, so "_hitFire" holds a
            // clip named "hitFire".
            Ui.Set(sfx, "_audioSource", source);
            foreach (string clip in new[] { "_hitPhysical", "_hitBio", "_hitFire", "_hitOccult", "_die", "_walkLoop", "_armorBlock", "_attackSwing" })
                Ui.Set(sfx, clip, new AudioClip { name = clip.TrimStart('_'), length = 0.5f });
            return sfx;
        }

        static GameObject EnemyHealthBar()
        {
            // Three levels: the root, a "Canvas" child, and a "Bar" child that holds both the
            // Image and the UIEnemyHealthBar.
            GameObject root = new GameObject("Enemy Health Bar");
            Transform canvas = Ui.Node("Canvas", root.transform).transform;
            GameObject bar = Ui.Node("Bar", canvas);
            bar.AddComponent<Image>();
            bar.AddComponent<UIEnemyHealthBar>();
            return root;
        }

        static GameObject Hatch()
        {
            GameObject hatch = Model("hatch");
            // Goal, HatchAnimation and the Animation all sit on the model's root, and the
            // Animation is handed to HatchAnimation as its open animation.
            hatch.AddComponent<Goal>();
            HatchAnimation animation = hatch.AddComponent<HatchAnimation>();
            Ui.Set(animation, "_openAnimation", Animator(hatch, Clip("hatch_open", 1f), Clip("hatch_open", 1f)));
            // A trigger of radius 0.5 on the hatch itself.
            SphereCollider trigger = hatch.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            trigger.radius = 0.5f;
            return hatch;
        }

        /// <summary>An enemy: health, speed and damage grow with the type number; even types hit
        /// with fire or occult too, odd ones resist bio or physical.</summary>
        static GameObject Enemy(string name, int type, bool boss, bool satan)
        {
            GameObject go = Model(name);
            go.tag = "Enemy";
            Enemy enemy = go.AddComponent<Enemy>();
            // The path finder is read, not added here, so this relies on adding Enemy having put
            // one on the object; otherwise the next line has nothing to assign to.
            PathFinderController pathFinder = go.GetComponent<PathFinderController>();
            pathFinder._aStar = go.GetComponent<AStar>();
            // Enemies mark both the enemy map and the dynamic map, whereas the player leaves the
            // dynamic map alone.
            Ui.Set(pathFinder, "_affectEnemyMap", true);
            Ui.Set(pathFinder, "_affectDynamicMap", true);

            // All clip names share the prefix, and EnemyAnimations gets the same prefix: type 3
            // uses enemy3_walk, enemy3_attack, enemy3_idle and enemy3_die.
            string prefix = "enemy" + type;
            AnimationClip attack = Clip(prefix + "_attack", 0.6f);
            Animation animator = Animator(go, attack, Clip(prefix + "_walk", 1f, true), attack, Clip(prefix + "_idle", 1f, true), Clip(prefix + "_die", 1f));
            EnemyAnimations animations = go.AddComponent<EnemyAnimations>();
            Ui.Set(animations, "_animator", animator);
            Ui.Set(animations, "_animationPrefix", prefix);

            SphereCollider body = go.AddComponent<SphereCollider>();
            // The body sphere has the same 0.4 radius as the player's collider.
            body.radius = 0.4f;

            // Bosses get ten times the health; physical damage uses a separate boss factor of 3.
            float scale = boss ? 10f : 1f;
            Ui.Set(enemy, "_name", name);
            Ui.Set(enemy, "_type", type);
            Ui.Set(enemy, "_isBoss", boss);
            Ui.Set(enemy, "_isSatan", satan);
            // Worked for a normal type 4: health 7, speed 1.9, physical 0.9, occult 0.5 (4 % 4 ==
            // 0), bio 0.5 (4 % 3 == 1), fire resistance 0.3 (4 % 5 == 4), and no fire damage or
            // bio or physical resistance. As a boss, the same type gets health 70 and physical
            // 2.7.
            Ui.Set(enemy, "_health", (3f + type) * scale);
            Ui.Set(enemy, "_moveSpeed", 1.5f + 0.1f * type);
            Ui.Set(enemy, "_attackSpeed", 2f);
            Ui.Set(enemy, "_physicalDamage", (0.5f + 0.1f * type) * (boss ? 3f : 1f));
            Ui.Set(enemy, "_fireDamage", type % 4 == 2 ? 0.5f : 0f);
            // type > 0 excludes type 0, which also passes type % 4 == 0, so type 0 deals only
            // physical damage.
            Ui.Set(enemy, "_occultDamage", type % 4 == 0 && type > 0 ? 0.5f : 0f);
            Ui.Set(enemy, "_bioDamage", type % 3 == 1 ? 0.5f : 0f);
            Ui.Set(enemy, "_resBio", type % 2 == 1 ? 0.25f : 0f);
            Ui.Set(enemy, "_resPhysical", type % 4 == 3 ? 0.2f : 0f);
            Ui.Set(enemy, "_resFire", type % 5 == 4 ? 0.3f : 0f);
            // Occult resistance goes to bosses only.
            Ui.Set(enemy, "_resOccult", boss ? 0.2f : 0f);
            Ui.Set(enemy, "_iconImage", new Sprite { name = name });
            Ui.Set(enemy, "_animations", animations);
            Ui.Set(enemy, "_enemySfx", Sfx(go));
            enemy._pathFinder = pathFinder;
            // Every enemy attacks in a 1.2 radius; it detects in a radius of 12 if it is a boss
            // and 4 otherwise.
            enemy._attackCollider = Trigger(go, "Attack Trigger", 1.2f);
            enemy._detectionCollider = Trigger(go, "Detection Trigger", boss ? 12f : 4f);
            return go;
        }

        static CollisionEvents Trigger(GameObject parent, string name, float radius)
        {
            // The child sits at its parent's origin with a trigger sphere of the given radius; the
            // method returns the CollisionEvents on that child.
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            SphereCollider trigger = go.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            trigger.radius = radius;
            return go.AddComponent<CollisionEvents>();
        }

        /// <summary>A room, corridor or tile: the root is turned -90 degrees round x, as the models
        /// are, so its local y runs along world -z and a scale of (width, height, 1) covers the
        /// cells from its position towards +x and -z. A thin box collider lies on the floor.</summary>
        public static GameObject Area(string name)
        {
            GameObject go = Model(name);
            go.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
            // The box covers local x and y from 0 to 1 and is 0.1 thick along local z. After the
            // -90 degree turn, local z points up, so with its centre at z 0 the box lies half
            // above and half below the floor plane.
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0.5f, 0.5f, 0f);
            box.size = new Vector3(1f, 1f, 0.1f);
            return go;
        }

        /// <summary>Wires the level generator's prefabs.</summary>
        public static void WireLevelGenerator(LevelGenerator generator)
        {
            // Each field gets objects built by Host.BuildAsset from the factories in this class;
            // floors and floor decorations each come in two variants.
            generator._floorPrefab = new[] { Host.BuildAsset(() => Model("floor")), Host.BuildAsset(() => Model("floor2")) };
            generator._floorDecoPrefab = new[] { Host.BuildAsset(() => Model("bones")), Host.BuildAsset(DecoTorch) };
            generator._wallPrefab = Host.BuildAsset(() => Model("wall"));
            // The room built by Area goes into the field named _testPrefab.
            generator._testPrefab = Host.BuildAsset(() => Area("room"));
            generator._corridorPrefab = Host.BuildAsset(() => Area("corridor"));
            generator._centerPrefab = Host.BuildAsset(() => Model("center"));
        }

        static GameObject DecoTorch()
        {
            GameObject go = Model("torch");
            DecoTorch torch = go.AddComponent<DecoTorch>();
            // The particle system is on the same object as the DecoTorch it is given to.
            Ui.Set(torch, "_particles", go.AddComponent<ParticleSystem>());
            return go;
        }
    }
}
