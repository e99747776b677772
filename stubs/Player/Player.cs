// Stand-in for the Unity player, not Unity: sets up the objects that the game's scene would hold,
// activates them as the engine does on load, then runs frames for commands typed on standard input
// and prints what is on screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using DG.Tweening;
using GameExtension;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    public static readonly AdStub Ads = new AdStub();

    static readonly Type[] Screens = { typeof(UIMain), typeof(UIStart), typeof(UITeach), typeof(UIRoleShop), typeof(UIPlatformShop),
        typeof(UIItemDetail), typeof(UIGiftBox), typeof(UIRevive), typeof(UIPassedReward), typeof(UINewRecord) };

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = Encoding.UTF8;
        PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
        PlayerPrefs.Load();
        Setup();
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e); }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Loads the scene: every object inactive first, then each root activated (every Awake), then the first frame.</summary>
    public static void Setup()
    {
        Engine.Reset();
        DOTween.KillAll();
        XSingleton<UIManager>.Destroy();
        XSingleton<EventManager>.Destroy();
        UIManager.IsOpenGiftBox = false;
        SDKManager.Instance.SDKEventRouter = new SDKEventRouter();
        SDKManager.Instance.Ad = Ads;
        Ads.Ready = true;
        Ads.Fail = false;

        GameObject camera = Root("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -9.08f);
        camera.AddComponent<SmoothCamera2D>();

        GameObject canvas = Root("UICanvas");
        foreach (Type screen in Screens) Child(canvas, screen.Name, false).AddComponent(screen);
        GameObject start = canvas.transform.Find("UIStart").gameObject;
        Child(start, "TaskRed", true).AddComponent<UITask>().mIsRed = true;
        Child(start, "TaskGreen", true).AddComponent<UITask>();
        ActionButtonType[] types = { ActionButtonType.Ads, ActionButtonType.Shake, ActionButtonType.Voice };
        for (int i = 0; i < types.Length; i++)
        {
            UIActionButton button = Child(start, "Button" + types[i], true).AddComponent<UIActionButton>();
            button.Type = types[i];
            button.YMoveDis = 150f * (i + 1);
        }
        Child(start, "ButtonStart", true).AddComponent<UIStartButton>();
        Text diamondText = Child(canvas.transform.Find("UIMain").gameObject, "ButtonDiamond", true).AddComponent<Text>();
        UIPassedReward reward = canvas.transform.Find("UIPassedReward").GetComponent<UIPassedReward>();
        reward.m_StarsRoot = Child(reward.gameObject, "m_StarsRoot", true);
        reward.m_Stars = new Image[3];
        for (int i = 0; i < 3; i++) reward.m_Stars[i] = Child(reward.m_StarsRoot, "Star" + i, true).AddComponent<Image>();

        GameManager gm = Root("GameManager").AddComponent<GameManager>();
        gm.diamondText = diamondText;
        gm.mMainCamera = camera.AddComponent<Camera>();

        GameObject upgrade = Root("UpgradeManager");
        UpgradeManager um = upgrade.AddComponent<UpgradeManager>();
        um.UPGRADABLES = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject decor = Child(upgrade, "Decor" + (i + 1), true);
            decor.AddComponent<DecorElementOrder>().cameraPositionZ = -12f - 3f * i;
            um.UPGRADABLES.Add(decor);
        }

        Prefab("Prefab/UI/UIRoleShopItem", typeof(UIRoleShopItem));
        Prefab("Prefab/UI/UIPlatformShopItem", typeof(UIPlatformShopItem));
        foreach (string path in AudioCenter.SoundPaths)
            ((SoundClip)Prefab(path, typeof(SoundClip))).mAudioClip = Resources.Load<AudioClip>(path.Replace("Prefab/", ""));

        List<GameObject> roots = new List<GameObject>(Engine.Roots);
        foreach (GameObject root in roots) WireTree(root.transform);
        foreach (GameObject root in roots) root.SetActive(true);
        Wait(1f);
    }

    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(GameObject parent, string name, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent.transform;
        return go;
    }

    static Component Prefab(string path, Type type)
    {
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Add(path, go);
        Component c = go.AddComponent(type);
        Wire(c);
        return c;
    }

    static void WireTree(Transform t)
    {
        foreach (Component c in t.gameObject.GetComponents<MonoBehaviour>()) Wire(c);
        for (int i = 0; i < t.childCount; i++) WireTree(t.GetChild(i));
    }

    // Public fields that the scene would wire to a plain Image, Text, Button, RectTransform or
    // GameObject get a blank placeholder child named like the field.
    static void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType;
            if (f.GetValue(c) != null || !(type == typeof(GameObject) || type == typeof(RectTransform) || type == typeof(Image) || type == typeof(Text) || type == typeof(Button))) continue;
            GameObject child = Child(c.gameObject, f.Name, true);
            f.SetValue(c, type == typeof(GameObject) ? child : type == typeof(RectTransform) ? child.transform : child.AddComponent(type));
        }
    }

    /// <summary>Runs one command and returns the screen after it.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "click":
            case "press":
                GameObject go = Find(w.Length > 1 ? w[1] : "");
                // Unity delivers pointer input to UI through an EventSystem raycast. Here a click
                // only needs the named object to be active in the hierarchy. Nothing checks
                // whether another object covers it, and the method is called by name instead of
                // through a Button's onClick listeners.
                if (go == null || !go.activeInHierarchy) return "not on screen: " + line + "\n";
                if (w[0] == "press")
                {
                    IPointerDownHandler handler = go.GetComponent<IPointerDownHandler>();
                    if (handler == null) return "nothing to press there: " + line + "\n";
                    EventSystem.current.m_PointerOverUI = true;
                    // Unity's EventSystem raycasts to find the object under the pointer before
                    // calling OnPointerDown. Here the handler on the named object is called
                    // directly. The pointer-over-UI flag stays true only for the one frame
                    // stepped.
                    handler.OnPointerDown(new PointerEventData(EventSystem.current));
                    Engine.Step();
                    EventSystem.current.m_PointerOverUI = false;
                    break;
                }
                MethodInfo method = null;
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                {
                    method = w.Length > 2 ? mb.GetType().GetMethod(w[2], Type.EmptyTypes) : null;
                    if (method == null) continue;
                    method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                    break;
                }
                if (method == null) return "no such button: " + line + "\n";
                Engine.Step();
                break;
            case "touch":
                Input.Simulate(true, float.Parse(w[1], CultureInfo.InvariantCulture));
                Engine.Step();
                break;
            case "release":
                Input.Simulate(false, 0f);
                Engine.Step();
                break;
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "ads":
                Ads.Ready = w.Length > 1 && w[1] != "notready";
                Ads.Fail = w.Length > 1 && w[1] == "fail";
                break;
            case "show":
                break;
            default:
                return "unknown command: " + line + "\n";
        }
        return Show();
    }

    public static void Wait(float seconds)
    {
        // A wait becomes Math.Round(seconds / Time.deltaTime) frames stepped at once, with no real
        // time passing; a wait under half a frame steps none. The Unity player instead runs frames
        // as wall-clock time goes by.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Engine.Step();
    }

    /// <summary>The object at PATH under UICanvas; a number picks a child by index.</summary>
    public static GameObject Find(string path)
    {
        Transform t = GameObject.Find("UICanvas").transform;
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            t = int.TryParse(part, out int index) ? (index < t.childCount ? t.GetChild(index) : null) : t.Find(part);
            if (t == null) return null;
        }
        return t.gameObject;
    }

    /// <summary>What is on screen: each active object under UICanvas, the run, and the sounds playing.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        Print(GameObject.Find("UICanvas").transform, "", sb);
        GameManager gm = GameManager.instance;
        if (gm.mPlatforms.Count > 0)
        {
            sb.AppendFormat("run: steps {0}/{1}, role x {2:F2}, next platforms x:", GameManager.mSteps, gm.mPlatforms.Count, gm.mRoleX);
            for (int i = GameManager.mSteps; i < gm.mPlatforms.Count && i < GameManager.mSteps + 5; i++)
                sb.AppendFormat(" {0:F2}{1}", gm.mPlatforms[i].transform.localPosition.x, gm.mPlatforms[i].mHasDiamond ? "(钻石)" : "");
            sb.AppendLine();
        }
        sb.Append("scene: camera z " + gm.mMainCamera.transform.position.z.ToString("F2") + ", decorations:");
        foreach (GameObject decor in UpgradeManager.instance.UPGRADABLES) if (decor.activeSelf) sb.Append(" " + decor.name);
        sb.AppendLine();
        foreach (GameObject root in Engine.Roots)
        {
            AudioSource audio = root.GetComponent<AudioSource>();
            if (audio != null && root.activeSelf && audio.isPlaying) sb.AppendLine("sound: " + audio.clip.name);
        }
        return sb.ToString();
    }

    static void Print(Transform t, string indent, StringBuilder sb)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject go = t.GetChild(i).gameObject;
            if (!go.activeSelf) continue;
            sb.Append(indent + go.name);
            Vector3 pos = go.transform.localPosition;
            if (pos.x != 0f || pos.y != 0f) sb.AppendFormat(" at ({0:F0}, {1:F0})", pos.x, pos.y);
            Text text = go.GetComponent<Text>();
            if (text != null && text.text.Length > 0) sb.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null && image.fillAmount < 1f) sb.AppendFormat(" fill {0:F2}", image.fillAmount);
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.enabled ? " [button]" : " [button off]");
            sb.AppendLine();
            Print(go.transform, indent + "  ", sb);
        }
    }
}
