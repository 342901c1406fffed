/*
 * Shared scaffolding for the test classes. EngineTest's constructor clears Host and puts the
 * game's static fields back in a known state before each test. Its helpers build scene objects,
 * advance time in fixed frames, simulate taps and search the Host log. Parallel runs are turned
 * off for the assembly because those statics and Host are shared by all tests.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty saved settings and the game's statics as at launch.
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
        // Every non-generic type with no namespace in the game's assembly is scanned, and each
        // public static field that is neither const nor readonly is set to its default: zero or
        // false for value types, null otherwise. Open generic types are skipped because their
        // fields cannot be set without type arguments.
        foreach (var type in typeof(GameManager).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters))
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // These start from non-default values: a fresh level is Playing on level 1 with boss
        // difficulty 1 and drag control on.
        GameManager.state = GameManager.State.Playing;
        GameManager.levelScene = 1;
        GameManager.difficultLevelBoss = 1;
        ItemManager.isDrag = true;
    }

    protected static T Add<T>(string name = null, GameObject parent = null) where T : Component
    {
        // Without a name, the object takes the component type's name.
        var go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    protected static void Run(float seconds)
    {
        // Time moves in frames of 1/30 s, and the count is seconds × 30 rounded, so Run(0.1f) is 3
        // frames and Run(3.1f) is 93.
        for (int i = 0; i < Math.Round(seconds * 30); i++) Host.Frame(1 / 30f);
    }

    protected static void Touch(Component c)
    {
        c.gameObject.SendMessage("OnMouseUpAsButton");
    }

    protected static bool Logged(string text)
    {
        // This is a substring match, so a log entry with extra text around the searched words
        // still passes.
        return Host.log.Any(l => l.Contains(text));
    }

    protected static ButtonController Button(ButtonController.Method method, GameObject gob = null, GameObject gob2 = null)
    {
        // The object is named after its method. gob and gob2 are the objects the method acts on,
        // such as the panel Setting opens or the count text an item button updates.
        var button = Add<ButtonController>(method.ToString());
        button.methodName = method;
        button.gob = gob;
        button.gob2 = gob2;
        return button;
    }

    protected static GoldInapp Gold(int gold)
    {
        // The starting gold is saved before the text, rolling number and GoldInapp are built
        // around it.
        PlayerPrefs.SetInt("Gold", gold);
        var text = Add<TextMesh>("Gold");
        text.gameObject.AddComponent<RollNumber>();
        var inapp = text.gameObject.AddComponent<GoldInapp>();
        inapp.txtMesh = text;
        return inapp;
    }

    protected static DialogConfirm Confirm()
    {
        var dialog = Add<DialogConfirm>();
        dialog.message = dialog.gameObject.AddComponent<TextMesh>();
        return dialog;
    }

    protected static ImageChange Images(GameObject go, int count)
    {
        go.AddComponent<SpriteRenderer>();
        var images = go.AddComponent<ImageChange>();
        // Sprites are named sprite0, sprite1 and so on, so tests can tell from the name which
        // frame an ImageChange shows.
        images.sprites = Enumerable.Range(0, count).Select(i => new Sprite { name = "sprite" + i }).ToArray();
        return images;
    }

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // A level's GameManager as its scene holds it; endless, so no level resource is loaded.
    protected static GameManager Game(bool endless = true)
    {
        // The dialogs and the multiplayer title start hidden, so tests can assert when they
        // appear.
        Add<AdmobManager>();
        var game = Add<GameManager>();
        game.endless = endless;
        var player = Add<Player>("Player");
        player.gameObject.AddComponent<PlayerController>();
        game.player = player.gameObject;
        game.uiObj = new GameObject("UI");
        game.obPause = Hidden("Pause");
        game.dialogWin = Hidden("DialogWin");
        game.dialogLose = Hidden("DialogLose");
        game.dialogEndless = Hidden("DialogEndless");
        game.titleMulti = Hidden("TitleMulti");
        return game;
    }
}
