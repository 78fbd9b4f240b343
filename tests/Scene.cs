// Test helper: makes the GameObjects a scene would hold, on the Unity stand-in, and resets what a new game starts with.
using System;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The order of Levels is the index saved under "Level", so Tutorial is 0 and PinkElephant is 1.
/// </summary>
static class Scene
{
    public static readonly string[] Levels = { "Tutorial", "PinkElephant", "FlyInTheSky", "MasterOfCheese", "IceBearBar", "SharkSea", "CloudLion", "RoadTrip", "SpaceShip", "MoonBase" };

    /// <summary>
    /// These statics outlive a test, so every test calls New first. The assembly attribute runs the
    /// tests one at a time for the same reason.
    /// </summary>
    public static void New()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Input.ResetInputAxes();
        Application.platform = RuntimePlatform.WindowsPlayer;
        Application.loadedLevelName = null;
        JoystickMode.mode = JoystickMode.MODE.CURSOR;
        JoystickMode.isOnPC = false;
        MultiLanguage.language = MultiLanguage.LANGUAGE.EN;
        Cheese.gameDifficulty = 0;
        // The clone keeps a change to MainMenu.levelNames from altering Levels.
        MainMenu.levelNames = (string[])Levels.Clone();
    }

    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent == null ? null : parent.transform;
        // The position is local, so it is relative to the parent when one is given.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // The fields are set before Awake, as the scene sets them.
    public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component, new()
    {
        bool active = go.activeSelf;
        // While the object is inactive, AddComponent runs no Awake. Restoring the former state
        // keeps an inactive object inactive.
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(active);
        return component;
    }

    public static void Touch(GameObject target, GameObject by)
    {
        // Sends the trigger call that physics would, with the tiger's "Player" collider.
        target.SendMessage("OnTriggerEnter2D", by.GetComponent<Collider2D>());
    }

    public static GameObject Ground(float x = 0, float y = -1, float width = 100)
    {
        GameObject ground = Make("Ground", null, "Untagged", x, y);
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
        return ground;
    }

    // The tiger: its script on "PlayerScript", its collider a "Player" child, its hand and ground check.
    public static TigerControl Tiger(float x = 0, float y = 0)
    {
        GameObject tiger = Make("Tiger", null, "PlayerScript", x, y);
        tiger.AddComponent<Rigidbody2D>();
        tiger.AddComponent<Animator>();
        tiger.AddComponent<AudioSource>();
        // The tiger root has no collider and Body is made before Hand, so Player() finds Body.
        Make("Body", tiger, "Player").AddComponent<BoxCollider2D>();
        Make("Hand", tiger, "PlayerHand", 0.5f, 0).AddComponent<BoxCollider2D>();
        Make("groundCheck", tiger, "Untagged", 0, -0.6f);
        return tiger.Add<TigerControl>(t => { t.cheeseBombExp = Bomb(); t.failed = new AudioClip(); t.gameOver = new AudioClip(); t.land = new AudioClip(); });
    }

    public static GameObject Player(this PlayerControlBase player)
    {
        return player.GetComponentInChildren<Collider2D>().gameObject;
    }

    public static GameObject Bomb()
    {
        GameObject bomb = Host.Prefab("CheeseBomb");
        bomb.AddComponent<Rigidbody2D>();
        return bomb;
    }

    public static GameObject Message()
    {
        GameObject panel = Make("MessagePanel", null, "MessagePanel");
        Make("MessageText", panel).AddComponent<Text>();
        return panel;
    }

    // The status panel with the UI objects it finds by name.
    public static StatusPanel Panel(Action<GameOverCounterAndHelper> setup = null)
    {
        // Five hearts, HearthImage0 to 4. Item buttons run from 1 to 4, each with a "Count" text.
        for (int i = 0; i < 5; i++)
        {
            Make("HearthImage" + i).AddComponent<Image>();
        }
        for (int i = 1; i <= 4; i++)
        {
            Make("Count", Make("ItemButton" + i)).AddComponent<Text>();
            GameObject.Find("ItemButton" + i).AddComponent<Button>();
        }
        Make("CheeseText").AddComponent<Text>();
        Make("CheeseImage").AddComponent<Image>();
        Make("GameOverText").AddComponent<Text>();
        Make("QuitMessageBoxPanel");
        Make("GameOverCounterAndHelper").Add(setup);
        return Make("StatusPanel").Add<StatusPanel>();
    }

    public static Text Typed()
    {
        return GameObject.Find("MessageText").GetComponent<Text>();
    }

    // Clicks through a talk until the message panel closes, a click to show each line whole and one to go on; returns the lines the talk showed.
    public static int Talk(GameObject panel)
    {
        int lines = 0;
        // Capped at 50 lines, so a panel that never closes ends the loop and returns 50.
        for (; panel.activeSelf && lines < 50; lines++)
        {
            Click();
            Click();
        }
        return lines;
    }

    // A click: held for a step, then let go.
    public static void Click()
    {
        Input.SetMouseButton(0, true);
        Host.Step();
        Input.SetMouseButton(0, false);
        Host.Step();
    }
}
