// The start: plays the host's part for the game's scripts on the Unity stand-in. It builds the
// scenes "Menu" and "Scene" in code, loads "Menu" and plays frames from typed lines.
using System;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Program
{
    /// <summary>
    /// Scenes must be registered before the first load, since LoadSceneAsync looks the name up and
    /// throws on an unknown one. The status line is printed once at start and again after every
    /// accepted line.
    /// </summary>
    public static void Main()
    {
        Register();
        SceneManager.LoadSceneAsync("Menu");
        Console.WriteLine(Screen());
        string line;
        // quitCalled is checked before reading, so the line whose click quits is the last one run.
        // End of input, where ReadLine gives null, also ends the loop.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            if (Run(line))
            {
                Console.WriteLine(Screen());
            }
        }
    }

    /// <summary>
    /// Assigning by name overwrites, so calling this again, as each test does, leaves the same two
    /// builders.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Scene"] = Scene;
    }

    // w a s d are held for the whole line, fire and esc pressed on its first frame, a number is how
    // many frames to run (1 by default), and a shown button's name clicks it before the frames.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word is checked before anything takes effect, so one bad word rejects the whole
        // line: the axes keep the last line's values and nothing is clicked. A button on a hidden
        // panel, such as resume before pausing, counts as unknown.
        string unknown = words.FirstOrDefault(w => !new[] { "w", "a", "s", "d", "fire", "esc" }.Contains(w) && !int.TryParse(w, out _) && Shown(w) == null);
        if (unknown != null)
        {
            Console.WriteLine("unknown: " + unknown);
            return false;
        }
        // With several numbers the last one wins. With 0 or a negative number no frame runs, so
        // the presses added below stay in Input until a later frame clears them.
        int frames = 1;
        // The axes are reset on each line, so a key is held only for its own line's frames. When a
        // line has both keys of one axis, the later word wins, so "w s" holds Vertical at -1.
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
        foreach (string word in words)
        {
            switch (word)
            {
                case "w": Input.axes["Vertical"] = 1; break;
                case "s": Input.axes["Vertical"] = -1; break;
                case "d": Input.axes["Horizontal"] = 1; break;
                case "a": Input.axes["Horizontal"] = -1; break;
                // Engine.Frame clears presses after its frame, so fire and esc act on the first
                // frame only, while the axes stay set for every frame.
                case "fire": Input.mouseDown.Add(0); break;
                case "esc": Input.keysDown.Add(KeyCode.Escape); break;
                default:
                    if (int.TryParse(word, out int count))
                    {
                        frames = count;
                    }
                    else
                    {
                        // Clicks run in word order before any frame, so in "play 10" the ten
                        // frames run in the scene that play loads.
                        Shown(word).onClick();
                    }
                    break;
            }
        }
        // At timeScale 1, "d 50" runs one second of game time. At timeScale 0 the frames still
        // run, but no time passes.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return true;
    }

    /// <summary>
    /// With two matching texts, such as the pause and death panels' menu buttons, the first active
    /// one in scene order wins. When nothing matches, it gives null.
    /// </summary>
    static Button Shown(string text) => Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.text == text);

    /// <summary>
    /// Only in "Scene" does it index the first Vida and HUD, which the Scene builder creates.
    /// </summary>
    public static string Screen()
    {
        string screen = SceneManager.loaded;
        if (SceneManager.loaded == "Scene")
        {
            Vida vida = Object.FindObjectsOfType<Vida>()[0];
            Vector3 p = vida.transform.position;
            screen += $" | player ({p.x:0.00}, {p.y:0.00}) | vida {vida.vida} | fill {Object.FindObjectsOfType<HUD>()[0].verde.fillAmount:0.00}"
                + $" | paused {vida.pm.PauseMenu.activeSelf} | dead {vida.pm.DeathMenu.activeSelf} | arrows {Object.FindObjectsOfType<Arrow_Behabiour>().Length}"
                + $" | beetles {Object.FindObjectsOfType<Beetle_Behaviour>().Length} | eagles {Object.FindObjectsOfType<Eagle_Behaviour>().Length}";
        }
        return screen + " | buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => b.text));
    }

    static void Menu()
    {
        GameObject menu = new GameObject();
        Menu_Principal principal = menu.AddComponent<Menu_Principal>();
        AddButton(menu, "play", principal.PlayGame);
        AddButton(menu, "quit", principal.QuitGame);
    }

    /// <summary>
    /// Objects made with prefab: true stay out of Engine.objects, so they never run, are never
    /// counted, and are reached only through the fields they are assigned to.
    /// </summary>
    static void Scene()
    {
        GameObject arrow = new GameObject(prefab: true) { tag = "Arrow" };
        Arrow_Behabiour arrowBehaviour = arrow.AddComponent<Arrow_Behabiour>();
        arrowBehaviour.rb = arrow.AddComponent<Rigidbody2D>();
        arrowBehaviour.bc = arrow.AddComponent<BoxCollider2D>();
        // Because the collider is a trigger, Engine.Physics sends OnTriggerEnter2D for its
        // overlaps instead of OnCollisionEnter2D.
        arrowBehaviour.bc.isTrigger = true;

        GameObject player = new GameObject { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Player_Movement>();
        player.AddComponent<Shooting>().arrowPrefab = arrow;
        Vida vida = player.AddComponent<Vida>();

        Camera camera = new GameObject().AddComponent<Camera>();
        camera.target = player;
        camera.offset = new Vector3(0, 0, -10);

        HUD hud = new GameObject().AddComponent<HUD>();
        hud.verde = hud.gameObject.AddComponent<Image>();
        hud.player = player;
        hud.script = vida;

        // Each panel is its own object holding its buttons. Deactivating both panels hides those
        // buttons from Run and Screen until a panel is shown again.
        Pause_Menu pauseMenu = new GameObject().AddComponent<Pause_Menu>();
        vida.pm = pauseMenu;
        pauseMenu.PauseMenu = new GameObject();
        AddButton(pauseMenu.PauseMenu, "resume", pauseMenu.Resume);
        AddButton(pauseMenu.PauseMenu, "menu", pauseMenu.loadMenu);
        pauseMenu.PauseMenu.SetActive(false);
        pauseMenu.DeathMenu = new GameObject();
        AddButton(pauseMenu.DeathMenu, "menu", pauseMenu.loadMenu);
        pauseMenu.DeathMenu.SetActive(false);

        // The beetle crawls round a wall block, on the path (-4, 4) to (4, 10), turning as it enters
        // the ColN trigger just past each corner.
        GameObject beetle = new GameObject(prefab: true) { tag = "Enemy" };
        Beetle_Behaviour beetleBehaviour = beetle.AddComponent<Beetle_Behaviour>();
        beetleBehaviour.rb = beetle.AddComponent<Rigidbody2D>();
        beetleBehaviour.cc = beetle.AddComponent<CapsuleCollider2D>();
        beetleBehaviour.beetle = beetle;
        Place(-4, 5, "Untagged").AddComponent<Beetle_Spawner>().beetle = beetle;
        // Engine.Physics counts an overlap when centres are under one unit apart on both axes, so
        // Col1 at (-4, 11) is entered once the beetle climbs past y = 10.
        Place(-4, 11, "Col1").AddComponent<BoxCollider2D>().isTrigger = true;
        Place(5, 10, "Col2").AddComponent<BoxCollider2D>().isTrigger = true;
        Place(4, 3, "Col3").AddComponent<BoxCollider2D>().isTrigger = true;
        Place(-5, 4, "Col4").AddComponent<BoxCollider2D>().isTrigger = true;

        GameObject eagle = new GameObject(prefab: true) { tag = "Enemy" };
        // It is added before AIPath, so in each frame's Update pass the destination is refreshed
        // before AIPath steps toward it.
        eagle.AddComponent<AIDestinationSetter>();
        Eagle_Behaviour eagleBehaviour = eagle.AddComponent<Eagle_Behaviour>();
        eagleBehaviour.ai = eagle.AddComponent<AIPath>();
        eagleBehaviour.sp = eagle.AddComponent<SpriteRenderer>();
        eagleBehaviour.cc = eagle.AddComponent<CircleCollider2D>();
        Eagle_Setter setter = new GameObject().AddComponent<Eagle_Setter>();
        setter.spawners = new[] { Place(-8, 0, "Untagged"), Place(8, 0, "Untagged") };
        setter.player = player;
        setter.eagle = eagle;
    }

    /// <summary>
    /// A panel can hold several buttons as components, and they can be clicked only while that
    /// panel object is active.
    /// </summary>
    static void AddButton(GameObject panel, string text, Action onClick)
    {
        Button button = panel.AddComponent<Button>();
        button.text = text;
        button.onClick = onClick;
    }

    /// <summary>
    /// Gives a bare scene object at (x, y, 0) with a tag, used for the spawn points and the tagged
    /// corner triggers.
    /// </summary>
    static GameObject Place(float x, float y, string tag)
    {
        GameObject place = new GameObject { tag = tag };
        place.transform.position = new Vector3(x, y, 0);
        return place;
    }
}
