// The five scenes of the build, created in code the way the engine would load them: the game's own
// components with their fields wired, and blank placeholders (named after their field) for the art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builders for the scenes that Engine.Load calls; Load defers Awake until a builder returns, so
/// every field wired here, FillAll's blanks included, is in place before any Awake runs, and Awake
/// then follows creation order.
/// </summary>
public static class Scenes
{
    // Array lengths that the code indexes.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "soundSources", 3 }, { "arrowShots", 1 }, { "tracks", 2 }, { "aimLamps", 5 }, { "targetLamps", 3 },
        { "sectorSprites", 5 }, { "colors", 5 }, { "WindImgs", 9 }, { "WindImg", 8 },
    };

    /// <summary>
    /// Each name gets a number and a builder; the four gameplay scenes share one builder that
    /// differs only in the controller type.
    /// </summary>
    public static void Register()
    {
        SceneManager.Add(1, "0_Menu", Menu);
        SceneManager.Add(2, "My_Arcade_Mode", () => Gameplay(typeof(ControllerArcade)));
        SceneManager.Add(3, "My_1V1_Mode", () => Gameplay(typeof(Controller1V1)));
        SceneManager.Add(4, "My_Distance_Mode", () => Gameplay(typeof(ControllerDistance)));
        SceneManager.Add(5, "My_Time_Mode", () => Gameplay(typeof(ControllerTimeAttack)));
    }

    /// <summary>
    /// IO and GameManager are created before MenuController, so their Awake runs first.
    /// </summary>
    static void Menu()
    {
        new GameObject("IO").AddComponent<IO>();
        new GameObject("GameManager").AddComponent<GameManager>();
        Sound();
        new GameObject("MenuController").AddComponent<MenuController>();
        FillAll();
    }

    static void Gameplay(Type mode)
    {
        GameObject controllers = new GameObject("GameController");
        GameController game = controllers.AddComponent<GameController>();
        // The mode controller sits on the same object as GameController.
        Component controller = controllers.AddComponent(mode);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Shooter shooter = Shooter();
        // The MainCamera tag is what lets Camera.main find this camera.
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<AdaptiveCamera>().shooter = shooter;
        Sound();

        GameObject stand = new GameObject("Target");
        stand.AddComponent<Target>();
        stand.AddComponent<Animator>();
        GameObject target = Child(stand, "target", typeof(BoxCollider));
        target.tag = "target";
        // Rings are children of the target named 1 to 10 on layer 8, which is what Host.Hit looks
        // for when given a number.
        for (int ring = 1; ring <= 10; ring++)
            Child(target, ring.ToString(), typeof(BoxCollider)).layer = 8;
        // These stand-alone colliders are found by Host.Hit through their tag.
        foreach (string tag in new[] { "pole", "ground", "deadZone" })
            new GameObject(tag) { tag = tag }.AddComponent<BoxCollider>();

        GameObject canvas = new GameObject("Canvas");
        game.canvasRect = canvas.AddComponent<RectTransform>();
        // A 1920 by 1080 canvas, the same size as the stub Screen.
        game.canvasRect.sizeDelta = new Vector2(1920f, 1080f);
        Child(canvas, "FPS", typeof(Text), typeof(HUDFPS));
        game.shooter = shooter;

        // Wire skips names that the mode's controller does not declare and calls the value
        // function only when it does, so placeholders are built just for fields that exist.
        Wire(controller, "shooter", () => shooter);
        Wire(controller, "target", () => target);
        Wire(controller, "Animatedtarget", () => stand);
        Wire(controller, "hitPointUI", () => Placeholder("hitPointUI", typeof(RectTransform), typeof(Transformer)));
        Wire(controller, "Player1_Column", () => Placeholder("Player1_Column", typeof(DOTweenVisualManager)));
        Wire(controller, "Player2_Column", () => Placeholder("Player2_Column", typeof(DOTweenVisualManager)));
        Wire(controller, "target_block", () => Placeholder("target_block", typeof(TweenPosition)));
        Wire(controller, "pop_delta_hearts", () => Child(canvas, "pop_delta_hearts", typeof(Text), typeof(Transformer)));
        // Inspector numbers that the code leaves at 0.
        Wire(controller, "gameSpeed", () => 5f);
        Wire(controller, "arrowLifeTime", () => 1f);
        Wire(controller, "startDistance", () => 5);
        // Only the arcade controller gets 23 levels of 14 breakables each, all tagged Pickup.
        if (controller is ControllerArcade arcade)
        {
            arcade.SparteStand = Placeholder("SparteStand");
            Child(arcade.SparteStand, "TargetBlock", typeof(TweenPosition));
            arcade.LevelsStuff = new GameObject[23];
            for (int i = 0; i < arcade.LevelsStuff.Length; i++)
            {
                arcade.LevelsStuff[i] = Placeholder("LevelsStuff[" + i + "]");
                for (int j = 0; j < 14; j++)
                {
                    Child(arcade.LevelsStuff[i], "Breakable" + j, typeof(destruction), typeof(BoxCollider)).tag = "Pickup";
                }
            }
        }
        // FillAll runs last, so only fields still null after the wiring above get blanks.
        FillAll();
    }

    static Shooter Shooter()
    {
        Shooter shooter = new GameObject("Shooter").AddComponent<Shooter>();
        shooter.Bow = Child(shooter.gameObject, "Bow");
        shooter.Bow.AddComponent<Animator>();
        Child(shooter.Bow, "Limb1", typeof(HingeJoint));
        Child(shooter.Bow, "Limb2", typeof(HingeJoint));
        shooter.TPV_CrossHair = Placeholder("TPV_CrossHair");
        Child(shooter.TPV_CrossHair, "Sprite", typeof(SpriteRenderer));
        shooter.Sling_Object = Placeholder("Sling_Object");
        Child(shooter.Sling_Object, "Sling", typeof(Animator));
        shooter.ExtendedCrosshairPrefab = Placeholder("ExtendedCrosshairPrefab", typeof(SpriteRenderer));

        // Prefabs stay inactive; Instantiate and SpawnArrow activate the clones.
        GameObject arrow = Placeholder("Arrow", typeof(AudioSource), typeof(Rigidbody), typeof(Arrow));
        GameObject body = Child(arrow, "Body");
        Child(Child(body, "HitPoint"), "HitPointOnPlane");
        Child(body, "Shaft");
        Child(body, "Nock");
        Child(arrow, "Particle");
        shooter.ArrowPrefab = arrow;
        return shooter;
    }

    static void Sound()
    {
        SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
        // Two 120-second tracks, so a track counts as playing for 120 seconds of real time in the
        // stub AudioSource.
        sound.tracks = new[] { new AudioClip("tracks[0]", 120f), new AudioClip("tracks[1]", 120f) };
    }

    /// <summary>
    /// The child is parented before its components are added.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        foreach (Type type in components) child.AddComponent(type);
        return child;
    }

    /// <summary>
    /// Deactivated at once; while a scene builds, SetActive only sets the flag, and Load wakes only
    /// active objects, so no script here runs Awake until the object is activated.
    /// </summary>
    static GameObject Placeholder(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type type in components) go.AddComponent(type);
        go.SetActive(false);
        return go;
    }

    static void Wire(Component owner, string field, Func<object> value)
    {
        // GetField without binding flags finds only public instance fields.
        FieldInfo f = owner.GetType().GetField(field);
        if (f != null) f.SetValue(owner, value());
    }

    // Fills every empty inspector field of the game's components with a blank placeholder.
    static void FillAll()
    {
        // Iterates a copy because Blank adds components, which grows Engine's list while it is
        // being read.
        foreach (Component c in new List<Component>(Engine.Components))
            if (c.GetType().Assembly == typeof(IO).Assembly)
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.GetValue(c) == null && f.GetCustomAttribute<HideInInspector>() == null)
                        f.SetValue(c, Blank(c, f.FieldType, f.Name));
    }

    static object Blank(Component owner, Type type, string name)
    {
        // Arrays and generic types such as List<T> are treated as collections of their element or
        // first type argument.
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
        if (element != null)
        {
            // The length comes from lengths by field name, 0 when the name is not listed: a
            // Color[] named colors gets five Color.white entries, an unlisted array stays empty.
            IList list = type.IsArray ? Array.CreateInstance(element, lengths.GetValueOrDefault(name)) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < lengths.GetValueOrDefault(name); i++)
            {
                // Elements are named after the field with an index, such as "aimLamps[2]"; Color
                // is a struct that Blank would leave null, so it gets an explicit value.
                object item = element == typeof(Color) ? Color.white : Blank(owner, element, name + "[" + i + "]");
                if (type.IsArray) list[i] = item;
                else list.Add(item);
            }
            return list;
        }
        if (type == typeof(GameObject)) return Placeholder(name);
        if (type == typeof(AudioClip)) return new AudioClip(name, 1f);
        if (type == typeof(Transform)) return new GameObject(name).transform;
        // Any other type that is not a component, such as a string, stays null.
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        GameObject go = new GameObject(name);
        Component blank = go.AddComponent(type);
        // Graphics also get a RectTransform and a Transformer, so code that asks for either on
        // them finds one.
        if (blank is Graphic)
        {
            go.AddComponent<RectTransform>();
            go.AddComponent<Transformer>();
        }
        // A blank AudioSource gets its own one-second clip, so Play on it has a clip to print.
        if (blank is AudioSource source) source.clip = new AudioClip(name, 1f);
        return blank;
    }
}
