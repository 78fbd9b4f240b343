// Job 9: talks and item exchange.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkTests
{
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
        Scene.Touch(nessy, tiger.Player());
        Assert.True(panel.activeSelf);
        Assert.Equal("T", Scene.Typed().text);
        Assert.Equal(TigerControl.STATE.SITTING, tiger.state);
        Assert.True(tiger.transform.localScale.x < 0);
        Host.Step();
        Assert.Equal("Te", Scene.Typed().text);
        Host.Step(70);
        Assert.Equal("Ten cheese are one heart and one cheese with heart is one life!", Scene.Typed().text);
        Scene.Click();
        Assert.StartsWith("Ea", Scene.Typed().text);
        Scene.Click();
        Assert.StartsWith("Av", Scene.Typed().text);
        Scene.Click();
        Assert.False(panel.activeSelf);
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);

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
        GameObject lift = Scene.Make("Lift1");
        Rigidbody2D liftBody = lift.AddComponent<Rigidbody2D>();
        lift.Add<Lift>(l => { l.top = Scene.Make("Top", null, "Untagged", 0, 5); l.bottom = Scene.Make("Bottom", null, "Untagged", 0, -1); });
        GameObject banana = Scene.Make("Banana");
        banana.SetActive(false);
        GameObject monkey = Talker("Monkey", 1);
        monkey.Add<Monkey>(m => m.banana = banana);
        tiger.CollectItem(Cheese.ITEM_TYPE.BANANA_ITEM_2);
        Scene.Touch(monkey, tiger.Player());
        Assert.Equal(2, Scene.Talk(panel));

        status.ClickItemBanana();
        Assert.True(banana.activeSelf);
        Assert.False(status.itemButton2.gameObject.activeSelf);
        Host.Step(5);
        Assert.False(panel.activeSelf);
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

        status.ClickItemBanana();
        Host.Step(15);
        Assert.Equal(2, Scene.Talk(panel));
        Host.Step(15);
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
        BoxCollider2D end = elephant.AddComponent<BoxCollider2D>();
        elephant.Add<Elephant1>(e => { e.coffee = coffee; e.sittingTiger = sitting; e.flyTargetlPosition = target.transform; });
        Host.Step();
        Assert.False(end.enabled);
        tiger.CollectItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3);
        Scene.Touch(elephant, tiger.Player());
        Assert.Equal(7, Scene.Talk(panel));

        status.ClickItemCoffee();
        Host.Step(15);
        Assert.Equal(4, Scene.Talk(panel));
        Assert.True(end.enabled);
        Scene.Touch(elephant, tiger.Player());
        Assert.False(tiger.gameObject.activeSelf);
        Assert.True(sitting.activeSelf);
        Host.Step(35);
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
        Host.Step(100);
        Assert.False(panel.activeSelf);
        Host.Step(25);
        Assert.StartsWith("An", Scene.Typed().text);
        Assert.Equal(7, Scene.Talk(panel));
        Host.Step(248);
        Assert.Null(Application.loadedLevelName);
        Host.Step();
        Assert.Equal("MainMap", Application.loadedLevelName);
    }
}
