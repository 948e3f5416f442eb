// The host's part (Unity's): the game's scene, built in code with every manager and popup wired
// as the scene file would, and the screen as a player sees it.
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Builds the scene under an inactive root; activating the root wakes it, as loading does.
    /// </summary>
    public static GameObject Build()
    {
        // Everything hangs under this root, so Screen can walk the whole scene from it and the tap
        // command can find any active object by name.
        var root = new GameObject("Scene");
        // The root is kept inactive while the references below are filled in, so no component
        // wakes before the fields it reads are set.
        root.SetActive(false);

        Add<GameManager>(root, "GameManager");
        // MessageManager's Awake queries GameData, whose connection is opened only in GameData's
        // own Awake, so GameData has to wake first; it is added before MessageManager here.
        Add<GameData>(root, "GameData");
        Add<MessageManager>(root, "MessageManager");
        Add<FireBaseDatabaseManager>(root, "FireBaseDatabaseManager");
        Add<FireBaseAnalyticsManager>(root, "FireBaseAnalyticsManager");
        Add<FirebaseMessageManager>(root, "FirebaseMessageManager");
        Add<FacebookManager>(root, "FacebookManager");
        Add<ExceptionHandler>(root, "ExceptionHandler");
        Add<DebugCheckManager>(root, "DebugCheckManager");
        Add<StageManager>(root, "StageManager");

        var admob = Add<AdmobManager>(root, "AdmobManager");
        // Ad unit and app ids are plain strings written into the managers' public fields, as an
        // inspector would write them.
        admob._googleBaner = "banner-unit";
        admob._googlefullBannerId = "interstitial-unit";
        admob._googleRewardVideoId = "rewarded-video-unit";
        var ads = Add<AdsManager>(root, "AdsManager");
        ads._androidAppid = "adcolony-app";
        ads._androidZoneid = "adcolony-zone";
        // There is one token per ADJUST_EVENT, in the enum's order, because SendEvent indexes this
        // array by the event's int value: WINSINAROW is 1, so it sends "winsinarow-token".
        Add<AdjustManager>(root, "AdjustManager")._eventTokens = new[] { "dailymission-token", "winsinarow-token" };

        var sound = Add<SoundManager>(root, "SoundManager");
        sound._bgmSource = Add<AudioSource>(sound.gameObject, "Bgm");
        sound._sources = new[] { Add<AudioSource>(sound.gameObject, "EffectMaster") };
        sound._clips = new[] { new AudioClip { name = "DOUBLEPOINT" }, new AudioClip { name = "POPUP" } };

        var village = Add<UIVillage>(root, "Village");
        // There is one UIAge per AGE_KIND value, six in all, so the array can be indexed by an
        // age's int value.
        village._ages = new UIAge[Enum.GetValues(typeof(AGE_KIND)).Length];
        for (int i = 0; i < village._ages.Length; ++i)
        {
            var age = village._ages[i] = Add<UIAge>(village.gameObject, "Age" + i);
            age._sprite = age.gameObject.AddComponent<UISprite>();
            age._effect = Child(age.gameObject, "Effect");
        }

        var hud = Add<IngameUIController>(root, "HUD");
        hud._hintLabel = Label(hud.gameObject, "Hint");
        hud._undoLabel = Label(hud.gameObject, "Undo");
        hud._shuffleLabel = Label(hud.gameObject, "Shuffle");
        hud._gameModeLabel = Label(hud.gameObject, "GameMode");
        var cards = Add<CardManager>(root, "CardManager");
        // The stock and turned-up labels belong to CardManager but sit under the HUD object, so
        // they print with the HUD's other labels.
        cards._stockLabel = Label(hud.gameObject, "Stock");
        cards._stockLabel.gameObject.AddComponent<AppearCard>();
        cards._appearLabel = Label(hud.gameObject, "AppearCards");
        // This is the only animated object: Add puts the ColorPaper clip (1.5 seconds, played
        // once) on it before adding the AnimationExtention.
        hud._colorPaper = Add<AnimationExtention>(hud.gameObject, "ColorPaper", true);

        var feedBack = Add<FeedBackUI>(root, "FeedBackUI");
        Add<Camera>(root, "Camera");
        var pool = Add<ObjectPool>(root, "ObjectPool");
        // Three effect objects are made, and their _poolName is left at POOL_NAME's default,
        // FEEDBACK.
        pool._objects = new CObject[3];
        for (int i = 0; i < pool._objects.Length; ++i)
        {
            pool._objects[i] = Add<CObject>(pool.gameObject, "Feedback" + i);
            // Inactive means free: ObjectPool.GetObject hands out only objects whose activeSelf is
            // false, and CObject turns itself off again when its life time ends.
            pool._objects[i].gameObject.SetActive(false);
        }

        var mission = Add<UIDailyMission>(root, "UIDailyMission");
        mission._popup = Popup(root, "DailyMissionPopup");
        // There are three mission rows, each with a title, a points label, a slider and a number
        // background, named by row index from 0.
        mission._title = new UILabel[3];
        mission._pointsLabel = new UILabel[3];
        mission._sliders = new UISlider[3];
        mission._numberBg = new UISprite[3];
        for (int i = 0; i < 3; ++i)
        {
            mission._title[i] = Label(mission._popup, "Title" + i);
            mission._pointsLabel[i] = Label(mission._popup, "Points" + i);
            mission._sliders[i] = Add<UISlider>(mission._popup, "Slider" + i);
            mission._numberBg[i] = Add<UISprite>(mission._popup, "NumberBg" + i);
        }
        mission._missionCountLabel = Label(mission._popup, "MissionCount");
        // A button stores its target component's GameObject and a function name as a string.
        mission._getBtn = Button(mission._popup, "MissionRewardButton", mission, "GetReward");
        mission._lockSpr = Add<UISprite>(mission._popup, "Lock");
        Button(mission._popup, "MissionCloseButton", mission, "Close");
        mission._airPenguinBanner = Button(mission._popup, "PartnerBanner", mission, "OnClickAirPenguinUrl").gameObject;
        mission._airPenguinBanner.SetActive(false);
        // The icon that opens the mission popup sits on the HUD, outside the popup, so it can be
        // tapped while the popup is closed.
        hud._missionIcon = Button(hud.gameObject, "MissionIcon", mission, "Open").gameObject;

        var reward = Add<UIReward>(root, "UIReward");
        reward._popup = Popup(root, "RewardPopup");
        reward._title = Label(reward._popup, "RewardTitle");
        reward._itemCount = new[] { Label(reward._popup, "HintReward"), Label(reward._popup, "UndoReward"), Label(reward._popup, "ShuffleReward") };
        Button(reward._popup, "RewardButton", reward, "ClickReward");

        var help = Add<UIHelp>(root, "UIHelp");
        help._popup = Popup(root, "HelpPopup");
        Label(help._popup, "HelpText", "Build columns down in alternating colours, and the foundations up by suit from the ace.");
        Button(help._popup, "HelpCloseButton", help, "Close");
        Button(hud.gameObject, "HelpButton", help, "Open");

        var doublePoint = Add<UIDoublePointChance>(root, "UIDoublePointChance");
        doublePoint._popup = Popup(root, "DoublePointPopup");
        doublePoint._pointLabel = Label(doublePoint._popup, "Point");
        Button(doublePoint._popup, "DoublePointAdButton", doublePoint, "ClickDoublePoint");
        Button(doublePoint._popup, "DoublePointCloseButton", doublePoint, "Close");

        var cardChange = Add<UINewGameCardChange>(root, "UINewGameCardChange");
        cardChange._popup = Popup(root, "NewGameCardChangePopup");
        cardChange._content = Label(cardChange._popup, "Content");
        cardChange._adIcon = Add<UISprite>(cardChange._popup, "AdIcon");
        cardChange._newGameAdBtn = Button(cardChange._popup, "NewGameAdButton", cardChange, "ClickNewGameCardChange");
        // The label is a child of the ad button, and its transform is what the card-change popup
        // keeps.
        cardChange._newGameLabelTr = Label(cardChange._newGameAdBtn.gameObject, "NewGameLabel", "New game").transform;
        cardChange._noAdObj = Label(cardChange._popup, "NoAdNotice", "No video ad is ready.").gameObject;
        Button(cardChange._popup, "CardChangeCloseButton", cardChange, "Close");
        Button(hud.gameObject, "CardChangeButton", cardChange, "Open");

        var message = Add<MessagePopupManager>(root, "MessagePopupManager");
        message._popup = Popup(root, "MessagePopup");
        message._title = Label(message._popup, "MessageTitle");
        message._message = Label(message._popup, "Message");
        Button(message._popup, "OkButton", message, "ClickOk");

        return root;
    }

    /// <summary>
    /// Every object in the scene is made through this method and parented, so its active state in
    /// the hierarchy follows the root's.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Makes a named child holding a new T. When animated is set, the child first gets an Animation
    /// whose clip is always named ColorPaper, whatever the child's name.
    /// </summary>
    private static T Add<T>(GameObject parent, string name, bool animated = false) where T : Component, new()
    {
        var child = Child(parent, name);
        if (animated)
        {
            var animation = child.AddComponent<Animation>();
            animation.clip = new AnimationClip { name = "ColorPaper", length = 1.5f, wrapMode = WrapMode.Once };
            // The clip is registered under its own name as well as set as the default clip.
            animation.AddClip(animation.clip, animation.clip.name);
        }
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Popups start hidden. Print skips an inactive object together with all its children, so a
    /// closed popup and its buttons stay out of the screen text.
    /// </summary>
    private static GameObject Popup(GameObject parent, string name)
    {
        var popup = Child(parent, name);
        popup.SetActive(false);
        return popup;
    }

    private static UILabel Label(GameObject parent, string name, string text = "")
    {
        var label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    private static UIButtonClick Button(GameObject parent, string name, MonoBehaviour target, string functionName)
    {
        var button = Add<UIButtonClick>(parent, name);
        button._target = target.gameObject;
        button._functionName = functionName;
        return button;
    }

    /// <summary>
    /// What the screen shows: each open popup, the text of the active labels (without NGUI's colour
    /// codes), and the buttons.
    /// </summary>
    public static string Screen(GameObject root)
    {
        var sb = new StringBuilder();
        Print(root.transform, sb);
        return sb.ToString();
    }

    private static void Print(Transform transform, StringBuilder sb)
    {
        var gameObject = transform.gameObject;
        // Checking activeSelf, not activeInHierarchy, is enough here, because an inactive parent
        // returns before its children are reached.
        if (!gameObject.activeSelf)
            return;
        // Any object whose name ends in Popup opens a heading, such as "== HelpPopup ==", before
        // its contents.
        if (gameObject.name.EndsWith("Popup"))
            sb.AppendLine("== " + gameObject.name + " ==");
        var label = gameObject.GetComponent<UILabel>();
        // NGUI colour tags of six to eight hex digits and the closing [-] are removed, so
        // "[FF0000]12[-]" prints as "12". An object that has both a label and a button prints only
        // as a label.
        if (null != label)
            sb.AppendLine(string.Format("{0}: {1}", gameObject.name, Regex.Replace(label.text, @"\[([0-9A-Fa-f]{6,8}|-)\]", "")));
        else if (null != gameObject.GetComponent<UIButtonClick>())
            sb.AppendLine(string.Format("[{0}]", gameObject.name));
        for (int i = 0; i < transform.childCount; ++i)
            Print(transform.GetChild(i), sb);
    }
}
