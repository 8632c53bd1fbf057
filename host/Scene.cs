// The start: lays out the game's scene through the engine stand-in, as the engine would load it, and
// plays it from typed input, one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene once, in its constructor, and then turns each typed command into engine
/// calls, component handlers or registered click actions. Every object that Make creates is kept by
/// name for Get, Show and the menu command.
/// </summary>
public class Scene
{
    /// <summary>
    /// Holds only objects made through Make, so copies spawned from the pool are not listed here.
    /// Reusing a name replaces the earlier entry.
    /// </summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
    /// <summary>
    /// Maps each click name to the object whose activeInHierarchy gates the action, and to the
    /// action itself.
    /// </summary>
    private readonly Dictionary<string, KeyValuePair<GameObject, Action>> clicks = new Dictionary<string, KeyValuePair<GameObject, Action>>();

    public static void Main()
    {
        // Makes float.Parse in Run and the number formats in Show use '.' on any machine locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene scene = new Scene();
        string line;
        // Reads commands until input ends and ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            scene.Run(line);
        }
    }

    public Scene()
    {
        // Build is passed to Engine.Load, and one Engine.Frame follows before Main reads any
        // command.
        Engine.Load(Build);
        Engine.Frame();
    }

    public T Get<T>(string name)
    {
        // An unknown name throws KeyNotFoundException.
        return Objects[name].GetComponent<T>();
    }

    private GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        if (parent != null)
        {
            // Parenting makes a child inactive in the hierarchy while its parent is off. For
            // example, everything under Play stays hidden until Play turns on.
            g.transform.parent = parent.transform;
        }
        g.SetActive(active);
        Objects[name] = g;
        return g;
    }

    /// <summary>
    /// Adds a component with its inspector values, given as pairs of field name and value.
    /// </summary>
    private static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T c = g.AddComponent<T>();
        // The fields must come in name and value pairs. For example, ("direction", Direction.Left)
        // sets one field.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    private Text Label(string name, GameObject parent)
    {
        return Add<Text>(Make(name, parent));
    }

    /// <summary>
    /// Registers the action without hooking it into anything. Run calls it only while the button
    /// object is active in the hierarchy.
    /// </summary>
    private void Click(string name, GameObject button, Action onClick)
    {
        clicks[name] = new KeyValuePair<GameObject, Action>(button, onClick);
    }

    private static Style Style(Color a, Color b)
    {
        // The slots alternate between the two colours: playColor a, bullets b a b a b, gift a.
        return new Style { playColor = a, playColor2 = b, bullet1 = b, bullet2 = a, bullet3 = b, bullet4 = a, bullet5 = b, gift = a };
    }

    private void Build()
    {
        // The Material for each name is made once and later handed out by name to TimeBar and
        // StyleController.
        foreach (string name in "play bullet1 bullet2 bullet3 bullet4 bullet5 gift bound bulletProofEffect".Split(' '))
        {
            materials[name] = new Material { name = name };
        }

        // The gameplay objects that StartButton turns on; SlideControl steps before the buttons.
        GameObject play = Make("Play", null, false);
        Add<SlideControl>(Make("Slide", play));
        Add<DirectionButton>(Make("left", play), "direction", Direction.Left);
        Add<DirectionButton>(Make("right", play), "direction", Direction.Right);
        GameObject bar = Make("TimeBar", play);
        Transform high = Make("High", bar).transform;
        high.localPosition = new Vector3(0, 1);
        Text time = Label("Time", bar);
        Add<TimeBar>(bar, "material", materials["play"], "high", high, "low", Make("Low", bar).transform, "timeText", time);
        GameObject rewind = Make("rewind", play);
        Add<TimeBackButton>(rewind, "cautions", Make("Caution", rewind, false));
        GameObject area = Make("joystick", play);
        GameObject stick = Make("Stick", area, true, typeof(RectTransform));
        // The cast works because RectTransform was passed to Make for Knob.
        RectTransform knob = (RectTransform)Make("Knob", stick, true, typeof(RectTransform)).transform;
        knob.sizeDelta = new Vector2(100, 100);
        ScrollCircle circle = Add<ScrollCircle>(stick, "content", knob);
        Add<JoyStickPosition>(area, "joyStick", stick.transform, "scrollCircle", circle);
        Add<TimeBack>(Make("TimeBack", play));
        ControllerGuide guide = Add<ControllerGuide>(Make("Guide", play));

        // The field.
        Add<BattleFieldManager>(Make("BattleField"));
        GameObject body = Make("Player");
        body.tag = "Player";
        // This point lies on Player's ring of radius 3, at angle Atan2(-3, 0) = -π/2, so the first
        // Move keeps the player on that ring.
        body.transform.position = new Vector3(0, -3);
        Add<SphereCollider>(body, "radius", 0.2f);
        // The shield starts off and is turned on by Player.ShowBulletProof.
        GameObject shield = Make("BulletProof", body, false);
        Add<SphereCollider>(shield, "radius", 0.6f);
        Add<BulletProof>(shield);
        Player player = Add<Player>(body, "bulletProof", shield);
        BulletCreater creater = Add<BulletCreater>(Make("BulletCreater"));

        // The main menu.
        GameObject menu = Make("Menu");
        GameObject title = Make("Title", menu);
        Add<Text>(title, "text", "Dodge");
        Add<ChangeColor>(title);
        // Both start hidden, so "click video" prints "video is hidden" until WatchVideo is turned
        // on.
        GameObject highest = Make("HighestScore", menu, false);
        GameObject video = Make("WatchVideo", menu, false);
        StartButton start = Add<StartButton>(menu, "title", title, "highestScore", highest, "objs", new[] { play }, "bulletCreater", creater,
            "player", player, "bestScore", Label("BestScore", highest), "moneyText", Label("Money", menu), "watchVideoButton", video);

        // The shop, closed.
        GameObject shop = Make("Shop", null, false);
        // The order is speed, power, recovery.
        Text[] prices = { Label("SpeedPrice", shop), Label("PowerPrice", shop), Label("RecoveryPrice", shop) };
        GameObject purchase = Make("Purchase", shop);
        GameObject removeAd = Make("RemoveAd", shop);
        GameObject watchAd = Make("WatchAd", shop, false);
        StoreUI store = Add<StoreUI>(shop, "priceText", prices, "currentMoney", Label("ShopCoins", shop), "purchaseButton", purchase,
            "removeAdButton", removeAd, "watchVideoButton", watchAd);

        Add<StyleController>(Make("Style"), "styles", new[] { Style(new Color(1, 0.3f, 0.3f), new Color(0.5f, 0, 0)), Style(new Color(0.3f, 0.8f, 1), new Color(0, 0.2f, 0.5f)), Style(new Color(0.4f, 1, 0.4f), new Color(0, 0.4f, 0)) },
            "playM", materials["play"], "bullet1M", materials["bullet1"], "bullet2M", materials["bullet2"], "bullet3M", materials["bullet3"],
            "bullet4M", materials["bullet4"], "bullet5M", materials["bullet5"], "giftM", materials["gift"], "boundM", materials["bound"],
            "timeText", time, "bulletProofEffectM", materials["bulletProofEffect"]);
        GameObject sound = Make("Sound");
        // The AudioSource goes on the same Sound object and becomes SoundManager's bgm.
        Add<SoundManager>(sound, "bgm", sound.AddComponent<AudioSource>());
        Add<FrameManager>(Make("Frame"));
        Add<UIRotation>(Make("Rotation"));

        // The debug objects.
        GameObject debug = Make("Debug");
        Add<TestSample>(debug);
        Add<TestShare>(debug);
        Add<AccessTokenMenu>(debug);
        Add<AppEvents>(debug);
        Add<AppLinks>(debug);
        ShareApp share = Add<ShareApp>(Make("Share", debug));

        // "start" and "shop" are gated by Menu, and the shop buttons by Shop, Purchase, RemoveAd
        // or WatchAd.
        Click("start", menu, start.StartGame);
        Click("video", video, start.WatchVideo);
        Click("shop", menu, store.OnClickOpen);
        Click("close", shop, store.OnClickClose);
        Click("speed", shop, store.OnClickSpeedUp);
        Click("power", shop, store.OnClickPowerUp);
        Click("recovery", shop, store.OnClickRecoverySpeedUp);
        Click("coins", purchase, store.OnClickBuyCoins);
        Click("lots", purchase, store.OnClickBuyALotOfCoins);
        Click("removead", removeAd, store.OnRemoveAd);
        Click("watchad", watchAd, store.OnClickWatchAd);
        // Guide sits under Play, so "skip" works only while Play is on.
        Click("skip", guide.gameObject, guide.SkipGuide);
        Click("share", share.gameObject, share.Share);
    }

    /// <summary>
    /// Carries out one command line; see README.md.
    /// </summary>
    public void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces between words are harmless.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Everything after the command word, joined with single spaces. It is the label for gui
        // and the menu item for menu.
        string rest = string.Join(" ", w.Skip(1));
        // Reads w[i] and w[i+1] as a point when both exist, or the zero vector otherwise. For
        // example, "down left 10 20" gives (10, 20), while "down left 10" gives (0, 0).
        Func<int, Vector2> at = (i) => w.Length > i + 1 ? new Vector2(float.Parse(w[i]), float.Parse(w[i + 1])) : new Vector2();
        // An empty line becomes "" and falls through to the unknown-command message.
        switch (w.Length > 0 ? w[0] : "")
        {
            case "frames":
                // A count of zero or less runs no frames. A missing count throws.
                for (int i = int.Parse(w[1]); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                // An unknown click name throws KeyNotFoundException.
                KeyValuePair<GameObject, Action> click = clicks[w[1]];
                // activeInHierarchy also needs every ancestor to be active, not just the button
                // itself.
                if (click.Key.activeInHierarchy)
                {
                    click.Value();
                }
                else
                {
                    Console.WriteLine(w[1] + " is hidden");
                }
                break;
            case "down":
                Get<IPointerDownHandler>(w[1]).OnPointerDown(new PointerEventData { position = at(2) });
                break;
            case "up":
                Get<IPointerUpHandler>(w[1]).OnPointerUp(new PointerEventData { position = at(2) });
                break;
            case "touch":
            case "move":
                // "touch" and "move" do the same thing: they set one touch and hold the mouse down
                // at the given point.
                Input.touches = new[] { new Touch { position = at(1) } };
                Input.SetMouse(true, at(1));
                break;
            case "lift":
                Input.touches = new Touch[0];
                // Releases the mouse but keeps its last position.
                Input.SetMouse(false, Input.mousePosition);
                break;
            case "key":
                // The key name is matched without regard to case. Any third word other than "down"
                // releases the key.
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
                break;
            case "gui":
                // The label is set first, so the frame that follows sees it.
                GUILayout.clicked = rest;
                Engine.Frame();
                break;
            case "menu":
                // Searches the components of registered objects only, so pooled copies are
                // skipped.
                foreach (MonoBehaviour b in Objects.Values.SelectMany(g => g.GetComponents<MonoBehaviour>()))
                {
                    // Only public methods are searched. A method without ContextMenu gives null
                    // and never matches, and if no method matches, nothing happens and nothing is
                    // printed.
                    foreach (MethodInfo m in b.GetType().GetMethods().Where(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == rest))
                    {
                        // Passes no arguments, so the matching methods must take no parameters.
                        m.Invoke(b, null);
                    }
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private void Show()
    {
        GameData data = Singleton<GameData>.instance;
        BattleFieldManager field = SingletonBehaviour<BattleFieldManager>.instance;
        // Lists registered objects only, by activeInHierarchy, so a child of a hidden parent shows
        // as hidden.
        Console.WriteLine("shown: " + string.Join(" ", Objects.Values.Where(g => g.activeInHierarchy).Select(g => g.name)));
        Console.WriteLine("hidden: " + string.Join(" ", Objects.Values.Where(g => !g.activeInHierarchy).Select(g => g.name)));
        foreach (Text text in Objects.Values.Select(g => g.GetComponent<Text>()).Where(t => t != null))
        {
            Console.WriteLine(text.name + ": " + text.text);
        }
        // Rewind is left over maximum shown as a whole percent. For example, 0.6 of 1.2 prints "50
        // %".
        Console.WriteLine("time {0:F2} {1}, rewind {2:P0}, coins {3}", field.CurrentTime, data.TimeState, data.CurrentTimeBack / data.MaxTimeBack, data.PlayerMoney);
        // Direction is static and shared, not a field of this Player object.
        Console.WriteLine("player {0} {1}", Objects["Player"].transform.position, Player.Direction);
        // Entities are counted by name. For example, three entities sharing one name print once
        // with x3.
        Console.WriteLine("field: " + string.Join(" ", field.Entities.GroupBy(e => e.name).Select(g => g.Key + " x" + g.Count())));
        Console.WriteLine("colours: " + string.Join(" ", materials.Values.Select(m => m.name + " " + m.color)));
    }
}
