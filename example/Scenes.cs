// The host's part: the scenes of the build list (0 Menu, 1 Loading, 2 Game) and the rock prefabs,
// with the objects, serialized field values and UI events that the scene files would hold. No art:
// the cursor textures are blank placeholders named after their colour.
using System;
using System.Collections.Generic;
using System.Reflection;
using Menus;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while Engine is building, so the objects made here get no
/// Awake until the builder returns. Creation order is the order Engine.objects holds them in, and
/// so the order in which their behaviours get Awake, Start and Update.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Engine.Load calls Scenes[index], so the position in this list is the build index that
        // Host.Start and SceneManager use.
        Engine.Scenes = new List<Action> { MenuScene, LoadingScene, GameScene };
        // Register runs outside a scene load, so AddComponent sends the rock's obstaculos its
        // Awake at once, before Set fills velocidad. Engine.Prefab then takes the rock out of the
        // scene, and each copy made by Instantiate starts unawoken and gets its own Awake.
        Engine.Prefab("obstaculo1", Rock("obstaculo1"));
        Engine.Prefab("obstaculo2", Rock("obstaculo2"));
    }

    static GameObject Rock(string name)
    {
        var rock = Make(name);
        rock.tag = "obstaculo";
        Add<obstaculos>(rock, "velocidad", 3f);
        rock.AddComponent<BoxCollider2D>();
        return rock;
    }

    static void MenuScene()
    {
        Add<DataManager>(Make("DataManager"));
        Add<Fps>(Make("Fps"), "Size", 100, "color", Color.white, "fuenteDeText", new Font());
        var cursor = Cursors();
        var revisar = Add<RevisarConfiguracion>(Make("RevisarConfiguracion"));
        var menu = Add<Menus.Menu>(Make("Menu"));
        menu.StartP = Make("StartP");
        Button("StartB", menu.StartP, menu.StartB);
        Button("OpcionesB", menu.StartP, menu.OpcionesB);
        Button("SkinsB", menu.StartP, menu.SkinsB);
        Button("SalirB", menu.StartP, menu.SalirB);
        menu.HighScore = Text("HighScore", Make("HighScoreP"), "0");

        // While this panel is inactive, activeInHierarchy is false for every object under it.
        // GameObject.Find, and so the host's click, cannot reach them, and their behaviours get no
        // Awake until the panel is set active.
        menu.OpcionesP = Make("OpcionesP", active: false);
        var opciones = Add<ChangeConfiguracion>(menu.OpcionesP, "menu", menu);
        foreach (var (tab, click) in new (string, Action)[] { ("Configuracion", opciones.Configuracion), ("Controles", opciones.Controles), ("GamePlay", opciones.GamePlay) })
        {
            var button = Button(tab + "CB", menu.OpcionesP, click);
            // The names built from tab must equal ChangeConfiguracion's field names. For
            // "Controles" they are ControlesCB for the button, ControlesCT for its label and
            // ControlesCET for the trigger that turns the cursor green on enter and white on exit.
            Set(opciones, tab + "CB", button, tab + "CT", Text(tab + "CT", button.gameObject, tab),
                tab + "CET", Trigger(button.gameObject, cursor.SetCursorGreen, cursor.SetCursorWhite));
        }
        Button("Volver", menu.OpcionesP, opciones.Volver);

        var configuracion = Make("MenuConfiguracion", menu.OpcionesP);
        var pantalla = configuracion.AddComponent<MenuConfiguracionConfiguracion>();
        var resolucion = Add<TMP_Dropdown>(Make("resolucionD", configuracion));
        resolucion.onValueChanged.AddListener(pantalla.CambiarResolucion);
        var frameRate = Add<Slider>(Make("FrameRateS", configuracion));
        // CambiarFrameRate takes no argument, so the lambda drops the value the slider passes.
        frameRate.onValueChanged.AddListener(value => pantalla.CambiarFrameRate());
        Set(pantalla, "PantallaCompletaT", Toggle("PantallaCompletaT", configuracion, pantalla.PantallaCompleta), "VSyncT", Toggle("VSyncT", configuracion, pantalla.VSync),
            "resolucionD", resolucion, "FrameRateS", frameRate, "FrameRateSET", Trigger(frameRate.gameObject, cursor.SetCursorGreen, cursor.SetCursorWhite),
            "FpsT", Text("FpsT", configuracion, "FPS"), "ValueST", Text("ValueST", configuracion, "ILIMITADOS"),
            "FpsSI", new[] { Add<Image>(Make("FpsSI", frameRate.gameObject)) }, "AlphaDisabled", 0.4f);
        Set(revisar, "menuConfiguracionConfiguracion", pantalla);

        var gamePlay = Make("MenuGamePlay", menu.OpcionesP);
        var juego = gamePlay.AddComponent<MenuConfiguracionGamePlay>();
        var dificultad = Add<TMP_Dropdown>(Make("PiedrasDificultad", gamePlay));
        // The option index is the dropdown value, so "set PiedrasDificultad 2" in the host selects
        // Dificil.
        dificultad.AddOptions(new List<string> { "Facil", "Normal", "Dificil", "Muy dificil" });
        dificultad.onValueChanged.AddListener(juego.PiedrasD);
        Trigger(dificultad.gameObject, () => { juego.PiedrasTextMouseVisible(); cursor.SetCursorRed(); }, () => { juego.PiedrasTextMouseInvisible(); cursor.SetCursorWhite(); });
        // The hint starts inactive, so it and its text are left out of the host's show listing and
        // out of Find's reach.
        var hint = Make("PiedrasTMG", gamePlay, active: false);
        Set(juego, "PiedrasT", Toggle("PiedrasT", gamePlay, juego.Piedras, true), "PiedrasDificultad", dificultad, "PiedrasTMG", hint,
            "PiedrasTe", Text("PiedrasTe", hint, "Consigue 1000 puntos"), "AlphaDisabled", 0.4f);
        Set(opciones, "MenuConfiguracion", configuracion, "MenuControles", Make("MenuControles", menu.OpcionesP), "MenuGamePlay", gamePlay);

        menu.SkinsP = Make("SkinsP", active: false);
        // SkinsP has a second button named Volver. GameObject.Find returns the first active match
        // in creation order, so it finds the one in whichever panel is active.
        Button("Volver", menu.SkinsP, Add<MenuSkins>(menu.SkinsP, "menu", menu).Volver);
    }

    static void LoadingScene()
    {
        Add<LoadGame>(Make("LoadGame"), "slider", Add<Slider>(Make("slider")), "Porsentage", Text("Porsentage", null, "0%"));
    }

    static void GameScene()
    {
        var cursor = Cursors();
        var manager = Add<GameManager>(Make("GameManager"), "cursorManager", cursor);
        var pausa = Make("MenuPausa", active: false);
        Button("Reanudar", pausa, manager.Reanudar);
        Button("BackMenu", pausa, manager.BackMenu);
        Button("Salir", pausa, manager.Salir);
        var gameOver = Make("MenuGameOver", active: false);
        Button("Restart", gameOver, manager.Restart);
        Button("BackMenu", gameOver, manager.BackMenu);
        var interfaz = Make("InterfazJuego");
        Set(manager, "MenuPausa", pausa, "MenuGameOver", gameOver, "InterfazJuego", interfaz);
        Add<ManageData>(Make("ManageData"), "ScoreG", Text("ScoreG", interfaz, "0"), "HightScoreG", Text("HightScoreG", interfaz, "0"));
        Make("Obstaculos");

        var suelo = Make("Suelo", y: -3);
        suelo.tag = "Suelo";
        Add<BoxCollider2D>(suelo, "size", new Vector2(100, 1));

        var player = Make("Player", y: -2);
        player.AddComponent<BoxCollider2D>();
        var animator = player.AddComponent<Animator>();
        Add<Player>(player, "fuerzaSalto", 400f, "velocidad", 5f, "rigidbody2d", player.AddComponent<Rigidbody2D>(), "animator", animator,
            "distancia", 5f, "PlayerUserName", Add<TextMesh>(Make("PlayerUserName", player)));
        // ControladorAtaque is a child at local x 0.8, so its world x is the player's x plus 0.8
        // times the player's x scale.
        Add<Player_Ataque>(player, "Radio", 0.6f, "ControladorAtaque", Make("ControladorAtaque", player, 0.8f).transform,
            "AtacarAnimator", animator, "tiempoEntreAtaques", 0.3f);

        var serpiente = Make("Serpiente", x: 40, y: -2);
        serpiente.tag = "Serpiente";
        serpiente.AddComponent<BoxCollider2D>();
        Add<Serpiente>(serpiente, "rigidbody2d", serpiente.AddComponent<Rigidbody2D>(), "FuerzaSalto", 40f, "velocidad", 5f, "RadioRayCast", 1.5f, "obsetRycast", 0.2f);

        for (int i = 0; i < 2; i++)
        {
            var strip = Make("background", x: 20 * i);
            Add<background>(strip, "rigidbody2d", Add<Rigidbody2D>(strip, "gravityScale", 0f), "Velocidad", 1f, "SizeX", 20f);
        }
    }

    static CursorManager Cursors()
    {
        // Each texture's name is its colour, which the host's show command prints for the current
        // cursor.
        CursorType Type(string colour) => new CursorType { TextureCursor = new Texture2D(32, 32) { name = colour } };
        return Add<CursorManager>(Make("CursorManager"), "WhiteCursor", Type("white"), "GreenCursor", Type("green"), "RedCursor", Type("red"));
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. SetActive
    /// comes last and calls Engine.Awake, which returns at once while a scene is being built.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// AddComponent calls Engine.Awake, so outside a scene build the behaviour's Awake runs before
    /// Set fills its fields. Inside a build, Load's later Awake finds them filled.
    /// </summary>
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    /// <summary>Sets serialized fields, private ones included, by name and value pairs.</summary>
    static void Set(object target, params object[] fields)
    {
        // Arguments come in name and value pairs. A name with no instance field of that name makes
        // GetField return null and the call throw, an odd count throws at fields[i + 1], and a
        // value the field's type can't hold makes SetValue throw ArgumentException.
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text) => Add<TextMeshProUGUI>(Make(name, parent), "text", text);

    static Button Button(string name, GameObject parent, Action click)
    {
        var button = Make(name, parent);
        button.AddComponent<Image>();
        var clicked = Add<Button>(button);
        clicked.onClick.AddListener(click);
        return clicked;
    }

    static Toggle Toggle(string name, GameObject parent, Action<bool> change, bool on = false)
    {
        var toggle = Add<Toggle>(Make(name, parent));
        // isOn is set before the listener is added, so the starting value does not call change.
        toggle.isOn = on;
        toggle.onValueChanged.AddListener(change);
        return toggle;
    }

    static EventTrigger Trigger(GameObject gameObject, Action enter, Action exit)
    {
        var trigger = gameObject.AddComponent<EventTrigger>();
        trigger.pointerEnter.AddListener(enter);
        trigger.pointerExit.AddListener(exit);
        return trigger;
    }
}
