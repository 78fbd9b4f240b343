// Tests of talks and item exchange.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkTests
{
    /// <summary>
    /// These statics are shared between Level and each test. Scene.cs turns off parallel test runs,
    /// so no two tests share them at once.
    /// </summary>
    static TigerControl tiger;
    static StatusPanel status;
    static GameObject panel;

    static void Level()
    {
        Scene.New();
        tiger = Scene.Tiger();
        status = Scene.Panel();
        panel = Scene.Message();
    }

    /// <summary>
    /// Adds the Animator and AudioSource each talker component uses.
    /// </summary>
    static GameObject Talker(string name, float x)
    {
        GameObject talker = Scene.Make(name, null, "Untagged", x, 0);
        talker.AddComponent<Animator>();
        talker.AddComponent<AudioSource>();
        return talker;
    }

    [Fact]
    public void ATalkerTypesItsTextAClickShowsAllAndGoesOnTheTigerSitsAndIsReleased()
    {
        Level();
        GameObject nessy = Talker("Nessy", -2);
        nessy.Add<Nessy1>(n => n.NessyNr = 2);
        // The talker is at x -2, so the tiger sits and turns left (negative scale). The text is
        // typed one letter per step, starting with "T".
        Scene.Touch(nessy, tiger.Player());
        Assert.True(panel.activeSelf);
        Assert.Equal("T", Scene.Typed().text);
        Assert.Equal(TigerControl.STATE.SITTING, tiger.state);
        Assert.True(tiger.transform.localScale.x < 0);
        Host.Step();
        Assert.Equal("Te", Scene.Typed().text);
        // After 70 more steps the whole first line is shown.
        Host.Step(70);
        Assert.Equal("Ten cheese are one heart and one cheese with heart is one life!", Scene.Typed().text);
        // A click on a finished line goes on to the next one. The click takes two steps, so two
        // letters, "Ea", are already typed.
        Scene.Click();
        Assert.StartsWith("Ea", Scene.Typed().text);
        // A click while a line is still typing shows the whole line.
        Scene.Click();
        Assert.Equal("Each tiger can swim, but must be careful with the crocodiles!", Scene.Typed().text);
        Scene.Click();
        Assert.StartsWith("Av", Scene.Typed().text);
        Scene.Click();
        // The last line takes one click to show whole and one to close the panel, and then the
        // tiger walks again.
        Scene.Click();
        Assert.False(panel.activeSelf);
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);

        // A talk already told does not start again. Nor does a talk start after a catch with
        // NessyNr 0.
        Scene.Touch(nessy, tiger.Player());
        Assert.False(panel.activeSelf);
        tiger.Catched(new Vector3());
        nessy.GetComponent<Nessy1>().NessyNr = 0;
        Scene.Touch(nessy, tiger.Player());
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void TheMonkeyTakesABananaAndStartsTheLift()
    {
        Level();
        // The lift is named "Lift1". The test checks the lift's velocity once the monkey's talk is
        // over.
        GameObject lift = Scene.Make("Lift1");
        Rigidbody2D liftBody = lift.AddComponent<Rigidbody2D>();
        lift.Add<Lift>(l => { l.top = Scene.Make("Top", null, "Untagged", 0, 5); l.bottom = Scene.Make("Bottom", null, "Untagged", 0, -1); });
        GameObject banana = Scene.Make("Banana");
        banana.SetActive(false);
        GameObject monkey = Talker("Monkey", 1);
        monkey.Add<Monkey>(m => m.banana = banana);
        tiger.CollectItem(Cheese.ITEM_TYPE.BANANA_ITEM_2);
        Scene.Touch(monkey, tiger.Player());
        // Before the banana the monkey tells 2 lines.
        Assert.Equal(2, Scene.Talk(panel));

        status.ClickItemBanana();
        // Giving the banana shows it and hides the banana button. Five steps later the panel is
        // closed.
        Assert.True(banana.activeSelf);
        Assert.False(status.itemButton2.gameObject.activeSelf);
        Host.Step(5);
        Assert.False(panel.activeSelf);
        // Ten more steps take the banana away and open a 1-line talk. After 50 further steps
        // RunLift is set and the lift moves.
        Host.Step(10);
        Assert.False(banana.activeSelf);
        Assert.True(panel.activeSelf);
        Assert.Equal(1, Scene.Talk(panel));
        Host.Step(50);
        Assert.True(monkey.GetComponent<Animator>().GetBool("RunLift"));
        Assert.NotEqual(0f, liftBody.velocity.y);
    }

    [Fact]
    public void TheCheeseEatingPlantTakesABananaAndHandsOverACoin()
    {
        Level();
        GameObject cheese = Scene.Make("Camembert");
        GameObject coin = Scene.Make("Coin", null, "Untagged", 1, 0);
        GameObject plant = Talker("Plant", 1);
        plant.Add<CheeseEatingPlant>(p => { p.cheese = cheese; p.coin = coin; });
        tiger.CollectItem(Cheese.ITEM_TYPE.BANANA_ITEM_2);
        Scene.Touch(plant, tiger.Player());
        Assert.Equal(2, Scene.Talk(panel));

        // The banana is given after a 2-line talk. Fifteen steps later comes a second 2-line talk.
        status.ClickItemBanana();
        Host.Step(15);
        Assert.Equal(2, Scene.Talk(panel));
        Host.Step(15);
        // The plant shows the coin and hands over one coffee item, and the tiger walks again.
        Assert.True(coin.activeSelf);
        Assert.Equal("1", status.itemButton3.GetComponentInChildren<Text>().text);
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);
    }

    [Fact]
    public void Elephant1TakesCoffeeAndFliesTheTigerToFlyInTheSky()
    {
        Level();
        GameObject coffee = Scene.Make("Coffee");
        GameObject sitting = Scene.Make("SittingTiger");
        GameObject target = Scene.Make("FlyTarget", null, "Untagged", 1, 3);
        GameObject elephant = Talker("Elephant", 1);
        elephant.AddComponent<BoxCollider2D>();
        // The second collider is the elephant's end trigger. One step after start it is disabled.
        BoxCollider2D end = elephant.AddComponent<BoxCollider2D>();
        elephant.Add<Elephant1>(e => { e.coffee = coffee; e.sittingTiger = sitting; e.flyTargetlPosition = target.transform; });
        Host.Step();
        Assert.False(end.enabled);
        tiger.CollectItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3);
        Scene.Touch(elephant, tiger.Player());
        // Without coffee the elephant tells 7 lines. Fifteen steps after the coffee it tells 4
        // more and enables the end trigger.
        Assert.Equal(7, Scene.Talk(panel));

        status.ClickItemCoffee();
        Host.Step(15);
        Assert.Equal(4, Scene.Talk(panel));
        Assert.True(end.enabled);
        // Touching the elephant again hides the tiger and shows the sitting tiger.
        Scene.Touch(elephant, tiger.Player());
        Assert.False(tiger.gameObject.activeSelf);
        Assert.True(sitting.activeSelf);
        Host.Step(35);
        // 35 steps later Level 2, the index of FlyInTheSky in Scene.Levels, is saved and MainMap
        // is loaded.
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("MainMap", Application.loadedLevelName);
    }

    [Fact]
    public void TheEndingTellsItsLinesAndGoesBackToMainMap()
    {
        Level();
        GameObject ufo = Scene.Make("UfoEnd");
        ufo.AddComponent<AudioSource>();
        ufo.Add<UfoEnd>(u => u.flyTargetlPosition = Scene.Make("Target", null, "Untagged", 0, 2));
        // For 100 steps no talk is shown. 25 steps later the text starts with "An".
        Host.Step(100);
        Assert.False(panel.activeSelf);
        Host.Step(25);
        Assert.StartsWith("An", Scene.Typed().text);
        Assert.Equal(7, Scene.Talk(panel));
        // After the 7 lines, MainMap loads on the 249th step and not before.
        Host.Step(248);
        Assert.Null(Application.loadedLevelName);
        Host.Step();
        Assert.Equal("MainMap", Application.loadedLevelName);
    }

    [Fact]
    public void NessyCallsTheQuadcopterAndTheOctopusOpensItsDoorForACamembert()
    {
        Level();
        GameObject quadcopter = Scene.Make("Quadcopter", null, "Untagged", 0, 8);
        Animator tongs = Scene.Make("Tongs1").AddComponent<Animator>();
        Scene.Make("Tongs2").AddComponent<Animator>();
        // tongs1 is wired by reference and tongs2 by name. Both get Animators.
        quadcopter.Add<Quadcopter1>(q => { q.tongs1 = tongs.gameObject; q.tongs2 = GameObject.Find("Tongs2"); });
        GameObject nessy = Talker("Nessy", 2);
        nessy.Add<Nessy1>(n => { n.NessyNr = 3; n.quadcopter = quadcopter; });
        Host.Step();
        Scene.Touch(nessy, tiger.Player());
        // Nessy with NessyNr 3 tells more than 6 lines. By the end the tongs have opened and
        // closed, Nessy is lifted and the quadcopter is right of x 1.
        Assert.True(Scene.Talk(panel) > 6);
        Assert.True(tongs.GetBool("Open"));
        Assert.True(tongs.GetBool("Close"));
        Assert.True(nessy.transform.position.y > 0);
        Assert.True(quadcopter.transform.position.x > 1f);

        GameObject door = Scene.Make("Door");
        door.AddComponent<Rigidbody2D>();
        GameObject octopus = Talker("Octopus", -1);
        octopus.Add<Octopus>(o => { o.cheese = Scene.Make("Camembert"); o.door = door; });
        Scene.Touch(octopus, tiger.Player());
        // The octopus tells 1 line. A banana then sets the door's gravityScale to 2.
        Assert.Equal(1, Scene.Talk(panel));
        tiger.CollectItem(Cheese.ITEM_TYPE.BANANA_ITEM_2);
        status.ClickItemBanana();
        Assert.Equal(2f, door.GetComponent<Rigidbody2D>().gravityScale);
        // Twelve steps later OpenDoor is on and the panel is closed. 25 more turn OpenDoor off.
        Host.Step(12);
        Assert.True(octopus.GetComponent<Animator>().GetBool("OpenDoor"));
        Assert.False(panel.activeSelf);
        Host.Step(25);
        Assert.False(octopus.GetComponent<Animator>().GetBool("OpenDoor"));
    }

    [Fact]
    public void TheEvilRobotDestructsItselfAndCountsDown()
    {
        Level();
        GameObject door = Scene.Make("Door");
        Rigidbody2D doorBody = door.AddComponent<Rigidbody2D>();
        GameObject fire = Scene.Make("RobotFire");
        GameObject robot = Talker("EvilRobot", 1);
        EvilRobot evil = robot.Add<EvilRobot>(r =>
        {
            // Four fire objects are given. Only the first is kept so the test can see it
            // destroyed.
            r.robotFire = new[] { fire, Scene.Make("F2"), Scene.Make("F3"), Scene.Make("F4") };
            r.eye1 = Scene.Make("Eye1");
            r.eye2 = Scene.Make("Eye2");
            r.positionPanel = Scene.Make("PositionPanel");
            r.positionText = Scene.Make("PositionText").AddComponent<Text>();
            r.door = door;
        });
        Host.Step();
        // The position panel is hidden after the first step.
        Assert.False(evil.positionPanel.activeSelf);
        // The touch starts Destruct, sets the door's gravityScale to -1 and tells 1 line.
        Scene.Touch(robot, tiger.Player());
        Assert.True(robot.GetComponent<Animator>().GetBool("Destruct"));
        Assert.Equal(-1f, doorBody.gravityScale);
        Assert.Equal(1, Scene.Talk(panel));
        Host.Step();
        // The step after the talk destroys the fire and starts the countdown at 99.
        Assert.True(fire == null);
        Assert.Equal("99", evil.positionText.text);
        // After 50 steps the door is kinematic and the count is 98.
        Host.Step(50);
        Assert.True(doorBody.isKinematic);
        Assert.Equal("98", evil.positionText.text);
        // A second touch does not restart the count. 51 steps later it reads 97.
        Scene.Touch(robot, tiger.Player());
        Host.Step(51);
        Assert.Equal("97", evil.positionText.text);
    }

    [Fact]
    public void TheElephantOnTheMoonWantsAWrenchFirstThenOil()
    {
        Level();
        GameObject moonElephant = Talker("Elephant", 1);
        moonElephant.Add<ElephantOnTheMoon>(e => { e.screwDriver = Scene.Make("Wrench"); e.oil = Scene.Make("Oil"); });
        // The elephant is registered as the item receiver by hand, so TryToGiveItem reaches it
        // without a touch.
        tiger.RegisterItemReceiver(moonElephant.GetComponent<ElephantOnTheMoon>());
        // A banana is refused at first. After one step a 1-line talk starting with "G" is shown.
        Assert.False(tiger.TryToGiveItem(Cheese.ITEM_TYPE.BANANA_ITEM_2));
        Host.Step();
        Assert.StartsWith("G", Scene.Typed().text);
        Assert.Equal(1, Scene.Talk(panel));
        // The coffee is accepted and leads to 4 lines. The banana is then accepted and leads to 2.
        // 99 steps later MoonBaseEnd is loaded.
        Assert.True(tiger.TryToGiveItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3));
        Host.Step(12);
        Assert.Equal(4, Scene.Talk(panel));
        Assert.True(tiger.TryToGiveItem(Cheese.ITEM_TYPE.BANANA_ITEM_2));
        Host.Step(12);
        Assert.Equal(2, Scene.Talk(panel));
        Host.Step(99);
        Assert.Equal("MoonBaseEnd", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a fresh level with the talker T and two colliders, and sets its fields through setup
    /// before it wakes. The test then touches it, counts its lines and checks the level loaded 51
    /// steps later. Scene.New inside Level clears the prefs, so each call starts from no saved
    /// Level.
    /// </summary>
    static void StoryEndsIn<T>(string level, int lines, System.Action<T> setup = null) where T : Talker, new()
    {
        Level();
        // The talker is named after its type, so the test can find Elephant3 by name.
        GameObject elephant = Talker(typeof(T).Name, 1);
        elephant.AddComponent<BoxCollider2D>();
        elephant.AddComponent<BoxCollider2D>();
        elephant.Add(setup);
        Host.Step();
        Scene.Touch(elephant, tiger.Player());
        Assert.Equal(lines, Scene.Talk(panel));
        Host.Step(51);
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void TheElephantsTalksEndInTheNextLevel()
    {
        StoryEndsIn<Elephant2>("MainMap", 3);
        // Level 3 is the index of MasterOfCheese, and 7 is the index of RoadTrip, in Scene.Levels.
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        StoryEndsIn<ElephantAtIceBearBar>("MainMap", 3);
        Assert.Equal(7, PlayerPrefs.GetInt("Level"));
        StoryEndsIn<Elephant5>("FireCar", 3);
        // Elephant3 loads no level after its 6 lines. Touching it again hides the tiger, and one
        // step later Level 6, the index of CloudLion, is saved.
        StoryEndsIn<Elephant3>(null, 6, e => e.sittingTiger = Scene.Make("SittingTiger"));
        Scene.Touch(GameObject.Find("Elephant3"), tiger.Player());
        Assert.False(tiger.gameObject.activeSelf);
        Host.Step();
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
    }
}
