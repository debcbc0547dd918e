// The game's scenes, built as the engine would load them: objects, components and the wiring a
// scene file would hold (buttons call the methods their scene wires them to). No game logic.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scene factories registered with Host by name; each one builds its scene's objects when Host
    /// loads it. Two static fields expose the buttons Program presses.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The same name is used to register the scene and as the target of the Start scene's timed
        /// loader.
        /// </summary>
        public const string Dungeon = "Dungeon";

        /// <summary>The cutscene's Next button (the user presses it).</summary>
        public static Button CutsceneNext;

        /// <summary>The HUD dialog's OK button (the user presses it).</summary>
        public static Button DialogOk;

        /// <summary>
        /// Each subtitle has one cutscene clip and one voiceover: this array's length sets both
        /// counts.
        /// </summary>
        public static readonly string[] Subtitles = { "[subtitle 1]", "[subtitle 2]", "[subtitle 3]" };

        /// <summary>Registers the scenes and prefabs, as a build of the game holds them.</summary>
        public static void Register()
        {
            // Prefabs go first, so every asset is registered before any scene can load one.
            Prefabs.Register();
            Host.RegisterScene("Show First Cutscene", () => new GameObject("Show First Cutscene").AddComponent<ShowFirstCutscene>());
            Host.RegisterScene("Cutscene0", Cutscene);
            // This scene holds only a LoadScene whose target is "Start".
            Host.RegisterScene("After Cutscene", () => new GameObject("Loader").AddComponent<LoadScene>()._sceneName = "Start");
            Host.RegisterScene("Start", Start);
            Host.RegisterScene(Dungeon, DungeonLevel);
        }

        static void Cutscene()
        {
            GameObject root = new GameObject("Cutscene");
            AudioSource voice = root.AddComponent<AudioSource>();
            CutsceneHandler handler = root.AddComponent<CutsceneHandler>();
            // Kept in a static field so PlayUser can press it. PlayUser presses it only while it
            // is active in the hierarchy, so the handler decides when the user may go on.
            CutsceneNext = Ui.Button("Next", root.transform, handler.ShowNextClip, false);
            Ui.Set(handler, "_nextButton", CutsceneNext.gameObject);
            Ui.Set(handler, "_subtitlesText", Ui.Add<Text>("Subtitles", root.transform));
            // The clone gives the handler its own array, while Subtitles still sizes the clips
            // below.
            Ui.Set(handler, "_subtitles", (string[])Subtitles.Clone());

            // Clip i, voiceover i and subtitle i belong together.
            GameObject[] clips = new GameObject[Subtitles.Length];
            AudioClip[] voiceovers = new AudioClip[Subtitles.Length];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = new GameObject("Clip " + i);
                clips[i].transform.SetParent(root.transform, false);
                GameObject orc = new GameObject("Orc");
                orc.transform.SetParent(clips[i].transform, false);
                // Set after parenting. The clip sits at the world origin, so the orc ends up at x
                // 5 in both world and local terms.
                orc.transform.position = new Vector3(5f, 0f, 0f);
                GameObject demon = new GameObject("Demon");
                demon.transform.SetParent(clips[i].transform, false);
                clips[i].AddComponent<CutsceneMoveIn>()._target = orc;
                clips[i].AddComponent<CutsceneJumpLoop>()._target = demon;
                // Clip 0 has no move-out on the demon; every later clip has one.
                if (i > 0) clips[i].AddComponent<CutsceneMoveOut>()._target = demon;
                clips[i].AddComponent<CutsceneScalePop>()._target = orc;
                // Every clip starts inactive.
                clips[i].SetActive(false);
                voiceovers[i] = new AudioClip { name = "voiceover" + i, length = 2f };
            }
            Ui.Set(handler, "_animations", clips);
            Ui.Set(handler, "_voiceovers", voiceovers);
        }

        static GameObject Kept(string name)
        {
            // Has a RectTransform from the start, and carries both the "DontDestroyOnLoad" tag and
            // the component of that name.
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.tag = "DontDestroyOnLoad";
            go.AddComponent<DontDestroyOnLoad>();
            return go;
        }

        static void Start()
        {
            // DungeonLevel builds neither PlayerData nor a HUD, so both come from here and are
            // made through Kept.
            Kept("PlayerData").AddComponent<PlayerData>();
            Hud();
            // After a wait time of 1, this loader targets the Dungeon scene.
            TimedSceneLoad load = new GameObject("Level Loader").AddComponent<TimedSceneLoad>();
            load._waitTime = 1f;
            load._sceneName = Dungeon;
            // "Loaded" starts inactive and is handed to EnableObjectOnLoadFinished as its
            // container.
            GameObject loaded = new GameObject("Loaded");
            loaded.SetActive(false);
            new GameObject("Loaded Switch").AddComponent<EnableObjectOnLoadFinished>()._containerObject = loaded;
        }

        /// <summary>The HUD canvas: InGameUI, its bars and counters, dialogs and screens.</summary>
        public static InGameUI Hud()
        {
            GameObject canvas = Kept("HUD Canvas");
            InGameUI ui = canvas.AddComponent<InGameUI>();
            Transform t = canvas.transform;

            ui._cloudLoadDialog = Ui.Node("Cloud Load Dialog", t, false);
            // Each load button also gets a Text on its own object, and InGameUI keeps those Texts.
            ui._cloudCloudText = Ui.Button("Load Cloud", ui._cloudLoadDialog.transform, ui.UseCloudGame).gameObject.AddComponent<Text>();
            ui._cloudDiskText = Ui.Button("Load Disk", ui._cloudLoadDialog.transform, ui.UseDiskGame).gameObject.AddComponent<Text>();
            ui._dialogContainer = Ui.Node("Dialog", t, false);
            ui._dialogText = Ui.Add<Text>("Dialog Text", ui._dialogContainer.transform);
            // Stored for Program, which logs _dialogText and then presses this button.
            DialogOk = Ui.Button("OK", ui._dialogContainer.transform, ui.CloseDialog);
            ui._fightBossButton = Ui.Button("Fight Boss", t, ui.FightBoss, false).gameObject;
            ui._uiCloseButton = Ui.Button("Close", t, ui.CloseAll, false).gameObject;
            ui._mainMenuCanvas = MainMenu(t);
            ui._shopCanvas = Shop(t);
            ui._statsConfigObject = StatsScreen(t);
            ui._inventoryObject = InventoryScreen(t);
            ui._behaviourObject = BehaviourScreen(t);
            ui._skillsObject = SkillsScreen(t);

            // Six skill buttons with no click action of their own: each gets a UIUseSkillButton on
            // the button object, which is then filled by Ui.Wire.
            ui._useSkillButtons = new UIUseSkillButton[6];
            for (int i = 0; i < ui._useSkillButtons.Length; i++)
            {
                Button button = Ui.Button("Skill " + i, t, null);
                UIUseSkillButton skill = button.gameObject.AddComponent<UIUseSkillButton>();
                Ui.Wire(skill);
                ui._useSkillButtons[i] = skill;
            }

            Ui.Wire(ui, "_debugLog", "_announcerText", "_warpTimeContainer", "_fadeOutPanel", "_uiBackground");

            // A bar of buttons that open each screen, plus time warp and band-aid.
            Transform buttons = Ui.Node("Buttons", t).transform;
            Ui.Button("Inventory", buttons, ui.OpenInventory);
            Ui.Button("Stats", buttons, ui.OpenStatsConfig);
            Ui.Button("Skills", buttons, ui.OpenSkills);
            Ui.Button("Behaviour", buttons, ui.OpenNeuralNet);
            Ui.Button("Menu", buttons, ui.OpenMainMenu);
            Ui.Button("Shop", buttons, ui.OpenShop);
            Ui.Button("Time Warp", buttons, ui.UseTimewarp);
            Ui.Button("Band-aid", buttons, ui.DrinkHealthPotion);
            // Each Close button is parented under a screen built above, so the screens must exist
            // before these lines run.
            Ui.Button("Close", ui._inventoryObject.transform, ui.CloseInventory);
            Ui.Button("Close", ui._skillsObject.transform, ui.CloseSkills);
            Ui.Button("Close", ui._behaviourObject.transform, ui.CloseNeuralNet);
            Ui.Button("Close", ui._statsConfigObject.transform, ui.CloseStatsConfig);
            Ui.Button("Close", ui._shopCanvas.transform, ui.CloseShop);
            CompleteProject.Purchaser store = new GameObject("Store").AddComponent<CompleteProject.Purchaser>();
            store.transform.SetParent(t, false);
            // A foreach variable is fresh on each pass in C#, so each lambda buys its own amount:
            // 100, 500 or 1000.
            foreach (int coins in new[] { 100, 500, 1000 })
                Ui.Button(coins + " coins", ui._shopCanvas.transform, () => store.BuyConsumable(coins));
            return ui;
        }

        static GameObject MainMenu(Transform parent)
        {
            UIMainMenu menu = Ui.Add<UIMainMenu>("Main Menu", parent);
            // The Wire call fills the dialog fields that the Yes, No and Close buttons below are
            // parented under, so it must come first.
            Ui.Wire(menu, "_aboutDialog", "_deleteDataDialog", "_cloudLoadDialog", "_cloudSaveDialog");
            Ui.Button("Audio", menu.transform, menu.AudioToggle);
            Ui.Button("Delete Data", menu.transform, menu.AskPermissionToDeleteData);
            Ui.Button("Yes", menu._deleteDataDialog.transform, menu.DeletePermissionGranted);
            Ui.Button("No", menu._deleteDataDialog.transform, menu.DeletePermissionDenied);
            Ui.Button("About", menu.transform, menu.ShowAboutDialog);
            Ui.Button("Close", menu._aboutDialog.transform, menu.CloseAboutDialog);
            Ui.Button("Exit", menu.transform, menu.ExitApp);
            Ui.Button("Close Menu", menu.transform, menu.CloseMainMenu);
            return menu.gameObject;
        }

        static GameObject Shop(Transform parent)
        {
            UIShop shop = Ui.Add<UIShop>("Shop", parent);
            Ui.Wire(shop, "_permissionDialog");
            // The dialog is read back after Wire has filled it.
            GameObject dialog = Ui.Get<GameObject>(shop, "_permissionDialog");
            Ui.Button("Yes", dialog.transform, shop.PermissionGranted);
            Ui.Button("No", Ui.Get<GameObject>(shop, "_permissionButtonNo").transform, shop.PermissionDenied);
            Ui.Button("Band-aid", shop.transform, shop.BuyBandaids);
            Ui.Button("Time Warp", shop.transform, shop.BuyTimewarps);
            Ui.Button("Skill Reset", shop.transform, shop.BuyReset);
            return shop.gameObject;
        }

        static GameObject StatsScreen(Transform parent)
        {
            UIStatsConfig stats = Ui.Add<UIStatsConfig>("Stats", parent, false);
            Ui.Wire(stats);
            return stats.gameObject;
        }

        static UIInventoryButton InventoryButton(string name, Transform parent)
        {
            Button button = Ui.Button(name, parent, null);
            UIInventoryButton slot = button.gameObject.AddComponent<UIInventoryButton>();
            Ui.Wire(slot);
            return slot;
        }

        static GameObject InventoryScreen(Transform parent)
        {
            UIInventoryScreen screen = Ui.Add<UIInventoryScreen>("Inventory", parent, false);
            Transform t = screen.transform;
            // The popup is a child of the inventory screen and gets a reference back to that
            // screen.
            UIInventoryPopup popup = Ui.Add<UIInventoryPopup>("Item Popup", t, false);
            Ui.Set(popup, "_inventoryScreen", screen);
            Ui.Set(popup, "_implantSelectedActive", new[] { Ui.Node("Implant 1 Selected", popup.transform), Ui.Node("Implant 2 Selected", popup.transform, false), Ui.Node("Implant 3 Selected", popup.transform, false) });
            Ui.WireButton(popup, "_equipMainhandButton", popup.EquipAsPrimary);
            Ui.WireButton(popup, "_equipOffhandButton", popup.EquipAsSidearm);
            // The dialog choices pass the slot: true means main hand and false off hand, and torso
            // goes to armor slot 0.
            Ui.WireButton(popup, "_primaryDoSelectMainhand", () => popup.DoEquipItemPrimary(true), false);
            Ui.WireButton(popup, "_primaryDoSelectOffhand", () => popup.DoEquipItemPrimary(false), false);
            Ui.WireButton(popup, "_primaryDoSelectTorso", () => popup.DoEquipArmor(0), false);
            Ui.WireButton(popup, "_sidearmDoSelectMainhand", () => popup.DoEquipItemSidearm(true), false);
            Ui.WireButton(popup, "_sidearmDoSelectOffhand", () => popup.DoEquipItemSidearm(false), false);
            // The main-hand view calls ViewOffhand(false) and the off-hand view calls
            // ViewOffhand(true).
            Ui.WireButton(popup, "_viewMainhandButton", () => popup.ViewOffhand(false));
            Ui.WireButton(popup, "_viewOffhandButton", () => popup.ViewOffhand(true));
            Ui.WireButton(popup, "_viewSidearmButton", popup.ViewSidearm);
            for (int i = 0; i < 3; i++)
            {
                // A copy for the lambdas below. Field names count 1 to 3 while the methods get 0
                // to 2: "_viewImplantButton2" calls ViewImplant(1).
                int slot = i;
                Ui.WireButton(popup, "_primaryDoSelectImplant" + (slot + 1), () => popup.DoEquipImplant(slot), false);
                Ui.WireButton(popup, "_viewImplantButton" + (slot + 1), () => popup.ViewImplant(slot));
            }
            Ui.WireButton(popup, "_sellButton", popup.SellItem);
            Ui.WireButton(popup, "_upgradeButton", popup.OpenUpgradeDialog);
            Ui.Button("Unequip", popup.transform, popup.UnequipItem);
            Ui.Button("Close", popup.transform, screen.CloseItemPopup);
            // The dialogs must be wired before the Get calls below, which parent Yes, No and Close
            // under them.
            Ui.Wire(popup, "_upgradeDialog", "_upgradeErrorDialog", "_sellDialog", "_offSelectedActive");
            Ui.Button("Yes", Ui.Get<GameObject>(popup, "_sellDialog").transform, popup.DoSellItem);
            Ui.Button("No", Ui.Get<GameObject>(popup, "_sellDialog").transform, popup.HideSellDialog);
            Ui.Button("Yes", Ui.Get<GameObject>(popup, "_upgradeDialog").transform, popup.DoUpgradeItem);
            Ui.Button("No", Ui.Get<GameObject>(popup, "_upgradeDialog").transform, popup.CloseUpgradeDialog);
            Ui.Button("Close", Ui.Get<GameObject>(popup, "_upgradeErrorDialog").transform, popup.CloseInsufficientFundsDialog);
            Ui.Set(screen, "_itemPopup", popup);

            List<UIInventoryButton> slots = new List<UIInventoryButton>();
            // Fifteen inventory slots, with their order kept in the array.
            for (int i = 0; i < 15; i++) slots.Add(InventoryButton("Slot " + i, t));
            Ui.Set(screen, "_inventoryButtons", slots.ToArray());
            Ui.Set(screen, "_implantButtons", new[] { InventoryButton("Implant 1", t), InventoryButton("Implant 2", t), InventoryButton("Implant 3", t) });
            // Eight equipped-slot buttons, each named after its field without the underscore.
            foreach (string slot in new[] { "_equippedSecondaryHand1", "_equippedSecondaryHand2", "_equippedArmorButton", "_equippedHandButton1",
                "_equippedHandButton2", "_equippedTrinketButton1", "_equippedTrinketButton2", "_equippedTrinketButton3" })
                Ui.Set(screen, slot, InventoryButton(slot.TrimStart('_'), t));
            Ui.Wire(screen, "_sellAllDialog");
            // The toggle value is ignored; any change calls the matching handler.
            Ui.Get<Toggle>(screen, "_autosellToggleNormal").onValueChanged.AddListener(v => screen.ChangeAutosellNormal());
            Ui.Get<Toggle>(screen, "_autosellToggleMagic").onValueChanged.AddListener(v => screen.ChangeAutosellMagic());
            Ui.Get<Toggle>(screen, "_autosellToggleUnique").onValueChanged.AddListener(v => screen.ChangeAutosellUnique());
            Ui.Button("Sell All", t, screen.ShowSellAllDialog);
            Ui.Button("Yes", Ui.Get<GameObject>(screen, "_sellAllDialog").transform, screen.DoSellAll);
            Ui.Button("No", Ui.Get<GameObject>(screen, "_sellAllDialog").transform, screen.HideSellAllDialog);
            return screen.gameObject;
        }

        static GameObject BehaviourScreen(Transform parent)
        {
            UIBehaviourMod screen = Ui.Add<UIBehaviourMod>("Behaviour", parent, false);
            UIBehaviourEnemyDetails details = Ui.Add<UIBehaviourEnemyDetails>("Enemy Details", screen.transform, false);
            Ui.Wire(details);
            Ui.Button("Close", details.transform, screen.CloseEnemyDetailsPopup);
            Ui.Set(screen, "_enemyDetailsPopup", details);
            // Plus 1 because the maximum indices are inclusive: one button for each monster type
            // and each boss type that Prefabs registers.
            Ui.Set(screen, "_enemySelectButtons", EnemyButtons("Enemy", PlayerStats.MAX_MONSTER_INDEX + 1, screen.transform));
            Ui.Set(screen, "_bossSelectButtons", EnemyButtons("Boss", PlayerStats.MAX_BOSS_INDEX + 1, screen.transform));
            return screen.gameObject;
        }

        static Transform[] EnemyButtons(string name, int count, Transform parent)
        {
            Transform[] buttons = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                Button button = Ui.Button(name + " " + i, parent, null);
                // The UIBehaviourEnemyButton goes on the button's own object with "_cross" wired;
                // the caller gets the button transforms, not the components.
                Ui.Wire(button.gameObject.AddComponent<UIBehaviourEnemyButton>(), "_cross");
                buttons[i] = button.transform;
            }
            return buttons;
        }

        /// <summary>Four tiers of passive skill buttons, by skill id.</summary>
        public static readonly int[][] SkillTiers = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8, 9 }, new[] { 10, 11, 12, 13 } };

        static GameObject SkillsScreen(Transform parent)
        {
            UISkillsScreen screen = Ui.Add<UISkillsScreen>("Skills", parent, false);
            GameObject[] tiers = new GameObject[SkillTiers.Length];
            for (int i = 0; i < tiers.Length; i++)
            {
                tiers[i] = Ui.Node("Tier " + i, screen.transform);
                foreach (int id in SkillTiers[i])
                {
                    Button button = Ui.Button("Skill " + id, tiers[i].transform, null);
                    // skill is declared inside the inner loop, so each click listener passes its
                    // own button to OnSkillClicked.
                    UISkillButton skill = button.gameObject.AddComponent<UISkillButton>();
                    Ui.Set(skill, "_skillId", id);
                    Ui.Wire(skill);
                    button.onClick.AddListener(() => screen.OnSkillClicked(skill));
                }
            }
            // The screen gets the tier objects, not the buttons.
            Ui.Set(screen, "_skills", tiers);
            GameObject info = Ui.Node("Skill Info Popup", screen.transform, false);
            Ui.Set(screen, "_skillInfoPopup", info);
            // The plus button is parented under the info popup, which is passed as the last
            // argument.
            Ui.WireButton(screen, "_infoPlusButton", screen.OnAssignSkillpoint, true, info.transform);
            Ui.Button("Close", info.transform, screen.OnCloseSkillPopup);
            // Wired last, after the explicit Set calls above.
            Ui.Wire(screen);
            return screen.gameObject;
        }

        static void DungeonLevel()
        {
            // Both this object and the AStar object are found by their tags.
            new GameObject("Root Container").tag = "Root Container";
            new GameObject("Enemy AStar").AddComponent<AStar>().tag = "Enemy AStar";
            new GameObject("Dynamic Map").AddComponent<DynamicMap>();
            Prefabs.WireLevelGenerator(new GameObject("Level Generator").AddComponent<LevelGenerator>());

            Game game = new GameObject("Game").AddComponent<Game>();
            GameObject player = Player();
            // Game and the player share one path finder.
            Ui.Set(game, "_playerPathFinder", player.GetComponent<PathFinderController>());

            new GameObject("World Canvas").AddComponent<UIWorldCanvas>();
            GameObject camera = new GameObject("Main Camera");
            // The camera sits 12 units up and 8 toward -z from the origin.
            camera.transform.position = new Vector3(0f, 12f, -8f);
            Ui.Set(camera.AddComponent<CameraControls>(), "_camera", camera.AddComponent<Camera>());
            Ui.Set(new GameObject("Skill Effects").AddComponent<SkillEffects>(), "_player", player.transform);
            // A null parent leaves the health bar at the scene's root.
            Ui.Add<Image>("Health Bar", null).gameObject.AddComponent<UIHealthBar>();
        }

        /// <summary>The player: path finder, navigator (its trigger sees what is near), attack,
        /// animations, equipment points, regeneration and the child tagged "Player Collider". It
        /// waits above the level until the game puts it on the start.</summary>
        static GameObject Player()
        {
            GameObject player = new GameObject("Player");
            player.tag = "Player";
            player.transform.position = new Vector3(0f, 10f, 0f);
            player.AddComponent<Rigidbody>();
            PathFinderController pathFinder = player.AddComponent<PathFinderController>();
            pathFinder._aStar = player.GetComponent<AStar>();
            // Unlike enemies, the player does not mark the dynamic map.
            Ui.Set(pathFinder, "_affectDynamicMap", false);
            SphereCollider sight = player.AddComponent<SphereCollider>();
            sight.isTrigger = true;
            // The sight radius is 4, the same as a normal enemy's detection range.
            sight.radius = 4f;
            // The navigator and the attack use the same path finder.
            Ui.Set(player.AddComponent<PlayerNavigator>(), "_playerPathFinder", pathFinder);
            Ui.Set(player.AddComponent<PlayerAttack>(), "_playerPathFinder", pathFinder);

            AnimationClip walk = new AnimationClip { name = "orc_walk", length = 1f, wrapMode = WrapMode.Loop };
            // The walk clip is both the default and the first named clip; the others are the orc
            // attack, wait and die clips.
            Animation animator = Prefabs.Animator(player, walk, walk,
                new AnimationClip { name = "orc_walk_2hand", length = 1f, wrapMode = WrapMode.Loop },
                new AnimationClip { name = "orc_die", length = 1.5f },
                new AnimationClip { name = "orc_attack_wait", length = 1f, wrapMode = WrapMode.Loop },
                new AnimationClip { name = "orc_attack_wait_2hander", length = 1f, wrapMode = WrapMode.Loop },
                new AnimationClip { name = "orc_attack_righthand", length = 0.5f },
                new AnimationClip { name = "orc_attack_lefthand", length = 0.5f },
                new AnimationClip { name = "orc_attack_2hander", length = 0.7f });
            PlayerAnimations animations = player.AddComponent<PlayerAnimations>();
            Ui.Set(animations, "_playerAnimator", animator);
            Ui.Set(animations, "_playerSfx", Prefabs.Sfx(player));

            PlayerEquip equip = player.AddComponent<PlayerEquip>();
            // Each equipment point is an empty child at the player's origin, named after its field
            // without the underscore.
            foreach (string point in new[] { "_leftHandPoint", "_rightHandPoint", "_torsoPoint", "_rightArmParent", "_leftArmParent" })
            {
                GameObject p = new GameObject(point.TrimStart('_'));
                p.transform.SetParent(player.transform, false);
                Ui.Set(equip, point, p.transform);
            }
            player.AddComponent<PlayerRegeneration>();

            GameObject body = new GameObject("Player Collider");
            body.tag = "Player Collider";
            body.transform.SetParent(player.transform, false);
            // The body radius of 0.4 matches the enemies' body spheres.
            body.AddComponent<SphereCollider>().radius = 0.4f;
            return player;
        }
    }
}
