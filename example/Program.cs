// The example: the engine's part. It makes the GameObjects of the MainMap and Tutorial scenes, adds the game's scripts,
// steps frames, feeds keyboard and mouse input and, as Unity's physics would, gravity, the ground and trigger messages.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Index i names the level whose menu button is made at i, and at the end the stored "Level"
    /// value is used as an index into this array, so a stored value above 9 or below 0 would throw
    /// IndexOutOfRangeException.
    /// </summary>
    static readonly string[] levels = { "Tutorial", "PinkElephant", "FlyInTheSky", "MasterOfCheese", "IceBearBar", "SharkSea", "CloudLion", "RoadTrip", "SpaceShip", "MoonBase" };
    /// <summary>
    /// Make puts every object it creates without an explicit parent under this root. Each scene
    /// replaces it, so objects made after the switch go under the new scene's root.
    /// </summary>
    static GameObject root;
    /// <summary>
    /// Physics tests each object in this list against the tiger on every frame for trigger contact.
    /// </summary>
    static readonly List<GameObject> triggers = new List<GameObject>();
    /// <summary>
    /// These are the triggers the tiger overlapped in the last Physics call. HashSet.Add and Remove
    /// return true only on a change, which is what makes Enter and Exit fire once per contact.
    /// </summary>
    static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

    /// <summary>
    /// The position is set after parenting, so x and y are local to the parent. The Hand made with
    /// x = 0.5 under the tiger sits half a unit right of the tiger's origin, not of the world
    /// origin.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = (parent ?? root).transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Main()
    {
        // The scene "MainMap": made inactive, its fields set, then woken, as Unity loads a scene.
        root = new GameObject("MainMap");
        root.SetActive(false);
        Make("CursorButton");
        GameObject menuObject = Make("Menu");
        menuObject.AddComponent<AudioSource>();
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        menu.MusicSlider = Make("MusicSlider").AddComponent<Slider>();
        menu.NoiseSlider = Make("NoiseSlider").AddComponent<Slider>();
        menu.languageText = Make("LanguageText").AddComponent<Text>();
        menu.joystickText = Make("JoystickText").AddComponent<Text>();
        menu.splashPanel = Make("SplashPanel");
        for (int i = 0; i < levels.Length; i++)
        {
            GameObject button = Make("Level" + levels[i]);
            Make("DisablePanel", 0, 0, "Untagged", button);
            menu.LevelButton[i] = button.AddComponent<Button>();
        }
        root.SetActive(true);
        // Twenty steps of 0.02 seconds give the menu 0.4 seconds of game time to wake, start and
        // fill its texts before they are printed.
        Host.Step(20);
        Console.WriteLine("Language: " + menu.languageText.text + ", input: " + menu.joystickText.text + ", level reached: " + PlayerPrefs.GetInt("Level"));
        menu._Tutorial();
        // This extra step lets a scene change requested by _Tutorial take effect, since Host
        // applies a pending level load only at the end of a step.
        Host.Step();

        if (Application.loadedLevelName == "Tutorial")
        {
            PlayTutorial();
        }
        Console.WriteLine("Coins: " + PlayerPrefs.GetInt("Coins") + ", hearts: " + PlayerPrefs.GetInt("nrOfHearts")
            + ", level unlocked: " + PlayerPrefs.GetInt("Level") + " (" + levels[PlayerPrefs.GetInt("Level")] + "), scene loaded: " + Application.loadedLevelName);
    }

    static void PlayTutorial()
    {
        root = new GameObject("Tutorial");
        root.SetActive(false);
        GameObject ground = Make("Ground", 20, -1);
        // TigerControl's ground test casts only against the Ground layer. Without this line the
        // tiger would never count as grounded and could not jump.
        ground.layer = LayerMask.NameToLayer("Ground");
        // Centred at (20, -1) with size 60 by 1, the box spans x -10 to 50 and y -1.5 to -0.5. For
        // a tiger at y = 0 the groundCheck line ends at -0.6, inside the box, so the tiger is
        // grounded along the whole course.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(60, 1);

        // GreyClowd searches for the PlayerScript tag to reach the controller.
        GameObject tigerObject = Make("Tiger", 0, 0, "PlayerScript");
        Rigidbody2D body = tigerObject.AddComponent<Rigidbody2D>();
        tigerObject.AddComponent<Animator>();
        tigerObject.AddComponent<AudioSource>();
        // Physics hands this child's BoxCollider2D to the triggers as the colliding object.
        GameObject tigerBody = Make("Body", 0, 0, "Player", tigerObject);
        tigerBody.AddComponent<BoxCollider2D>();
        // TigerControl.Awake looks up the PlayerHand tag and hides this object, so it must exist
        // before root becomes active.
        Make("Hand", 0.5f, 0, "PlayerHand", tigerObject);
        // TigerControl.Awake finds this object by its exact name. Its -0.6 offset is the end point
        // of the grounded line cast.
        Make("groundCheck", 0, -0.6f, "Untagged", tigerObject);
        TigerControl tiger = tigerObject.AddComponent<TigerControl>();

        for (int i = 0; i < 5; i++)
        {
            Make("HearthImage" + i).AddComponent<Image>();
        }
        for (int i = 1; i <= 4; i++)
        {
            GameObject itemButton = Make("ItemButton" + i);
            itemButton.AddComponent<Button>();
            Make("ItemText", 0, 0, "Untagged", itemButton).AddComponent<Text>();
        }
        Make("CheeseText").AddComponent<Text>();
        Make("CheeseImage").AddComponent<Image>();
        Make("GameOverText").AddComponent<Text>();
        Make("QuitMessageBoxPanel");
        Make("GameOverCounterAndHelper").AddComponent<GameOverCounterAndHelper>();
        Make("StatusPanel").AddComponent<StatusPanel>();
        GameObject messagePanel = Make("MessagePanel", 0, 0, "MessagePanel");
        Text messageText = Make("MessageText", 0, 0, "Untagged", messagePanel).AddComponent<Text>();

        Make("RecoveryPoint", 0, 0);
        // Three coins at x = 3, 4 and 5 lie on the route of a tiger walking right from x = 0, so
        // it touches each one in turn.
        for (int x = 3; x <= 5; x++)
        {
            triggers.Add(Make("CheeseCoin", x, 0, "Coin"));
            triggers[triggers.Count - 1].AddComponent<Cheese>().type = Cheese.TYPE.CHEESE_COIN;
        }
        GameObject nessy = Make("Nessy", 8, 0);
        nessy.AddComponent<Animator>();
        nessy.AddComponent<Nessy1>().NessyNr = 0;
        GameObject enemy = Make("Enemy", 12, 0, "Enemy");
        enemy.AddComponent<FixedEnemy>().catchNotKick = true;
        GameObject heart = Make("CheeseHeart", 20, 0, "Coin");
        heart.AddComponent<Cheese>().type = Cheese.TYPE.CHEESE_HEARTH;
        GameObject end = Make("NextLevel", 24, 0);
        end.AddComponent<AudioSource>();
        end.AddComponent<NextLevel>().nextLevel = "PinkElephant";
        // Only objects in triggers get OnTriggerEnter2D and OnTriggerExit2D from Physics. The
        // ground and the UI objects never get them.
        triggers.AddRange(new[] { nessy, enemy, heart, end });

        GameObject camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraFollow>();
        root.SetActive(true);

        // Play: hold right; once caught by the enemy, jump over it; click through the talks.
        Input.SetAxis("Horizontal", 1);
        bool caught = false;
        string lastText = null;
        // The loop runs at most 3000 steps, which is 60 seconds of game time at 0.02 per step. It
        // ends earlier once a level load leaves the Tutorial scene.
        for (int frame = 0; frame < 3000 && Application.loadedLevelName == "Tutorial"; frame++)
        {
            // This logs only the first FAILED state. caught stays true afterwards and switches on
            // the jump rule below.
            if (!caught && tiger.state == TigerControl.STATE.FAILED)
            {
                caught = true;
                Console.WriteLine("Caught by the enemy, hearts left: " + PlayerPrefs.GetInt("nrOfHearts"));
            }
            float x = tigerObject.transform.position.x;
            // Vertical is 1 only after a catch and while the tiger is less than 3 units left of
            // the enemy. With the enemy at x = 12, that means from just above x = 9 up to 12.
            Input.SetAxis("Vertical", caught && x > enemy.transform.position.x - 3 && x < enemy.transform.position.x ? 1 : 0);
            // A text that has not changed since the last frame counts as fully typed out. The
            // mouse button is then held down for one step and released, which clicks the talk on.
            if (messagePanel.activeSelf && messageText.text == lastText)
            {
                Console.WriteLine("  typed out: " + messageText.text);
                Input.SetMouseButton(0, true);
                Host.Step();
                Input.SetMouseButton(0, false);
                lastText = null;
            }
            // The text is remembered for the next frame's comparison. It is null while the panel
            // is hidden, so a new message is never taken as finished on its first frame.
            lastText = messagePanel.activeSelf ? messageText.text : null;
            Host.Step();
            // Physics runs after the step, so the velocity it sets is applied by the next step's
            // body simulation.
            Physics(tigerObject, body, tigerBody);
        }
    }

    // The engine's physics for the tiger: gravity, the ground at y = 0, and trigger messages on touching.
    static void Physics(GameObject tiger, Rigidbody2D body, GameObject collider)
    {
        if (tiger == null)
        {
            return;
        }
        // Above y = 0 the tiger loses 9.81 units of vertical speed per second of Time.deltaTime.
        // This is gravity, which the bodies' own simulation does not apply.
        if (tiger.transform.position.y > 0)
        {
            body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * Time.deltaTime);
        }
        else if (body.velocity.y < 0)
        {
            body.velocity = new Vector2(body.velocity.x, 0);
            tiger.transform.position = new Vector3(tiger.transform.position.x, 0, 0);
        }
        foreach (GameObject trigger in triggers)
        {
            // A trigger that was destroyed or deactivated while overlapped stays in touching and
            // never gets an Exit.
            if (trigger == null || !trigger.activeInHierarchy || tiger == null)
            {
                continue;
            }
            Vector3 d = trigger.transform.position - tiger.transform.position;
            // Contact is a box extending half a unit either side in x and one unit either side in
            // y around the tiger's origin. A coin at x = 3 is entered once the tiger passes x =
            // 2.5.
            bool touches = Math.Abs(d.x) < 0.5f && Math.Abs(d.y) < 1f;
            if (touches && touching.Add(trigger))
            {
                // The argument is the Collider2D of the tiger's Body child, so that is the
                // collider a trigger's OnTriggerEnter2D receives.
                trigger.SendMessage("OnTriggerEnter2D", collider.GetComponent<Collider2D>());
            }
            else if (!touches && touching.Remove(trigger))
            {
                trigger.SendMessage("OnTriggerExit2D", collider.GetComponent<Collider2D>());
            }
        }
    }
}
