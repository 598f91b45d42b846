/*
 * Assembles the game's whole object tree under one root: Build makes the Systems, World and UI
 * branches and passes each to a builder that adds one behaviour per page or system and fills its
 * fields. Fields are set directly, or through Set's reflection when private, with nodes made by
 * small factory helpers such as Node, Add, Label, Sprite, Cell and Tab. The builders run in a
 * fixed order because BuildPages looks up TrainMainPage and World/Cameras by path. Names and
 * nesting count as much as components, since runtime code finds children by name.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's main scene, built in code: the scene file is engine content and is not in the repo.
/// Every behaviour of the game with the fields its code reads and the children it finds by path;
/// page roots start inactive until opened, prefab templates stay inactive. Build returns the root
/// while it is still inactive; PlayerLoop.Activate starts it. The tests load the same scene.
/// </summary>
public static class MainScene
{
    public static GameObject Build()
    {
        GameObject root = new GameObject("Scene");
        // The root is deactivated before anything is added, so every descendant is inactive in the
        // hierarchy and the Awake of each added behaviour waits until activation, when all the
        // fields set below are in place.
        root.SetActive(false);
        Transform scene = root.transform;

        // Systems is built first so that its singleton components come before the pages in the
        // tree.
        Transform systems = Node(scene, "Systems").transform;
        BuildSystems(systems);
        // World must exist before BuildPages, which resolves "World/Cameras" from the UI node's
        // parent.
        BuildWorld(Node(scene, "World").transform);
        Transform ui = Node(scene, "UI").transform;
        BuildMainPage(ui);
        BuildRewards(ui);
        BuildShop(ui);
        BuildHolding(ui);
        BuildPrompts(ui);
        BuildPhoto(ui);
        // BuildPages must come last: it finds TrainMainPage, made by BuildMainPage, and the World
        // cameras.
        BuildPages(ui);
        return root;
    }

    // ---- building blocks ----

    static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        // New objects start at the origin and every parent here also sits at the origin, so
        // attaching keeps local positions at zero.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a named node and adds one component of type T to it; the builders keep the returned
    /// component to fill its fields.
    /// </summary>
    static T Add<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    static UILabel Label(Transform parent, string name, bool active = true)
    {
        return Add<UILabel>(parent, name, active);
    }

    /// <summary>
    /// Width defaults to 100; filled bars pass 0 so that they start empty.
    /// </summary>
    static UISprite Sprite(Transform parent, string name, int width = 100, bool active = true)
    {
        UISprite sprite = Add<UISprite>(parent, name, active);
        sprite.width = width;
        return sprite;
    }

    static UITexture Texture(Transform parent, string name)
    {
        return Add<UITexture>(parent, name);
    }

    /// <summary>
    /// A clickable object: NGUI buttons carry a collider.
    /// </summary>
    static GameObject Button(Transform parent, string name, bool active = true)
    {
        GameObject go = Node(parent, name, active);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static Transform Child(Component owner, string path)
    {
        return owner.transform.Find(path);
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as the scene file would.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // Binding flags cover both public and non-public instance fields declared on the runtime
        // type, but not private fields of a base class. If no field has the given name, GetField
        // returns null and SetValue throws, so a renamed field fails while the scene is built.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A scroll grid: a clipped panel root and its drag area, as the shop, album and showroom use.
    /// </summary>
    static void Grid(Transform parent, out GameObject rootObj, out GameObject dragView)
    {
        // Both nodes are made as direct children of the given parent, so each panel that uses a
        // grid passes its own transform and gets its own "root" and "drag_view".
        rootObj = Node(parent, "root");
        rootObj.AddComponent<UIPanel>();
        dragView = Node(parent, "drag_view");
        dragView.AddComponent<UISprite>();
        dragView.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// A progress bar: the filled sprite inside its background, and the percentage label.
    /// </summary>
    static void Bar(Transform parent, out GameObject schedule, out GameObject scheduleNum)
    {
        // The fill starts at width 0, nested inside the 400-wide bar. The percentage label is a
        // sibling of "bar", not its child.
        UISprite bg = Sprite(parent, "bar", 400);
        schedule = Sprite(bg.transform, "schedule", 0).gameObject;
        scheduleNum = Label(parent, "scheduleNum").gameObject;
    }

    // ---- the main page ----

    static void BuildMainPage(Transform ui)
    {
        TrainMainPage page = Add<TrainMainPage>(ui, "TrainMainPage");
        // The gui starts inactive while the page node itself stays active. The same object becomes
        // both page.m_gui and main_gui's m_gui at the end of this method.
        GameObject gui = Node(page.transform, "gui", false);
        TrainMainGui mainGui = gui.AddComponent<TrainMainGui>();
        Transform g = gui.transform;
        // These buttons start visible; they are direct children of gui and keep the names they are
        // looked up by.
        foreach (string name in new[] { "bt_grft", "bt_help", "bt_shop", "bt_jump", "bt_Dress", "bt_memory", "bt_lockers",
            "bt_mystrcal", "bt_masonry", "bt_Time", "bt_calendar" })
        {
            Button(g, name);
        }
        // These two buttons start hidden under the visible gui.
        Button(g, "bt_closeLight", false);
        Button(g, "bt_covered", false);
        page.m_gui = gui;
        page.m_guiDay = Label(g, "day").gameObject;
        page.m_guiMonth = Label(g, "month").gameObject;
        GameObject diaBox = Node(g, "dia");
        diaBox.AddComponent<Animator>();
        page.m_dia = Label(diaBox.transform, "Label");
        page.m_time = Label(g, "time");
        // Both the time label and its child label blink.
        page.m_time.gameObject.AddComponent<LableBlinking>();
        Label(page.m_time.transform, "Label").gameObject.AddComponent<LableBlinking>();
        page.m_JumpTime = Node(g, "JumpTime");
        Transform bgTime = Node(page.m_JumpTime.transform, "bg_time").transform;
        Label(bgTime, "Hours");
        Label(bgTime, "Minutes");
        Label(bgTime, "second");
        page.m_feel = Node(g, "feel");
        page.m_feel.AddComponent<Animator>();
        Transform bg = Node(page.m_feel.transform, "BG").transform;
        bg.gameObject.AddComponent<UIPanel>();
        // The inner "schedule" fill is nested inside the 300-wide "bg_schedule" sprite, with width
        // 0 so that it starts empty.
        Sprite(Sprite(bg, "bg_schedule", 300).transform, "schedule", 0);
        Label(bg, "lever");
        Label(bg, "experience");
        // The role editor sits beside gui under the page, not inside it, and starts inactive.
        page.m_editRoles = Add<editRoles_gui>(page.transform, "editRoles", false);

        // The hide-and-show toggle stays outside the page it scales away.
        GameObject toggle = Button(page.transform, "bt_hideAndShow");
        Sprite(toggle.transform, "Sprite");
        mainGui.m_hideButton = toggle;

        // The jump dialog lives directly under UI, and the main page only holds a reference to it.
        JumpToNextNodeScript jump = Add<JumpToNextNodeScript>(ui, "JumpToNextNode");
        jump.m_gui = Node(jump.transform, "dialog", false);
        Button(jump.m_gui.transform, "ok");
        Button(jump.m_gui.transform, "close");
        page.m_jumpToNextNodeScript = jump;

        main_gui main = Add<main_gui>(ui, "main_gui");
        main.m_gui = gui;
    }

    // ---- the collection hub ----

    static void BuildHolding(Transform ui)
    {
        HoldingPageManager holding = Add<HoldingPageManager>(ui, "Holding");
        Transform h = holding.transform;

        // The selection panel starts inactive. "select" is its list parent and "booth_res" is an
        // inactive entry template with a label and an icon.
        HoldingSelect_gui select = Add<HoldingSelect_gui>(h, "select_gui", false);
        Node(select.transform, "select");
        UISprite booth = Sprite(select.transform, "booth_res", 100, false);
        Label(booth.transform, "Label");
        Sprite(booth.transform, "icon");
        // m_boothRes is private on HoldingSelect_gui, so it is set by reflection.
        Set(select, "m_boothRes", booth.gameObject);
        Button(select.transform, "closeHolding");
        // Outside the list that HoldingSelect_gui rebuilds on each opening.
        Button(select.transform, "gift_gui");
        holding.select_gui = select.gameObject;

        Memories_gui memories = Add<Memories_gui>(h, "memories_gui", false);
        // The memories list sits two levels down, at "root/items_view".
        Node(Node(memories.transform, "root").transform, "items_view");
        // The two templates differ in one child. Only the unlocked one gets an Icon, so its
        // children run Explanation, Icon, Click, Index, Slogen, while the locked one skips Icon.
        memories.unlockGUI = MemoryTemplate(memories.transform, "unlock_res", true);
        memories.lockGUI = MemoryTemplate(memories.transform, "lock_res", false);
        Button(memories.transform, "close");
        holding.memories_gui = memories.gameObject;

        AlbumShare share = Add<AlbumShare>(h, "AlbumShare", false);
        share.m_photo = Texture(share.transform, "photo");
        share.m_data = Label(share.transform, "data");
        share.m_reward = Label(share.transform, "reward");
        // BackDock and lock start hidden; the two buttons also carry sprites.
        share.BackDock = Node(share.transform, "BackDock", false);
        share.bt_share = Button(share.transform, "bt_share");
        share.bt_share.AddComponent<UISprite>();
        share.bt_seve = Button(share.transform, "bt_seve");
        share.bt_seve.AddComponent<UISprite>();
        share.m_lock = Node(share.transform, "lock", false);
        Button(share.transform, "close");
        // The same AlbumShare instance is held by both the hub and the album (m_albumShaer), so
        // either can open it.
        holding.m_albumShaer = share;

        Album_gui album = Add<Album_gui>(h, "album_gui", false);
        // The out arguments write straight into the album's fields, so after this call m_root and
        // m_drag_view point at the new nodes.
        Grid(album.transform, out album.m_root, out album.m_drag_view);
        Bar(album.transform, out album.m_schedule, out album.m_scheduleNum);
        // The photo cell template starts inactive. Its texture is 140 wide and its Mask child
        // starts visible.
        AlbumShow show = Add<AlbumShow>(album.transform, "photo_res", false);
        show.gameObject.AddComponent<UISprite>();
        show.m_photo = Texture(show.transform, "photo");
        show.m_photo.width = 140;
        show.m_time = Label(show.transform, "time");
        show.m_Mask = Node(show.transform, "Mask");
        album.m_pack_res = show.gameObject;
        album.m_albumShaer = share;
        Button(album.transform, "close");
        holding.album_gui = album.gameObject;

        Showroom_gui showroom = Add<Showroom_gui>(h, "showroom_gui", false);
        Grid(showroom.transform, out showroom.m_root, out showroom.m_drag_view);
        Bar(showroom.transform, out showroom.m_schedule, out showroom.m_scheduleNum);
        // Showroom and gift panels share one layout: grid, bar, an unlocked and a locked cell
        // template, and close.
        showroom.m_pack_res = Cell(showroom.transform, "pack_res");
        showroom.m_lock_res = Cell(showroom.transform, "lock_res");
        // The showroom also holds an inactive "null" node.
        showroom.m_nullObj = Node(showroom.transform, "null", false);
        Button(showroom.transform, "close");
        holding.showroom_gui = showroom.gameObject;

        Gift_gui gift = Add<Gift_gui>(h, "gift_gui", false);
        Grid(gift.transform, out gift.m_root, out gift.m_drag_view);
        Bar(gift.transform, out gift.m_schedule, out gift.m_scheduleNum);
        gift.m_pack_res = Cell(gift.transform, "pack_res");
        gift.m_lock_res = Cell(gift.transform, "lock_res");
        Button(gift.transform, "close");
        holding.gift_gui = gift.gameObject;

        // The buy panel is a plain node with no behaviour of its own; the hub only keeps it as
        // buy_gui.
        GameObject buy = Node(h, "buy_gui", false);
        Label(buy.transform, "des");
        Label(buy.transform, "des_2");
        Transform lockPanel = Node(buy.transform, "lock").transform;
        Sprite(lockPanel, "Bg");
        // Inside the lock panel, "lockl" starts hidden while "Bg" and "Label" start visible.
        Node(lockPanel, "lockl", false);
        Label(lockPanel, "Label");
        Texture(buy.transform, "icon");
        Button(buy.transform, "closeBuyBox");
        holding.buy_gui = buy;
    }

    static GameObject MemoryTemplate(Transform parent, string name, bool unlocked)
    {
        GameObject memory = Node(parent, name, false);
        memory.AddComponent<UISprite>();
        Label(memory.transform, "Explanation");
        if (unlocked)
        {
            Texture(memory.transform, "Icon");
        }
        Button(memory.transform, "Click");
        Label(memory.transform, "Index");
        Label(memory.transform, "Slogen");
        return memory;
    }

    // ---- speech box, guide, level up, fades ----

    static void BuildPrompts(Transform ui)
    {
        // Unlike most pages, PromptPage's node stays active, and its parts start hidden.
        PromptPage prompt = Add<PromptPage>(ui, "PromptPage");
        Transform p = prompt.transform;
        GameObject speakBox = Node(p, "SpeakBox", false);
        speakBox.AddComponent<Animator>();
        Texture(speakBox.transform, "Mascot");
        UILabel speak = Label(speakBox.transform, "Speak");
        // The event button sits inside SpeakBox, but the hide button and speakGui are direct
        // children of the page.
        GameObject eventButton = Button(speakBox.transform, "bt_share", false);
        GameObject hideButton = Button(p, "hide_gui", false);
        GameObject speakGui = Node(p, "speakGui", false);
        Button(speakGui.transform, "StartGame", false);
        Label(speakGui.transform, "text");
        // These five fields are private and take Transforms, not GameObjects.
        Set(prompt, "m_SpeakBox", speakBox.transform);
        Set(prompt, "m_Speak", speak.transform);
        Set(prompt, "speakGui", speakGui.transform);
        Set(prompt, "m_EventButton", eventButton.transform);
        Set(prompt, "m_HideBoxButton", hideButton.transform);

        LevelUpgradePrompt level = Add<LevelUpgradePrompt>(ui, "LevelUp");
        level.m_gui = Node(level.transform, "gui", false);
        level.m_Grid = Node(level.m_gui.transform, "Grid");
        // Cells are 150 apart, and the UIGrid starts disabled.
        UIGrid grid = level.m_Grid.AddComponent<UIGrid>();
        grid.cellWidth = 150;
        grid.enabled = false;
        // "item" is the inactive template for each entry added to the grid.
        level.m_item = Node(level.m_gui.transform, "item", false);
        Texture(level.m_item.transform, "icon");
        Label(level.m_item.transform, "des");
        level.m_LevelNum = Label(level.m_gui.transform, "LevelNum");
        Button(level.m_gui.transform, "ok");

        MaskManager mask = Add<MaskManager>(ui, "Mask");
        // The fade sprite is 1280 wide and starts hidden.
        mask.m_gui = Sprite(mask.transform, "gui", 1280, false).gameObject;
    }

    // ---- systems and the 3D world ----

    static void BuildSystems(Transform systems)
    {
        // All system components share the Systems node itself rather than having children of their
        // own; only TalkingData and Prompt get nodes.
        GameObject go = systems.gameObject;
        go.AddComponent<cmessage_center>();
        go.AddComponent<game_data>();
        go.AddComponent<game_player>();
        go.AddComponent<TrainValueManager>();
        sys system = go.AddComponent<sys>();
        go.AddComponent<UIManager>();
        ManagerCtrl manager = go.AddComponent<ManagerCtrl>();
        // The schedule component is added to the same object and handed straight to ManagerCtrl.
        manager.m_schedule = go.AddComponent<schedule>();
        go.AddComponent<DressUpBehavior>();
        Add<InitTalkingData>(systems, "TalkingData");

        // The prompt node starts hidden and holds one label.
        system.m_prompt = Node(systems, "Prompt", false);
        Label(system.m_prompt.transform, "Label");
    }

    static void BuildWorld(Transform world)
    {
        // The director sits on the World node itself, and m_sceneRoot is that same node.
        director scene = world.gameObject.AddComponent<director>();
        scene.m_sceneRoot = world;
        scene.m_unitRoot = Node(world, "Units").transform;
        // The single character node carries unit, face and Animator together.
        GameObject girl = Node(scene.m_unitRoot, "girl01");
        girl.AddComponent<unit>();
        girl.AddComponent<face>();
        girl.AddComponent<Animator>();
        scene.m_tempRoot = Node(world, "TempObjects").transform;
        // Pole and ChairDance_chair are empty named nodes under World.
        Node(world, "Pole");
        Node(world, "ChairDance_chair");

        CharacterCameraCtrl camRoot = Add<CharacterCameraCtrl>(world, "CamRoot");
        // The camera on "cam" also serves as the photo camera.
        camRoot.m_cam = Node(camRoot.transform, "cam");
        camRoot.m_PhotoCamera = camRoot.m_cam.AddComponent<Camera>();

        CameraManager cameras = Add<CameraManager>(world, "Cameras");
        // Only main_cam starts active; cam01 and cam02 start inactive.
        Add<Camera>(cameras.transform, "main_cam");
        Add<Camera>(cameras.transform, "cam01", false);
        Add<Camera>(cameras.transform, "cam02", false);
    }

    // ---- reward pickups ----

    static void BuildRewards(Transform ui)
    {
        // The reward roots start active under an active RandomReward node; the three templates
        // start inactive.
        RandomReward_gui rewards = Add<RandomReward_gui>(ui, "RandomReward");
        Transform r = rewards.transform;
        rewards.DiaRoot = Node(r, "DiaRoot");
        rewards.GoodRoot = Node(r, "GoodRoot");
        rewards.GoodSuperRoot = Node(r, "GoodSuperRoot");
        rewards.AdsRoot = Node(r, "AdsRoot");
        // Only the pickup template gets the full RandomReward setup; the two super templates are
        // bare buttons.
        rewards.m_boothRes = Pickup(r);
        rewards.m_boothSuperGood = Button(r, "SuperGood_res", false);
        rewards.m_AdsSuperGood = Button(r, "AdsDia_res", false);

        RandomRewardManager manager = Add<RandomRewardManager>(ui, "RandomRewardManager");
        manager.m_randomGui = r;
        // The shown position is the origin; hidden is 2000 units lower, at (0, -2000, 0).
        manager.m_showPos = Vector3.zero;
        manager.m_hidePos = new Vector3(0, -2000, 0);

        GoodSuperRandom super = Add<GoodSuperRandom>(ui, "GoodSuperRandom");
        // The super-reward panel starts hidden, with its bonus label and close button inside.
        super.m_SuperReward = Node(super.transform, "SuperReward", false);
        super.m_bonusLabel = Label(super.m_SuperReward.transform, "bonus");
        Button(super.m_SuperReward.transform, "close");
    }

    /// <summary>
    /// The pickup template: a water bubble that grows, holding diamonds or affection.
    /// </summary>
    static GameObject Pickup(Transform parent)
    {
        RandomReward pickup = Add<RandomReward>(parent, "pickup", false);
        Transform p = pickup.transform;
        pickup.m_BG = Node(p, "BG");
        // The two add buttons each hold a Label child; the ads button starts hidden.
        pickup.m_Addgood = Button(p, "AddGood");
        Label(pickup.m_Addgood.transform, "Label");
        pickup.m_Adddia = Button(p, "AddDia");
        Label(pickup.m_Adddia.transform, "Label");
        pickup.m_Adsdia = Button(p, "AdsDia", false);
        // Both icons are 40 wide and start hidden. The diamond icon's label sits one level further
        // down, at "dia/1/Label".
        pickup.m_good = Sprite(p, "good", 40, false).gameObject;
        pickup.m_dia = Sprite(p, "dia", 40, false).gameObject;
        Label(Node(pickup.m_dia.transform, "1").transform, "Label");
        pickup.m_warte = Sprite(p, "water");
        // The aura is kept as a Transform and starts hidden.
        pickup.m_aura = Node(p, "aura", false).transform;
        return pickup.gameObject;
    }

    /// <summary>
    /// A grid cell template (pack_res): name and icon, and a button that HoldingPageManager's
    /// panels route to it.
    /// </summary>
    static GameObject Cell(Transform parent, string name)
    {
        // The cell has a collider of its own and a separate child "bt" button, so clicks can land
        // on either.
        pack_res cell = Add<pack_res>(parent, name, false);
        cell.gameObject.AddComponent<UISprite>();
        cell.gameObject.AddComponent<BoxCollider>();
        cell.m_name = Label(cell.transform, "name");
        cell.m_icon = Texture(cell.transform, "icon");
        Button(cell.transform, "bt");
        return cell.gameObject;
    }

    // ---- shop ----

    static void BuildShop(Transform ui)
    {
        ShopManager shop = Add<ShopManager>(ui, "Shop");
        Transform s = shop.transform;

        shop.m_selectPage = Node(s, "SelectPage", false);
        Transform page = shop.m_selectPage.transform;
        Node(page, "select");
        // The shop's category card template is 600 wide, inactive and clickable.
        UISprite card = Sprite(page, "booth_res", 600, false);
        card.gameObject.AddComponent<BoxCollider>();
        Label(card.transform, "Label");
        Label(card.transform, "sSlogan");
        Texture(card.transform, "icon");
        // Theme diamonds are shown through a label at "theme/dia/Label".
        Label(Node(Node(page, "theme").transform, "dia").transform, "Label");
        Button(page, "close");

        // The normal shop gets one ShopPage; the mystery shop gets a second one with the same
        // layout.
        shop.m_shop = ShopPage(s);

        buy_dialog_box buy = Add<buy_dialog_box>(s, "BuyDialog", false);
        Transform b = buy.transform;
        buy.m_des = Label(b, "des");
        buy.m_des_2 = Label(b, "des_2");
        buy.m_hade_1 = Label(b, "hade");
        buy.m_outline = Label(b, "outline");
        buy.m_explain = Label(b, "explain");
        buy.m_icon = Texture(b, "icon");
        // The button fields hold the label inside each button, not the button object.
        buy.m_Ok_Button = Label(Button(b, "ok").transform, "Label");
        buy.m_No_Button = Label(Button(b, "no").transform, "Label");
        shop.m_buyDialog = buy;

        // The mystery page, the bottom exhibit and the buy dialog all start inactive under the
        // Shop node.
        shop.m_ysteryGhopPage = Add<MysteryShopPage>(s, "Mystery", false);
        shop.m_ysteryGhopPage.m_shop = ShopPage(shop.m_ysteryGhopPage.transform);
        ButtonExhibit exhibit = Add<ButtonExhibit>(s, "BottomExhibit", false);
        exhibit.m_root = Node(exhibit.transform, "root");
        exhibit.m_button = Button(exhibit.transform, "button_res", false);
        Label(exhibit.m_button.transform, "Label");
        shop.m_bottomExhibit = exhibit;

        MakeupPage makeup = Add<MakeupPage>(ui, "MakeupPage");
        makeup.m_gui = Node(makeup.transform, "gui", false);
    }

    /// <summary>
    /// A shop page: its tab column, cell templates, grid, balances and buttons.
    /// </summary>
    static shop_gui ShopPage(Transform parent)
    {
        // The page starts inactive. It carries three cell templates, one tab template and its own
        // grid.
        shop_gui grid = Add<shop_gui>(parent, "ShopGui", false);
        Transform g = grid.transform;
        grid.m_boothRoot = Node(g, "boothRoot");
        grid.m_boothRes = Tab(g);
        grid.m_pack_res = Cell(g, "pack_res");
        grid.m_packSlogan_res = Cell(g, "packSlogan_res");
        grid.m_packApparel_res = Cell(g, "packApparel_res");
        Grid(g, out grid.m_root, out grid.m_drag_view);
        grid.m_gold = Label(g, "gold");
        grid.m_dia = Label(g, "dia");
        Button(g, "close");
        Button(g, "closeDress");
        Button(g, "showRecharge");
        return grid;
    }

    /// <summary>
    /// A category tab template: sprite, button, collider and label.
    /// </summary>
    static GameObject Tab(Transform parent)
    {
        // Tabs are 120 wide and start inactive. Unlike Button nodes, they also carry a UIButton.
        UISprite tab = Sprite(parent, "booth_res", 120, false);
        tab.gameObject.AddComponent<UIButton>();
        tab.gameObject.AddComponent<BoxCollider>();
        Label(tab.transform, "Label");
        return tab.gameObject;
    }

    // ---- photo mode and poses ----

    static void BuildPhoto(Transform ui)
    {
        photo_page photoPage = Add<photo_page>(ui, "photo_page");
        photoPage.m_gui = Node(photoPage.transform, "gui", false);
        foreach (string name in new[] { "bt_main", "bt_begin", "bt_cam", "bt_FBAD", "bt_Attention" })
        {
            Button(photoPage.m_gui.transform, name);
        }
        // The pose picker is a shop-like panel nested under photo_page, with one cell template and
        // no slogan or apparel variants.
        photo_gui picker = Add<photo_gui>(photoPage.transform, "photo_gui", false);
        Transform p = picker.transform;
        picker.m_boothRoot = Node(p, "boothRoot");
        picker.m_boothRes = Tab(p);
        picker.m_pack_res = Cell(p, "pack_res");
        Grid(p, out picker.m_root, out picker.m_drag_view);
        picker.m_gold = Label(p, "gold");
        picker.m_dia = Label(p, "dia");
        Button(p, "close");
        photoPage.m_photo_gui = picker.gameObject;

        PhotoManager photo = Add<PhotoManager>(ui, "PhotoManager");
        // The capture controls live in the "cam" node, which starts hidden.
        photo.m_gui = Node(photo.transform, "cam", false);
        Button(photo.m_gui.transform, "bt_photo");
        Button(photo.m_gui.transform, "close");
        PhotoView view = Add<PhotoView>(photo.transform, "PhotoView", false);
        view.m_tex = Texture(view.transform, "tex");
        Button(view.transform, "bt_seve");
        Button(view.transform, "bt_share");
        Button(view.transform, "close");
        photo.m_photoView = view;

        PoseManager pose = Add<PoseManager>(ui, "PoseManager");
        pose.m_editPanel = Node(pose.transform, "edit", false);
        pose.m_expressionPanel = Node(pose.transform, "expression", false);
        // Joints are added to a list already held by PoseManager; the head gets two axis ranges
        // and the spine three.
        pose.m_joints.Add(Joint(pose.transform, "spine", "xyz"));
        pose.m_joints.Add(Joint(pose.transform, "head", "xy"));

        PosePage posePage = Add<PosePage>(ui, "PosePage");
        posePage.m_pose = pose;
        posePage.m_gui = Node(posePage.transform, "gui", false);
        foreach (string name in new[] { "bt_main", "bt_begin", "bt_expression", "bt_folder", "bt_save", "bt_cam",
            "bt_share", "bt_FBAD", "bt_Attention" })
        {
            Button(posePage.m_gui.transform, name);
        }
        Folder(posePage.transform);
    }

    /// <summary>
    /// One pose joint: the bone it turns, its base angles and a range for each named axis.
    /// </summary>
    static pose_value Joint(Transform parent, string name, string axes)
    {
        // m_base is zero and m_add is 10 on each axis, the same for every joint.
        pose_value joint = new pose_value();
        joint.m_obj = Node(parent, name).transform;
        joint.m_name = name;
        joint.m_range_name = axes;
        joint.m_base = new Vector3(0, 0, 0);
        joint.m_add = new Vector3(10, 10, 10);
        // One range is added per character of the axis string, so "xyz" gives three (30, -30, 0)
        // entries and "xy" gives two; the character itself is not used.
        foreach (char axis in axes)
        {
            joint.m_range.Add(new Vector3(30, -30, 0));
        }
        return joint;
    }

    /// <summary>
    /// The file folder buttons that send folderEvent to their page.
    /// </summary>
    static void Folder(Transform page)
    {
        // Called twice, for PosePage and for TrainMainPage, so each gets its own "folder" with the
        // same five buttons.
        Transform folder = Node(page, "folder").transform;
        foreach (string name in new[] { "new", "save", "list", "import", "share" })
        {
            Button(folder, name);
        }
    }

    // ---- the other pages ----

    static void BuildPages(Transform ui)
    {
        // Relies on BuildMainPage having already made TrainMainPage under UI.
        Folder(ui.Find("TrainMainPage"));

        WishFood wish = Add<WishFood>(ui, "WishFood");
        wish.m_WishFoodPage = Node(wish.transform, "page", false);
        Transform w = wish.m_WishFoodPage.transform;
        Transform one = Node(w, "one").transform;
        Label(one, "des");
        Label(one, "time");
        Texture(one, "icon");
        Transform two = Node(w, "two").transform;
        // The two-item layout numbers its children, giving des1, time1, icon1 and des2, time2,
        // icon2.
        foreach (string n in new[] { "1", "2" })
        {
            Label(two, "des" + n);
            Label(two, "time" + n);
            Texture(two, "icon" + n);
        }
        wish.m_Date = Node(w, "date").transform;
        // Makes five numbered pairs, Tips1/time1 through Tips5/time5.
        for (int i = 1; i <= 5; i++)
        {
            Label(wish.m_Date, "Tips" + i);
            Label(wish.m_Date, "time" + i);
        }
        Button(w, "close");

        BackpackManager backpack = Add<BackpackManager>(ui, "Backpack");
        // The backpack's list root is inside its page, but the cell template sits beside the page
        // under the Backpack node.
        backpack.m_gui = Page(backpack.transform);
        backpack.m_root = Node(backpack.m_gui.transform, "root");
        backpack.m_pack_res = Cell(backpack.transform, "pack_res");
        CalendarManager calendar = Add<CalendarManager>(ui, "Calendar");
        calendar.m_gui = Page(calendar.transform);
        calendar.m_date = Label(calendar.m_gui.transform, "date");
        GiftManagerPage gift = Add<GiftManagerPage>(ui, "GiftManagerPage");
        gift.m_gui = Page(gift.transform);
        Button(gift.m_gui.transform, "ok");

        Loading loading = Add<Loading>(ui, "Loading");
        loading.m_gui = Node(loading.transform, "gui", false);

        FileManager files = Add<FileManager>(ui, "FileManager");
        files.m_save = Add<save_file>(files.transform, "save_file");
        files.m_save.m_gui = Page(files.m_save.transform);
        files.m_folder = Add<file_folder>(files.transform, "file_folder");
        files.m_folder.m_gui = Page(files.m_folder.transform);
        ShareManager share = Add<ShareManager>(ui, "ShareManager");
        // ShareManager gets two separately named page roots, each with its own close button.
        share.m_importPanel = Page(share.transform, "import");
        share.m_sharePanel = Page(share.transform, "share");

        select_dialog_box select = Add<select_dialog_box>(ui, "SelectDialog");
        select.m_gui = Node(select.transform, "gui", false);
        select.m_title = Label(select.m_gui.transform, "title");
        select.m_message = Label(select.m_gui.transform, "message");
        select.m_left = Label(Button(select.m_gui.transform, "left").transform, "Label");
        select.m_right = Label(Button(select.m_gui.transform, "right").transform, "Label");

        AppearPage appear = Add<AppearPage>(ui, "AppearPage");
        // AppearPage's gui is the one page root here that starts active; its dance panel starts
        // hidden.
        appear.m_gui = Node(appear.transform, "gui");
        appear.m_danceGUI = Node(appear.transform, "dance", false);
        foreach (string name in new[] { "bt_ar", "bt_FBAD", "bt_Attention" })
        {
            Button(appear.m_gui.transform, name);
        }
        Button(appear.m_danceGUI.transform, "bt_break");
        appear.m_hegSlider = Add<UISlider>(appear.m_gui.transform, "height");

        RoomCameraCtrl room = Add<RoomCameraCtrl>(ui, "RoomCamera");
        room.m_gui = Page(room.transform);
        // ui.parent is the scene root, so this path reaches the CameraManager made in BuildWorld.
        room.camera = ui.parent.Find("World/Cameras").GetComponent<CameraManager>();
        // The marker node gives the main camera's target position inside the room page.
        room.mainCa_Pos = Node(room.m_gui.transform, "marker").transform;
        Button(room.m_gui.transform, "main_cam");
        Button(room.m_gui.transform, "cam01");

        StartGiftSharePage giftShare = Add<StartGiftSharePage>(ui, "StartGiftShare", false);
        giftShare.m_root = Node(giftShare.transform, "root");
        // Texture takes no active flag, so the template is deactivated after it is created.
        giftShare.m_pack_res = Texture(giftShare.m_root.transform, "pack").gameObject;
        giftShare.m_pack_res.SetActive(false);
        Label(Node(giftShare.m_pack_res.transform, "Sprite").transform, "Label");
    }

    /// <summary>
    /// A page root, inactive until opened, with its close button.
    /// </summary>
    static GameObject Page(Transform owner, string name = "gui")
    {
        // Defaults to the name "gui". The node always starts inactive with one "close" button as
        // its child.
        GameObject page = Node(owner, name, false);
        Button(page.transform, "close");
        return page;
    }
}
