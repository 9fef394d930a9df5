/*
 * Builds in code each scene and prefab the game loads by name, under the names and resource paths
 * the game code uses. Register maps each scene name to a builder that creates top-level objects,
 * and each prefab path to a builder that fills a given root object. The helpers Child, Widget,
 * Button, Labels and Sprites each parent a new named object under another object, so the game's
 * lookups by name and path resolve. Inactive and Disabled switch off objects and behaviours that
 * start out hidden or idle. Host.Start calls Register after Engine.Reset and before loading
 * GameStart.
 */
using UnityEngine;

/// <summary>
/// The scenes and prefabs that the code loads, built in code as the Unity editor would save them:
/// only the objects and components that the code looks up, binds or shows, named as the code
/// names them, with their inspector fields set. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Path prefix shared by the screen prefabs; for example, kScreens plus "StateRank" gives the
    /// key "UI/Prefab/UIprefab/StateRank".
    /// </summary>
    const string kScreens = "UI/Prefab/UIprefab/";

    /// <summary>
    /// Only maps names to builder methods; nothing is built until a scene or prefab is requested.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("GameStart", GameStart);
        Engine.AddScene("MainMenu", MainMenu);
        // The level scene is registered under its full name, and ShootLevel builds it.
        Engine.AddScene("ShootLevel_2_1", ShootLevel);

        Engine.AddPrefab(kScreens + "StateAttendance", StateAttendance);
        Engine.AddPrefab(kScreens + "StateActivity", StateActivity);
        Engine.AddPrefab(kScreens + "StateRank", StateRank);
        Engine.AddPrefab(kScreens + "StateCharacter", StateCharacter);
        Engine.AddPrefab(kScreens + "StagePrepare", StagePrepare);
        // This builder adds nothing, so the prefab is a bare root object with no children or
        // components.
        Engine.AddPrefab(kScreens + "PanelEnergyFinite", root => { });
        // Screens outside this code: a blank screen each.
        foreach (string name in new[] { "StateHomePage", "StateMainMenu", "StateChallenge", "StateCharge", "StateDecoration" })
        {
            // Each of these roots gets only a SceneState, so Host.Show prints a "screen:" line for
            // it when it is open.
            Engine.AddPrefab(kScreens + name, root => root.AddComponent<SceneState>());
        }

        // These prefabs live outside the screens folder, so their full paths are spelled out
        // instead of using kScreens.
        Engine.AddPrefab("UI/Prefab/MessageBox", MessageBox);
        Engine.AddPrefab("UI/Prefab/RewardShow", RewardShow);
        Engine.AddPrefab("UI/Prefab/TreasureBox", TreasureBox);
        Engine.AddPrefab("UI/Prefab/Test1", Test1);
        Engine.AddPrefab("fx_spark", root => root.AddComponent<ParticleSystem>());
    }

    // ---------------------------------------------------------------- helpers

    /// <summary>
    /// A new object parented under parent at local zero.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        // Objects made here start at the origin and are parented below, so parent.transform is
        // needed and parent must not be null.
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the child keeps its zero local position and sits at the
        // parent's origin; with true, it would keep world zero and be offset under a moved parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A new child holding one component.
    /// </summary>
    static T Widget<T>(GameObject parent, string name) where T : Component
    {
        // Returns the component rather than the object, so callers that need the object use
        // .gameObject, as Condition1 and TreasureContent do.
        return Child(parent, name).AddComponent<T>();
    }

    static GameObject Inactive(GameObject go)
    {
        // GameObject.Find skips inactive objects, so the templates made inactive here cannot be
        // reached by Host's click or type until the game activates them.
        go.SetActive(false);
        // Returns the same object, so calls can nest, as in Inactive(Child(...)).
        return go;
    }

    /// <summary>
    /// A button: an object with a collider, which NGUI clicks.
    /// </summary>
    static GameObject Button(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static void Labels(GameObject parent, params string[] names)
    {
        // Adds one UILabel child per name, in the order given; a repeated name gives two siblings
        // with the same name.
        foreach (string name in names)
        {
            Widget<UILabel>(parent, name);
        }
    }

    static void Sprites(GameObject parent, params string[] names)
    {
        // Same as Labels, but adds a UISprite child per name.
        foreach (string name in names)
        {
            Widget<UISprite>(parent, name);
        }
    }

    static T Disabled<T>(T behaviour) where T : Behaviour
    {
        // Only the behaviour is switched off; its object stays active, so lookups by name still
        // find it.
        behaviour.enabled = false;
        // Returns the same typed behaviour, so Hud can store the result straight in a field and
        // then set its values.
        return behaviour;
    }

    static AnimationClip Clip(string name)
    {
        // A clip with no curves, carrying only its name.
        return new AnimationClip { name = name };
    }

    // ---------------------------------------------------------------- GameStart

    static void GameStart()
    {
        // The manager gets its own top-level object, outside the UI hierarchy.
        new GameObject("MainManager").AddComponent<MainManager>();

        GameObject ui = new GameObject("UI Root");
        // The StateAccount reference is kept for the quick-login handler registered below.
        StateAccount state = ui.AddComponent<StateAccount>();
        // LogBoard and the next child are empty objects that exist only to be found by name.
        Child(ui, "LogBoard");
        Child(ui, "Tencent");

        // The local is named nickName, but the object it holds is "Anchorbottom", which carries
        // the account icon, input and the dice and enter buttons.
        GameObject nickName = Child(ui, "Anchorbottom");
        Widget<UISprite>(nickName, "Icon");
        Button(nickName, "BtnIcon");
        Widget<UIInput>(nickName, "InputAccount");
        Button(nickName, "btnDice");
        Button(nickName, "btnEnter");

        // The login panel carries the account and password inputs and the login and register
        // buttons.
        GameObject login = Child(ui, "PnlLogin");
        Widget<UIInput>(login, "LInputAccount");
        Widget<UIInput>(login, "LInputPassword");
        Button(login, "LBtnLogin");
        Button(login, "LBtnReg");
        // Wired in the inspector rather than by StateAccount.
        UIEventListener.Get(Button(login, "LBtnQuickLogin")).onClick = go => state.OnLBtnQuickLogin();
    }

    // ---------------------------------------------------------------- MainMenu

    static void MainMenu()
    {
        GameObject ui = new GameObject("UI Root");
        // UIStateManager sits on the menu's UI Root; Host's "open" action calls
        // UIStateManager.share.ToState on it.
        ui.AddComponent<UIStateManager>();

        GameObject common = Child(ui, "Common");
        // Gold, diamond and energy labels, shown in every screen through Common.
        Labels(common, "LabelGold", "LabelDiamond", "LabelEnergy");

        GameObject background = Child(ui, "Background");
        // Background.Awake looks up a child named "Cloud" and takes its UITweener, so that child's
        // name must stay "Cloud".
        background.AddComponent<Background>();
        // Disabled so the tween waits for PlayForwardCloud or PlayReverseCloud; it moves the cloud
        // from (0, 0, 0) to (0, 60, 0) in 0.5 seconds.
        TweenPosition cloud = Disabled(Widget<TweenPosition>(background, "Cloud"));
        cloud.from = Vector3.zero;
        cloud.to = new Vector3(0f, 60f, 0f);
        cloud.duration = 0.5f;

        GameObject guide = Child(ui, "PlayerGuideMain");
        guide.AddComponent<PlayerGuideMain>();
        Widget<UISprite>(guide, "Pointer");
    }

    static void StateAttendance(GameObject root)
    {
        StateAttendance state = root.AddComponent<StateAttendance>();
        // Builds Day1 to Day7, one per sign-in day, each with the same six named parts: mask,
        // image, number, flag, Select and effect.
        for (int day = 1; day <= 7; day++)
        {
            GameObject go = Child(root, "Day" + day);
            Child(go, "mask");
            Widget<UISprite>(go, "image");
            Widget<UILabel>(go, "number");
            Child(go, "flag");
            Child(go, "Select");
            Child(go, "effect");
        }
        // The sign-in button is wired to the state's field, while ButtonAll is only named.
        state.buttonSignin = Button(root, "ButtonSignin");
        Button(root, "ButtonAll");
    }

    static void StateActivity(GameObject root)
    {
        StateActivity state = root.AddComponent<StateActivity>();
        GameObject anchor = Child(root, "AnchorScale");

        GameObject scrollView = Child(anchor, "ScrollView");
        scrollView.AddComponent<UIScrollView>();
        GameObject titles = Child(scrollView, "GridTitle");
        // Titles are spaced 160 units apart, and UICenterOnChild on the grid works with the
        // UICenterOnClick on each title.
        titles.AddComponent<UIGrid>().cellWidth = 160f;
        titles.AddComponent<UICenterOnChild>();
        GameObject points = Child(anchor, "Points");
        // One title per activity config.
        for (int i = 1; i <= 7; i++)
        {
            GameObject title = Button(titles, "Title" + i);
            title.AddComponent<UICenterOnClick>();
            Child(title, "fx_ui_edge");
            // buttons and point are filled in step, so index i - 1 holds activity i; for example,
            // Title3 and Point3 both sit at index 2.
            state.buttons.Add(title);
            state.point.Add(Child(points, "Point" + i));
        }
        Button(anchor, "ReturnButton");

        GameObject content = Child(anchor, "Content");
        content.AddComponent<UIActivity>();
        UIGrid grid = content.AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 100f;
        // The ActivityItem template stays inactive and holds two labels and four icon sprites,
        // Icon1 to Icon4.
        GameObject item = Inactive(Child(content, "ActivityItem"));
        Labels(item, "LabelContent", "LabelValue");
        Sprites(item, "Icon1", "Icon2", "Icon3", "Icon4");
    }

    /// <summary>
    /// A leaderboard bar's widgets (RankItem fills them).
    /// </summary>
    static void RankBar(GameObject bar)
    {
        // Shared by the inactive RankBar template and the player's own RankBarPlayer, so both have
        // the same widget names.
        Labels(bar, "LabelRank", "LabelName", "LabelScore");
        Widget<UISprite>(bar, "Portrait");
    }

    static void StateRank(GameObject root)
    {
        root.AddComponent<StateRank>();
        GameObject anchor = Child(root, "AnchorScale");
        foreach (string tab in new[] { "Office", "Lab", "Gymnasium" })
        {
            // Each of the three tab buttons also gets a sprite set to "changelabel".
            Button(anchor, tab).AddComponent<UISprite>().spriteName = "changelabel";
        }

        GameObject scrollView = Child(anchor, "ScrollView");
        scrollView.AddComponent<UIScrollView>();
        GameObject grid = Child(scrollView, "Grid");
        UIGrid uiGrid = grid.AddComponent<UIGrid>();
        uiGrid.arrangement = UIGrid.Arrangement.Vertical;
        // The rank grid stacks its rows vertically, 80 units apart.
        uiGrid.cellHeight = 80f;
        GameObject bar = Inactive(Child(grid, "RankBar"));
        RankBar(bar);
        // Only the template gets the Plane_1-1 child; RankBarPlayer does not.
        Child(bar, "Plane_1-1");

        Button(anchor, "BtnReturn");
        Button(anchor, "RewardBtn");
        GameObject player = Child(anchor, "RankBarPlayer");
        // Only the player's bar carries a RankItem; the template bar has widgets only.
        player.AddComponent<RankItem>();
        RankBar(player);

        GameObject mRoot = Child(root, "mRoot");
        Inactive(Button(mRoot, "buttonAll"));
        UISprite content = Widget<UISprite>(mRoot, "TreasureContent");
        // The treasure content sprite is 600 units wide and is hidden until shown.
        content.width = 600;
        Inactive(content.gameObject);
        GameObject compose = Inactive(Child(mRoot, "ComposeDecoration"));
        GameObject decoration = Inactive(Child(compose, "DecorationUI"));
        // Nesting runs DecorationUI, then a label named "name", then a sprite named "Sprite" under
        // that label.
        Widget<UISprite>(Widget<UILabel>(decoration, "name").gameObject, "Sprite");
        Button(compose, "ToStateDecoration");
    }

    static void StateCharacter(GameObject root)
    {
        StateCharacter state = root.AddComponent<StateCharacter>();
        // The chained assignment makes state.root and panel the same object.
        GameObject panel = state.root = Child(root, "Panel - Character");
        // These names contain spaces; Host's click action joins the rest of the line, so "click
        // Button - Return" reaches this object.
        Button(panel, "Button - Return");
        Button(panel, "Button - Up");
        Button(panel, "Button - Upgrade");

        GameObject grid = Child(panel, "UIGrid");
        grid.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
        // Template_Item stays inactive, and each of its three rows holds a child named "Label".
        GameObject item = Inactive(Child(grid, "Template_Item"));
        foreach (string name in new[] { "CharacterName", "CharacterHp", "CharacterDefence" })
        {
            Widget<UILabel>(Child(item, name), "Label");
        }

        // The role's model, turned by dragging over it.
        GameObject role = Button(panel, "RoleModel");
        // Button gives RoleModel a collider, so drag messages reach it, and CharacterRotate turns
        // the Model child's transform.
        role.AddComponent<CharacterRotate>().rotateGroup = Child(role, "Model").transform;

        // The upgrade panel is a sibling of the character panel under the prefab root and starts
        // inactive.
        RoleUpgrade(Inactive(Child(root, "Panel - CharacterUpgrade")));
    }

    static void RoleUpgrade(GameObject panel)
    {
        panel.AddComponent<StateRoleUpgrade>();
        Button(panel, "ButtonReturn");
        GameObject upgrade = Button(panel, "ButtonUpgrade");
        Widget<UISprite>(upgrade, "Sprite");
        Widget<UILabel>(upgrade, "Label");
        Widget<UILabel>(Button(panel, "ButtonMAX"), "Label");
        // SpriteMAX is preset to the sprite "max".
        Widget<UISprite>(panel, "SpriteMAX").spriteName = "max";
        Widget<UILabel>(panel, "LabelRoleName");

        GameObject item = Child(panel, "Item");
        Widget<UISprite>(item, "Picture");
        Labels(item, "LabelMaxLevel", "LabelCurrentLevel");
        // Builds Prop1 to Prop4, each with LabelOld and LabelNew; the sliders "Progress Bar1" to
        // "Progress Bar4" are children of Item, not of the Prop objects.
        for (int i = 1; i <= 4; i++)
        {
            Labels(Child(item, "Prop" + i), "LabelOld", "LabelNew");
            Widget<UISlider>(item, "Progress Bar" + i);
        }
    }

    static void StagePrepare(GameObject root)
    {
        root.AddComponent<StagePrepare>();
        GameObject anchor = Child(root, "AnchorScale");
        Widget<UILabel>(anchor, "Stage");
        Button(anchor, "ButtonReturn");
        Button(anchor, "IntoGame");

        GameObject grid = Child(anchor, "UIGrid");
        grid.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
        GameObject item = Inactive(Child(grid, "Template_Item"));
        Widget<UILabel>(item, "Condition");
        Widget<UISprite>(item, "SpriteName");
        Widget<UILabel>(item, "RewardContent");
        Widget<UISprite>(item, "Spriteencouragement");
        // Condition1 is a label whose three star sprites, SpriteStar1 to SpriteStar3, each use
        // "star" and start inactive.
        GameObject condition = Widget<UILabel>(item, "Condition1").gameObject;
        for (int i = 1; i <= 3; i++)
        {
            UISprite star = Widget<UISprite>(condition, "SpriteStar" + i);
            star.spriteName = "star";
            Inactive(star.gameObject);
        }
    }

    /// <summary>
    /// No component on the root; only the body label and the OK and Cancel buttons are made.
    /// </summary>
    static void MessageBox(GameObject root)
    {
        Widget<UILabel>(root, "LabelBody");
        Button(root, "ButtonOK");
        Button(root, "ButtonCancel");
    }

    static void RewardShow(GameObject root)
    {
        GameObject grid = Child(root, "Grid");
        // Reward entries are spaced 120 units apart, starting from an inactive Item template that
        // holds Icon and Count.
        grid.AddComponent<UIGrid>().cellWidth = 120f;
        GameObject item = Inactive(Child(grid, "Item"));
        Widget<UISprite>(item, "Icon");
        Widget<UILabel>(item, "Count");
        Button(root, "ButtonClose");
    }

    static void TreasureBox(GameObject root)
    {
        // The root holds a texture and a 0.5-second position tween, and its spark effect child
        // starts inactive.
        root.AddComponent<UITexture>();
        root.AddComponent<TweenPosition>().duration = 0.5f;
        Inactive(Child(root, "fx_ui_treasure00")).AddComponent<ParticleSystem>();
    }

    static void Test1(GameObject root)
    {
        // Test1 puts its sprite and tween on the root itself, with Info and Name labels as
        // children.
        root.AddComponent<UISprite>();
        root.AddComponent<TweenPosition>();
        Labels(root, "Info", "Name");
    }

    // ---------------------------------------------------------------- ShootLevel_2_1

    static void ShootLevel()
    {
        // The player is built first so ShootManager can be given its transform.
        GameObject player = Player();
        new GameObject("ShootManager").AddComponent<ShootManager>().playerTransform = player.transform;
        // The shield count starts at 3.
        new GameObject("PlayerManager").AddComponent<PlayerManager>().numberOfShield = 3;
        Hud();

        // Host's enter and exit actions send trigger messages to this object, passing the player's
        // collider.
        GameObject obstacle = new GameObject("Obstacle");
        obstacle.transform.position = new Vector3(0f, 0f, 60f);
        obstacle.AddComponent<BoxCollider>();
        obstacle.AddComponent<TriggerBox>();
        obstacle.AddComponent<KillPlayer>();

        GameObject rail = new GameObject("Rail");
        // The rail sits at x 2, z 30, so it is off the centre line.
        rail.transform.position = new Vector3(2f, 0f, 30f);
        rail.AddComponent<BoxCollider>();
        rail.AddComponent<SkateSlideAnimation>();

        GameObject follower = new GameObject("Follower");
        follower.transform.position = new Vector3(6f, 3f, 0f);
        // The follower starts at (6, 3, 0) with ForwardWithPlayer.
        follower.AddComponent<ForwardWithPlayer>();

        BezierPath();
        CatmullRomPath();
    }

    static GameObject Player()
    {
        GameObject player = new GameObject("Player");
        // The object is tagged "Player".
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        Animator animator = player.AddComponent<Animator>();
        // The controller carries five named clips.
        animator.runtimeAnimatorController = new RuntimeAnimatorController
        {
            name = "PlayerController",
            animationClips = new[] { Clip("Idle"), Clip("Run"), Clip("Jump"), Clip("Slide"), Clip("Run_Costume") }
        };
        // A second, separate clip list for AnimationClipReplacement, which also includes a "Jump"
        // clip.
        player.AddComponent<AnimationClipReplacement>().Animations = new[] { Clip("Jump"), Clip("Girl2_Costume") };
        // Host.PlayerCollider reads PlayerShoot.instance and takes the first collider in its
        // children, which is this object's BoxCollider.
        player.AddComponent<PlayerShoot>();
        Child(player, "Effect");

        // A skate worn by the player: its own model and animator follow the rail flag.
        AdornmentAnimator adornment = Widget<AdornmentAnimator>(player, "Adornment");
        // isSliderAdorn marks the adornment as the skate, and its single model has its own
        // Animator.
        adornment.isSliderAdorn = true;
        GameObject model = Child(adornment.gameObject, "AdornmentModel");
        model.AddComponent<Animator>();
        adornment.adornModel = new[] { model };
        return player;
    }

    static void Hud()
    {
        // The HUD hangs under a second "UI Root" belonging to the level scene.
        GameObject hud = Child(new GameObject("UI Root"), "HUD");
        CharacterPropertyUI ui = hud.AddComponent<CharacterPropertyUI>();
        ui.m_shield = Widget<UILabel>(hud, "LabelShield");
        // Both HUD sprites and their alpha tweens start disabled; the shield tween fades from 1 to
        // 0.3 and the grenade tween from 1 to 0.
        ui.m_shieldSprite = Disabled(Widget<UISprite>(hud, "SpriteShield"));
        ui.m_shieldSprite.spriteName = "shield";
        ui.m_shieldTween = Disabled(ui.m_shieldSprite.gameObject.AddComponent<TweenAlpha>());
        ui.m_shieldTween.from = 1f;
        ui.m_shieldTween.to = 0.3f;
        ui.m_grenade = Widget<UILabel>(hud, "LabelGrenade");
        ui.m_grenadeSprite = Disabled(Widget<UISprite>(hud, "SpriteGrenade"));
        ui.m_grenadeSprite.spriteName = "grenade";
        ui.m_grenadeTween = Disabled(ui.m_grenadeSprite.gameObject.AddComponent<TweenAlpha>());
        ui.m_grenadeTween.from = 1f;
        ui.m_grenadeTween.to = 0f;
    }

    /// <summary>
    /// A spline as the editor saves it after Reset and Add Curve, with the step lengths sampled.
    /// </summary>
    static void BezierPath()
    {
        GameObject go = new GameObject("BezierPath");
        go.transform.position = new Vector3(0f, 0f, 20f);
        BezierSpline spline = go.AddComponent<BezierSpline>();
        // Reset is called directly, as the editor does when the component is first added; AddCurve
        // then extends the spline.
        spline.Reset();
        spline.AddCurve();
        // For example, 10 steps per curve and 2 curves give 20 steps.
        int steps = spline.stepsPerCurve * spline.CurveCount;
        Vector3 last = spline.GetPoint(0f);
        // The total is zeroed so it sums only this pass.
        spline.totalLength = 0f;
        for (int i = 1; i <= steps; i++)
        {
            Vector3 next = spline.GetPoint((float)i / steps);
            // Each entry is the straight-line distance between two neighbouring samples; with 20
            // steps, samples at t = 0, 0.05, up to 1 give 20 distances.
            spline.magnitudes[i - 1] = Vector3.Distance(last, next);
            spline.totalLength += spline.magnitudes[i - 1];
            last = next;
        }
    }

    /// <summary>
    /// A path through its Path_Point children; the editor's gizmo pass fills the step lengths.
    /// </summary>
    static void CatmullRomPath()
    {
        GameObject go = new GameObject("CatmullRomPath");
        go.transform.position = new Vector3(0f, 0f, 40f);
        Vector3[] positions = { Vector3.zero, new Vector3(2f, 0f, 5f), new Vector3(0f, 1f, 10f), new Vector3(-2f, 0f, 15f) };
        for (int i = 0; i < positions.Length; i++)
        {
            // Builds Path_Point0 to Path_Point3 at the listed local positions, before the spline
            // is added.
            Child(go, "Path_Point" + i).transform.localPosition = positions[i];
        }
        CatmullRomSpline spline = go.AddComponent<CatmullRomSpline>();
        spline.AddCurve();
        // Sends OnDrawGizmos by name, so the spline's fill pass runs outside the editor.
        go.SendMessage("OnDrawGizmos");
    }
}
