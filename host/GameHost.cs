// Unity's part and no more: the scene table (each scene of DefSceneName -> the one script its root holds), the
// objects every scene holds besides that root (its UI root, camera and anchor), the active UI as text, and input
// (a click, a key, typed text) delivered the way NGUI and Unity deliver it. Program and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameHost
{
    /// <summary>Scene name -> name of the script its root holds; kept by name, so a scene whose script is not built is still listed.</summary>
    public static readonly (string Scene, string Script)[] SceneTable =
    {
        ("_Login", "cs_login_main_2019"),
        ("_Loading", "cs_load_main"),
        ("_Lobby", "cs_lobby_main"),
        ("_ChangeSence", "ChangeSenceMain"),
        ("_InGame", "SlotMainFactory"),
        ("_InGameMatch3", "cs_slot_main"),
        ("_InGamePaylineMag", "cs_slot_main"),
        ("_InGameDiamondStardust", "cs_slot_main"),
        ("_InGameCluster", "cs_candyplanet_main"),
        ("_InGameMario", "cs_mario_main"),
        ("_InGameNineSquare", "cs_nineSquare_main"),
        ("_InGameSuperEight", "cs_superEight_main"),
        ("_InGameClassic", "cs_classic_main"),
        ("_InGamePachiSlot", "cs_pachiSlot_main"),
        ("_InGameBlackjack", "cs_blackjack_main"),
        ("_InGameRoulette", "cs_roulette_main"),
        ("_InGame5Poker", "cs_5Poker_main"),
        ("_InGameBingo", "cs_bingo_main"),
        ("_InGameMJBingo", "cs_mjbingo_main"),
        ("_InGameXiangqiMJ", "cs_xiangqimj_main"),
        ("_InGameFishHunter", "cs_fishhunter_main"),
        ("_InGameFishHunter2", "FH2Main"),
        ("_InGameScratch", "cs_scratch_main"),
        ("_InGameLottery", "cs_lottery_main"),
        ("_InGameHorseBet", "cs_horsebet_main"),
        ("_InGameHorseRacing", "cs_horseracing_main"),
        ("_InGameMonopoly", "cs_monopoly_main"),
    };

    /// <summary>The UI root every scene holds (UILayer_Root/UILayer_Camera/UILayer_Anchor), as prefab text under Resources.</summary>
    public const string SceneUIRoot = "_scene/UILayer_Root";

    /// <summary>Fills the engine's scene table and hooks the scene content; call once before LoadFirstScene.</summary>
    public static void Setup()
    {
        Type[] types;
        try { types = typeof(PlayerLoopHost).Assembly.GetTypes(); }
        catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
        foreach (var (scene, script) in SceneTable)
        {
            Type type = types.FirstOrDefault(t => t.Name == script && typeof(MonoBehaviour).IsAssignableFrom(t));
            if (type == null) Debug.LogWarning("scene " + scene + ": " + script + " is not built, the scene root is empty");
            PlayerLoopHost.RegisterScene(scene, type);
        }
        PlayerLoopHost.SceneContent = BuildScene;
    }

    public static void Start(string firstScene = "_Login") => PlayerLoopHost.LoadFirstScene(firstScene);

    // The scene's own objects, in place before the root script's Awake: the UI root, and an object for each
    // object field of the root script (what the scene file would have wired), named after the field.
    static void BuildScene(string scene, GameObject root)
    {
        var ui = Resources.Load(SceneUIRoot, typeof(GameObject)) as GameObject;
        var copy = UnityEngine.Object.Instantiate(ui);
        copy.name = "UILayer_Root";
        // The scene's other objects that its scripts find by name (e.g. the slot scene's sprite layer and seats),
        // when the scene has a file of them: _scene/<scene name>, a prefab text whose root is the scene's second root.
        if (System.IO.File.Exists(System.IO.Path.Combine(PlayerLoopHost.ResourcesRoot, "_scene", scene + ".txt")))
        {
            var own = (GameObject)Resources.Load("_scene/" + scene, typeof(GameObject));
            UnityEngine.Object.Instantiate(own).name = own.name;
        }
        foreach (var mb in root.GetComponents<MonoBehaviour>())
            foreach (var f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType != typeof(GameObject) && f.FieldType != typeof(Transform)) continue;
                if ((UnityEngine.Object)f.GetValue(mb) != null) continue;
                var go = new GameObject(f.Name);
                go.transform.SetParent(root.transform, false);
                f.SetValue(mb, f.FieldType == typeof(GameObject) ? go : go.transform);
            }
    }

    // ---- the screen as text ----

    /// <summary>Shown: active, not moved far off screen, not faded out (panel or widget alpha 0) up the hierarchy.</summary>
    public static bool IsShown(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Vector3 p = t.localPosition;
            if (Mathf.Abs(p.x) >= 3000f || Mathf.Abs(p.y) >= 3000f) return false;
            var panel = t.GetComponent<UIPanel>();
            if (panel != null && panel.alpha < 0.01f) return false;
            var widget = t.GetComponent<UIWidget>();
            if (widget != null && widget.alpha < 0.01f) return false;
        }
        return true;
    }

    static readonly Dictionary<Type, bool> s_ClickReceivers = new Dictionary<Type, bool>();
    static bool ReceivesClick(Type type)
    {
        if (s_ClickReceivers.TryGetValue(type, out bool r)) return r;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && !r; t = t.BaseType)
            r = t.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null;
        return s_ClickReceivers[type] = r;
    }

    /// <summary>A button as NGUI sees it: a UIButton, or a collider on an object with a click receiver.</summary>
    public static bool IsButton(GameObject go)
    {
        if (go.GetComponent<UIButton>() != null) return true;
        return go.GetComponent<Collider>() != null && go.GetComponents<MonoBehaviour>().Any(mb => mb.enabled && ReceivesClick(mb.GetType()));
    }

    /// <summary>Clickable: a button whose collider (if any) is enabled; NGUI's raycast skips a disabled collider.</summary>
    public static bool IsClickable(GameObject go)
    {
        var col = go.GetComponent<Collider>();
        return IsButton(go) && (col == null || col.enabled);
    }

    public static string PathOf(GameObject go)
    {
        var sb = new StringBuilder(go.name);
        for (Transform t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
        return sb.ToString();
    }

    static IEnumerable<GameObject> All()
    {
        var stack = new Stack<Transform>();
        foreach (var root in PlayerLoopHost.SceneRoots().Reverse()) stack.Push(root.transform);
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            if (!t.gameObject.activeInHierarchy) continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
    }

    /// <summary>The shown UI: "[path]" for each button (its path in its window; "(disabled)" when it takes no click), the text of each label, under the window holding them.</summary>
    public static List<string> ScreenLines()
    {
        var lines = new List<string>();
        string window = null;
        foreach (var go in All())
        {
            bool button = IsButton(go);
            var label = go.GetComponent<UILabel>();
            bool text = label != null && label.enabled && !string.IsNullOrEmpty(label.text);
            if ((!button && !text) || !IsShown(go)) continue;
            Transform w = WindowOf(go);
            if (w.name != window) { window = w.name; lines.Add(window + ":"); }
            if (button) lines.Add("  [" + (go.transform == w ? go.name : PathOf(go).Substring(PathOf(w.gameObject).Length + 1)) + "]" + Caption(go) + (IsClickable(go) ? "" : " (disabled)"));
            else lines.Add("  " + label.text.Replace("\n", " "));
        }
        return lines;
    }

    // A button's caption: its label's text, else the first text or sprite name shown under it.
    static string Caption(GameObject go)
    {
        foreach (var l in go.GetComponentsInChildren<UILabel>())
            if (l.enabled && !string.IsNullOrEmpty(l.text) && IsShown(l.gameObject)) return " " + l.text.Replace("\n", " ");
        foreach (var sp in go.GetComponentsInChildren<UISprite>())
            if (sp.enabled && !string.IsNullOrEmpty(sp.spriteName) && IsShown(sp.gameObject)) return " {" + sp.spriteName + "}";
        return "";
    }

    // The window holding go: the child of a UI anchor above it, or else its root.
    static Transform WindowOf(GameObject go)
    {
        Transform t = go.transform;
        while (t.parent != null && !t.parent.name.EndsWith("_Anchor")) t = t.parent;
        return t;
    }

    static string s_LastScreen, s_Pending;
    static int s_PendingCalls;
    /// <summary>The screen as text once it differs from the last one returned and has stayed the same for
    /// settleCalls calls (a counter scrolling up prints once, at its end), else null.</summary>
    public static string ScreenIfChanged(int settleCalls = 10)
    {
        string s = string.Join("\n", ScreenLines());
        if (s != s_Pending) { s_Pending = s; s_PendingCalls = 0; }
        if (s == s_LastScreen || ++s_PendingCalls < settleCalls) return null;
        s_LastScreen = s;
        return "---- screen (" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ") ----\n" + s;
    }

    // ---- input ----

    /// <summary>
    /// The object named (or whose path ends with) nameOrPath: shown clickable objects first, then any active one; with a
    /// trailing "#n", the n-th shown one of that name (rows of a list share their names).
    /// </summary>
    public static GameObject Find(string nameOrPath)
    {
        int hash = nameOrPath.LastIndexOf('#');
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out int nth))
            return All().Where(IsShown).Where(go => Matches(go, nameOrPath.Substring(0, hash))).Skip(nth - 1).FirstOrDefault();
        var all = All().Where(go => Matches(go, nameOrPath)).ToList();
        return all.FirstOrDefault(go => IsShown(go) && IsClickable(go)) ?? all.FirstOrDefault(IsShown) ?? all.FirstOrDefault();
    }

    static bool Matches(GameObject go, string nameOrPath) => go.name == nameOrPath || PathOf(go).EndsWith("/" + nameOrPath) || PathOf(go) == nameOrPath;

    /// <summary>NGUI's click: press, release, then OnClick, each sent to the object's scripts through UICamera.</summary>
    public static bool Click(string nameOrPath)
    {
        GameObject go = Find(nameOrPath);
        if (go == null) { Debug.LogWarning("click: no active object " + nameOrPath); return false; }
        if (!IsShown(go)) { Debug.LogWarning("click: " + PathOf(go) + " is not on screen"); return false; }
        var col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) { Debug.LogWarning("click: " + PathOf(go) + " is disabled"); return false; }
        UICamera.Notify(go, "OnPress", true);
        UICamera.Notify(go, "OnPress", false);
        UICamera.Notify(go, "OnClick", null);
        return true;
    }

    /// <summary>
    /// NGUI's drag: press, drag start, the move in steps of one frame each (OnDrag with each step's delta), drag end,
    /// release; a dragged press is not a click. A scroll view moves under a UIDragScrollView on the pressed object.
    /// </summary>
    public static bool Drag(string nameOrPath, float dx, float dy, int steps = 10)
    {
        GameObject go = Find(nameOrPath);
        if (go == null || !IsShown(go)) { Debug.LogWarning("drag: no object on screen " + nameOrPath); return false; }
        UICamera.Notify(go, "OnPress", true);
        UICamera.Notify(go, "OnDragStart", null);
        for (int i = 0; i < steps; i++)
        {
            UICamera.Notify(go, "OnDrag", new Vector2(dx / steps, dy / steps));
            PlayerLoopHost.RunFrame(1f / 60f);
        }
        UICamera.Notify(go, "OnDragEnd", null);
        UICamera.Notify(go, "OnPress", false);
        return true;
    }

    /// <summary>NGUI's press held: press, frames for that many seconds, release; a held press is not a click.</summary>
    public static bool Hold(string nameOrPath, float seconds)
    {
        GameObject go = Find(nameOrPath);
        if (go == null || !IsShown(go)) { Debug.LogWarning("hold: no object on screen " + nameOrPath); return false; }
        UICamera.Notify(go, "OnPress", true);
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++) PlayerLoopHost.RunFrame(1f / 60f);
        UICamera.Notify(go, "OnPress", false);
        return true;
    }

    /// <summary>Text typed into an input: its value, then NGUI's OnInput to the object.</summary>
    public static bool TypeText(string nameOrPath, string text)
    {
        GameObject go = Find(nameOrPath);
        if (go == null || !IsShown(go)) { Debug.LogWarning("type: no object on screen " + nameOrPath); return false; }
        var input = go.GetComponent<UIInput>();
        if (input != null) input.value = text;
        UICamera.Notify(go, "OnInput", text);
        return true;
    }

    /// <summary>A key held for one frame: down before the frame, up after it.</summary>
    public static void Key(KeyCode key, float deltaTime = 1f / 60f)
    {
        PlayerLoopHost.KeyDown(key);
        PlayerLoopHost.RunFrame(deltaTime);
        PlayerLoopHost.KeyUp(key);
    }
}
