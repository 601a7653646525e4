/*
 * Builds every town panel under the canvas from a few shared pieces. Panel gives a hidden
 * screen-sized backdrop, Window a brown box inside it, Grid a one-row or one-column layout, and
 * Node a hidden row template sized to the grid cell. Each panel method fills its component's
 * fields and calls the component's own grid update last, once the grid and node are set. Build
 * returns the five panels named after the town buttons; the rebirth, pet-unlock and potion panels
 * are made but not returned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App
{
    // The town panels of GameScene, hidden until opened, with their grids laid out by the panels'
    // own context-menu builders as the editor would run them.
    public static class PanelBuilder
    {
        /// <summary>
        /// Half-transparent black, shared by the panel backdrops and the menu's blinds.
        /// </summary>
        static readonly Color Back = new Color(0, 0, 0, 0.5f);

        // Returns the panels that PreLoader warms up.
        public static GameObject[] Build(Transform canvas, out ChurchPanel church)
        {
            GameObject smith = Smith(canvas);
            // Church comes back through the out parameter so GameSceneBuilder can hand its
            // ChurchPanel to the church alarm.
            church = Church(canvas);
            GameObject pub = Pub(canvas);
            GameObject achieve = Achieve(canvas);
            GameObject menu = Menu(canvas);
            PetUnlock(canvas);
            Potion(canvas);
            return new[] { smith, church.gameObject, pub, achieve, menu };
        }

        static GameObject Panel(string name, Transform canvas)
        {
            // Screen-sized and a raycast target, so while shown it takes touches away from the
            // game behind it; it starts inactive.
            GameObject panel = Kit.Img(name, canvas, 0, 0, Screen.width, Screen.height, Back).gameObject;
            panel.SetActive(false);
            return panel;
        }

        static GameObject Window(string name, Transform parent, float y, float h)
        {
            // Every window is 680 wide and centred on x; y and height vary by panel.
            return Kit.Img(name, parent, 0, y, 680, h, new Color(0.3f, 0.25f, 0.2f)).gameObject;
        }

        static GridLayoutGroup Grid(string name, Transform parent, float y, Vector2 cell, float w, float h, bool row)
        {
            var grid = Kit.Ui(name, parent, 0, y, w, h).AddComponent<GridLayoutGroup>();
            grid.cellSize = cell;
            // A constraint count of 1 gives a single row when row is true, as for the smithy, and
            // a single column otherwise.
            grid.constraint = row ? GridLayoutGroup.Constraint.FixedRowCount : GridLayoutGroup.Constraint.FixedColumnCount;
            grid.constraintCount = 1;
            return grid;
        }

        static GameObject Node(string name, Transform parent, float w, float h)
        {
            // Raycast is off and the node starts inactive; it is made as a child of the given
            // parent, beside the grid, not inside it.
            GameObject node = Kit.Img(name, parent, 0, 0, w, h, new Color(0.5f, 0.45f, 0.4f), false).gameObject;
            node.SetActive(false);
            return node;
        }

        /// <summary>
        /// A 120 by 60 Unity button named Button at x in the row, with OnButtonClick bound to it;
        /// callers hang their cost text on the returned component's transform.
        /// </summary>
        static OnButtonClick RowButton(Transform node, float x)
        {
            Button button = Kit.UButton("Button", node, x, 0, 120, 60);
            var click = button.gameObject.AddComponent<OnButtonClick>();
            click.m_Button = button;
            return click;
        }

        static GameObject Smith(Transform canvas)
        {
            GameObject panel = Panel("SmithPanel", canvas);
            var smith = panel.AddComponent<SmithPanel>();
            GameObject window = Window("SmithWindow", panel.transform, -100, 700);
            smith.m_PanelAni = new[] { Kit.Ani(window, -1500) };
            // One row of 300-square cells, the grid itself one cell wide, placed 120 above the
            // window centre.
            smith.m_Grid = Grid("WeaponGrid", window.transform, 120, new Vector2(300, 300), 300, 300, true);
            GameObject node = Node("WeaponNode", window.transform, 300, 300);
            // Icon, name and attack text are reached only through the node's hierarchy; no field
            // here keeps them.
            GameObject info = Kit.Ui("WeaponPanel", node.transform, 0, 0, 300, 300);
            Kit.Img("ItemIcon", info.transform, 0, 40, 150, 150, null, false);
            Kit.Text("NameText", info.transform, 0, -70);
            Kit.Text("AtkText", info.transform, 0, -120);
            smith.m_Node = node;
            smith.m_CostText = Kit.Text("SmithCost", window.transform, 0, -120);
            smith.m_UpButton = Kit.Button("UpButton", window.transform, 0, -220, 240, 80, "Upgrade");
            smith.m_BackButton = Kit.Button("SmithBack", window.transform, 250, 300, 100, 60, "Back");
            smith.m_Dialog = Kit.Dialog("SmithDialog", panel.transform, 400, "Welcome to the smithy. Better steel, harder hits!");
            smith.m_UpCanFormat = "Gold {0} / Next {1}";
            smith.m_UpCantFormat = "Gold {0} / Next {1} (not enough gold)";
            smith.m_AtkTextFormat = "ATK {0}";
            smith.m_PreparingMent = "Preparing...";
            smith.m_PanelMoveSpeed = 10;
            smith.m_PanelMinSpeed = 500;
            smith.m_UpSe = Kit.Clip("UpSe");
            // Called only after every field above is set.
            smith.UpdateWeaponGrid();
            return panel;
        }

        static ChurchPanel Church(Transform canvas)
        {
            GameObject panel = Panel("ChurchPanel", canvas);
            var church = panel.AddComponent<ChurchPanel>();
            GameObject window = Window("ChurchWindow", panel.transform, -100, 800);
            church.m_PanelAni = new[] { Kit.Ani(window, -1500) };
            // One column of 660 by 80 rows in a 660-high area, so eight rows fit with the default
            // zero spacing.
            church.m_Grid = Grid("ChurchGrid", window.transform, 20, new Vector2(660, 80), 660, 660, false);
            GameObject node = Node("ChurchNode", window.transform, 660, 80);
            Kit.Img("Icon", node.transform, -300, 0, 50, 50, null, false);
            Kit.Text("Name", node.transform, -200, 15, "", 160, 40);
            Kit.Text("NowLv", node.transform, -200, -20, "", 160, 40);
            Kit.Text("NowValue", node.transform, -60, 0, "", 120, 40);
            Kit.Text("NextLv", node.transform, 60, 15, "", 120, 40);
            Kit.Text("NextValue", node.transform, 60, -20, "", 120, 40);
            Kit.Text("Cost", RowButton(node.transform, 250).transform, 0, 0, "", 120, 60);
            church.m_Node = node;
            church.m_BackButton = Kit.Button("ChurchBack", window.transform, 250, 360, 100, 60, "Back");
            church.m_ReinButton = Kit.Button("ReinButton", window.transform, 0, -360, 240, 70, "Rebirth");
            // The warning hangs on the panel, not the window, and starts hidden.
            church.m_ReinWarning = Kit.Text("ReinWarning", panel.transform, 0, 0, "Defeat more enemies before rebirth").gameObject;
            church.m_ReinWarning.SetActive(false);
            church.m_Dialog = Kit.Dialog("ChurchDialog", panel.transform, 450, "Offer stones and receive blessings.");
            church.m_LvFormat = "Lv.{0}";
            church.m_MaxLvText = "MAX";
            church.m_ReinMinKill = 20;
            church.m_WarningDuration = 2;
            church.m_UpSe = Kit.Clip("UpSe");
            church.UpdateGrid();
            // Built after UpdateGrid and parented to the church panel, so besides its own inactive
            // start it stays hidden while that panel is inactive.
            Rein(panel.transform);
            return church;
        }

        static void Rein(Transform church)
        {
            // Made under the church panel rather than the canvas; its texts and buttons sit
            // directly on it, over the window.
            GameObject panel = Panel("ReinPanel", church);
            var rein = panel.AddComponent<ReinPanel>();
            Window("ReinWindow", panel.transform, 0, 600);
            rein.m_KillNum = Kit.Text("ReinKill", panel.transform, 0, 200);
            rein.m_StoneCost = Kit.Text("ReinStone", panel.transform, 0, 130);
            rein.m_DiaCost = Kit.Text("ReinDia", panel.transform, 0, 60);
            rein.m_RewardText = Kit.Text("ReinReward", panel.transform, 0, -10);
            rein.m_RewardTextFormat = "Watch an ad for x{0} stones";
            rein.m_NormalRein = Kit.Button("NormalRein", panel.transform, -200, -150, 180, 80, "Rebirth");
            rein.m_HighRein = Kit.Button("HighRein", panel.transform, 0, -150, 180, 80, "Gem rebirth");
            rein.m_AdRein = Kit.Button("AdRein", panel.transform, 200, -150, 180, 80, "Ad rebirth");
            rein.m_BackButton = Kit.Button("ReinBack", panel.transform, 250, 250, 100, 60, "Back");
            rein.m_BaseDiaCost = 10;
            rein.m_KillToDia = 10;
            rein.m_KillToStoneMin = 10;
            rein.m_KillToStoneMax = 1000;
            rein.m_StoneRateMin = 0.1f;
            rein.m_StoneRateMax = 1;
            rein.m_StoneMult = 5;
            rein.m_FadeOutDuration = 1;
            rein.m_FadeInDuration = 0.5f;
        }

        static GameObject Pub(Transform canvas)
        {
            GameObject panel = Panel("PubPanel", canvas);
            var pub = panel.AddComponent<PubPanel>();
            GameObject window = Window("PubWindow", panel.transform, -100, 800);
            pub.m_PanelAni = new[] { Kit.Ani(window, -1500) };
            pub.m_BackButton = Kit.Button("PubBack", window.transform, 250, 360, 100, 60, "Back");
            pub.m_Dialog = Kit.Dialog("PubDialog", panel.transform, 450, "Pets for gold, heroes for gems.");
            // Two sub-panels share one spot inside the pub window; the pet one starts shown and
            // the hero one hidden, in that order in m_SubPanel. Their Ani components are added but
            // not stored here.
            GameObject pets = Window("PetPanel", window.transform, -30, 700);
            Kit.Ani(pets, -1500);
            GameObject lancers = Window("LancerPanel", window.transform, -30, 700);
            Kit.Ani(lancers, -1500);
            lancers.SetActive(false);
            pub.m_SubPanel = new[] { pets, lancers };

            var petPanel = pets.AddComponent<PetPanel>();
            petPanel.m_Grid = Grid("PetGrid", pets.transform, 0, new Vector2(660, 110), 660, 560, false);
            GameObject node = Node("PetNode", pets.transform, 660, 110);
            Kit.Img("Icon", node.transform, -290, 0, 60, 60, null, false);
            Kit.Text("Name", node.transform, -170, 30, "", 180, 40);
            Kit.Text("NowLv", node.transform, -170, -15, "", 180, 40);
            Kit.Text("Now", node.transform, -40, 30, "Now", 100, 40);
            Kit.Text("NowValue", node.transform, -40, -15, "", 120, 40);
            Kit.Text("Next", node.transform, 80, 30, "Next", 100, 40);
            Kit.Text("NextLv", node.transform, 80, 0, "", 120, 30);
            Kit.Text("NextValue", node.transform, 80, -30, "", 120, 30);
            // The row button carries three children: cost text below, Up text above and a small
            // yellow cost icon left of the cost.
            Transform button = RowButton(node.transform, 250).transform;
            Kit.Text("Cost", button, 0, -15, "", 120, 30);
            Kit.Text("UpText", button, 0, 15, "Up", 120, 30);
            Kit.Img("CostIcon", button, -45, -15, 20, 20, Color.yellow, false);
            // A dark cover over the whole 660 by 110 row, holding the NumFormat text.
            GameObject require = Kit.Img("Require", node.transform, 0, 0, 660, 110, new Color(0, 0, 0, 0.6f), false).gameObject;
            Kit.Text("NumFormat", require.transform, 0, 0);
            petPanel.m_Node = node;
            petPanel.m_LancerButton = Kit.Button("LancerButton", pets.transform, -200, 320, 200, 60, "Heroes");
            petPanel.m_RequireFormat = "Unlocks at {0} kills";
            petPanel.m_LvFormat = "Lv.{0}";
            petPanel.m_MaxLvText = "MAX";
            petPanel.m_UIHsbShader = Kit.Shader("UIHSB");
            petPanel.m_UpSe = Kit.Clip("UpSe");
            petPanel.UpdateGrid();

            var lancerPanel = lancers.AddComponent<LancerPanel>();
            lancerPanel.m_Grid = Grid("SkinGrid", lancers.transform, 0, new Vector2(660, 110), 660, 560, false);
            // node is reused for the hero row template; the pet template is already stored in
            // petPanel.
            node = Node("SkinNode", lancers.transform, 660, 110);
            Kit.Img("Icon", node.transform, -290, 0, 60, 60, null, false);
            Kit.Text("Name", node.transform, -120, 25, "", 260, 40);
            Kit.Text("Desc", node.transform, -120, -20, "", 260, 40);
            Kit.Text("Cost", RowButton(node.transform, 250).transform, 0, 0, "", 120, 60);
            lancerPanel.m_Node = node;
            lancerPanel.m_PetButton = Kit.Button("PetButton", lancers.transform, -200, 320, 200, 60, "Pets");
            lancerPanel.m_DescFormat = "{0}";
            lancerPanel.m_UIHsbShader = Kit.Shader("UIHSB");
            lancerPanel.m_SelectBrightness = 0.7f;
            lancerPanel.m_SelectContrast = 0.6f;
            lancerPanel.m_InBattleSpr = Kit.Sprite("InBattle");
            lancerPanel.m_EntrySpr = Kit.Sprite("Entry");
            lancerPanel.m_EmploySpr = Kit.Sprite("Employ");
            lancerPanel.m_StartSkin = "Skin0";
            lancerPanel.m_ButtonSe = Kit.Clip("UISe");
            lancerPanel.UpdateGrid();
            return panel;
        }

        static GameObject Achieve(Transform canvas)
        {
            GameObject panel = Panel("AchievePanel", canvas);
            var achieve = panel.AddComponent<AchievePanel>();
            GameObject window = Window("AchieveWindow", panel.transform, 0, 900);
            achieve.m_PanelAni = new[] { Kit.Ani(window, -1500) };
            // Single column of 660 by 120 cells in a 720-high area, so six rows fit.
            achieve.m_Grid = Grid("AchieveGrid", window.transform, -20, new Vector2(660, 120), 660, 720, false);
            GameObject node = Node("AchieveNode", window.transform, 660, 120);
            Kit.Img("RewardImage", node.transform, -290, 0, 60, 60, null, false);
            Button button = Kit.UButton("Button", node.transform, 250, 0, 120, 80);
            var row = button.gameObject.AddComponent<OnAchieveButton>();
            row.m_Button = button;
            // The same Image the UButton made and targets.
            row.m_ButtonImage = button.GetComponent<Image>();
            row.m_AchieveName = Kit.Text("AchieveName", node.transform, -100, 35, "", 300, 40);
            row.m_Condition = Kit.Text("Condition", node.transform, -100, 0, "", 300, 40);
            // Filled bar with its progress text at the same spot; the text is created later, so it
            // draws over the bar.
            row.m_ProgressBar = Kit.Img("ProgressBar", node.transform, -100, -35, 300, 20, Color.green, false);
            row.m_ProgressBar.type = Image.Type.Filled;
            row.m_ProgressText = Kit.Text("Progress", node.transform, -100, -35, "", 300, 30);
            row.m_RewardNum = Kit.Text("RewardNum", node.transform, -240, -40, "", 80, 30);
            row.m_CounterFormat = "{0}/{1}";
            row.m_CompleteSpr = Kit.Sprite("Complete");
            row.m_ProceedingSpr = Kit.Sprite("Proceeding");
            row.m_CompleteSe = Kit.Clip("CompleteSe");
            achieve.m_Node = node;
            achieve.m_BackButton = Kit.Button("AchieveBack", window.transform, 250, 410, 100, 60, "Back");
            achieve.UpdateGrid();
            return panel;
        }

        static GameObject Menu(Transform canvas)
        {
            GameObject panel = Panel("MenuPanel", canvas);
            var menu = panel.AddComponent<MenuPanel>();
            // Main and option windows overlap at the centre; the option window is hidden once its
            // children are built.
            GameObject main = Window("MenuMain", panel.transform, 0, 700);
            menu.m_MainPanel = main;
            Transform m = main.transform;
            menu.m_RewardButton = Kit.Button("RewardButton", m, -150, 150, 240, 120);
            menu.m_RewardText = Kit.Text("RewardText", menu.m_RewardButton.transform, 0, 20, "Watch an ad", 240, 40);
            menu.m_RewardDiaText = Kit.Text("RewardDia", menu.m_RewardButton.transform, 0, -30, "", 240, 40);
            // The blind matches the reward button's 240 by 120 and is created after its two texts,
            // so when active it draws over them without catching touches; RewardTime lives inside
            // it.
            menu.m_RewardBlind = Kit.Img("RewardBlind", menu.m_RewardButton.transform, 0, 0, 240, 120, Back, false).gameObject;
            menu.m_RewardTimeText = Kit.Text("RewardTime", menu.m_RewardBlind.transform, 0, 20, "", 240, 40);
            menu.m_CheckButton = Kit.Button("CheckButton", m, 150, 150, 240, 120, "Daily check-in");
            menu.m_CheckDiaText = Kit.Text("CheckDia", menu.m_CheckButton.transform, 0, -30, "", 240, 40);
            // Same pattern for the check-in button, without a time text.
            menu.m_CheckBlind = Kit.Img("CheckBlind", menu.m_CheckButton.transform, 0, 0, 240, 120, Back, false).gameObject;
            menu.m_OptionButton = Kit.Button("OptionButton", m, 0, -20, 300, 80, "Options");
            menu.m_QuitButton = Kit.Button("QuitButton", m, 0, -140, 300, 80, "Quit");
            menu.m_BackButton = Kit.Button("MenuBack", m, 250, 300, 100, 60, "Back");

            GameObject option = Window("MenuOption", panel.transform, 0, 500);
            menu.m_OptionPanel = option;
            Kit.Text("BgmLabel", option.transform, -200, 100, "BGM", 150, 60);
            Kit.Text("SeLabel", option.transform, -200, 0, "SE", 150, 60);
            // Each slider sits on a 400 by 40 image at x 80, right of its label at -200.
            menu.m_BgmSlider = Kit.Img("BgmSlider", option.transform, 80, 100, 400, 40).gameObject.AddComponent<Slider>();
            menu.m_SeSlider = Kit.Img("SeSlider", option.transform, 80, 0, 400, 40).gameObject.AddComponent<Slider>();
            menu.m_OptionOk = Kit.Button("OptionOk", option.transform, -120, -150, 200, 80, "OK");
            menu.m_OptionCancel = Kit.Button("OptionCancel", option.transform, 120, -150, 200, 80, "Cancel");
            option.SetActive(false);
            menu.m_RewardMinute = 5;
            menu.m_RewardDia = 10;
            menu.m_CheckDia = 20;
            return panel;
        }

        static void PetUnlock(Transform canvas)
        {
            // The container is a plain UI rect, not a Panel, so it stays active while its popup
            // child starts hidden.
            var unlock = Kit.Ui("PetUnlockPanel", canvas, 0, 0, Screen.width, Screen.height).AddComponent<PetUnlockPanel>();
            GameObject popup = Panel("PetUnlockPopup", unlock.transform);
            unlock.m_Panel = popup;
            // Effect and icon share the centre (0, 100); the effect is larger and made first, so
            // the icon draws over it.
            unlock.m_Effect = Kit.Img("PetUnlockEffect", popup.transform, 0, 100, 400, 400, new Color(1, 1, 0.5f, 0.5f), false).transform;
            unlock.m_Icon = Kit.Img("PetUnlockIcon", popup.transform, 0, 100, 150, 150, null, false);
            unlock.m_NameText = Kit.Text("PetUnlockName", popup.transform, 0, -100);
            Kit.Text("PetUnlockTitle", popup.transform, 0, 300, "New pet!");
            unlock.m_OkButton = Kit.Button("PetUnlockOk", popup.transform, 0, -250, 200, 80, "OK");
            unlock.m_GsKey = "EnemyKill";
            unlock.m_EffectSpeed = 90;
            unlock.m_UiSe = Kit.Clip("UISe");
        }

        static void Potion(Transform canvas)
        {
            // Its contents are children of the panel, not the window, which serves only as a
            // backdrop; there is no grid here, so no update call follows.
            GameObject panel = Panel("PotionPanel", canvas);
            var potion = panel.AddComponent<PotionPanel>();
            Window("PotionWindow", panel.transform, 0, 700);
            potion.m_PotionIcon = Kit.Img("PotionIcon", panel.transform, 0, 220, 120, 120, null, false);
            potion.m_PotionNameText = Kit.Text("PotionName", panel.transform, 0, 120);
            potion.m_Desc = Kit.Text("PotionDesc", panel.transform, 0, 50, "", 600, 80);
            potion.m_DiaButton = Kit.Button("PotionDia", panel.transform, -150, -120, 240, 120);
            potion.m_DiaCostText = Kit.Text("PotionDiaCost", potion.m_DiaButton.transform, 0, 25, "", 240, 40);
            potion.m_DiaNumText = Kit.Text("PotionDiaNum", potion.m_DiaButton.transform, 0, -25, "", 240, 40);
            potion.m_AdButton = Kit.Button("PotionAd", panel.transform, 150, -120, 240, 120);
            potion.m_AdNumText = Kit.Text("PotionAdNum", potion.m_AdButton.transform, 0, 0, "", 240, 40);
            potion.m_BackButton = Kit.Button("PotionBack", panel.transform, 250, 300, 100, 60, "Back");
            potion.m_DiaNumFormat = "Buy {0}";
            potion.m_AdNumFormat = "Watch an ad: {0}";
            potion.m_DiaNum = 3;
            potion.m_AdNum = 1;
        }
    }
}
