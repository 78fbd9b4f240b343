// Tests of level mechanics.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MechanicsTests
{
    /// <summary>
    /// Makes a lever and a Switch2 wired to the target. The switch is named "Switch" so the test
    /// can find it by name; callers rename it "Used" after the throw, so the next Find gets the
    /// newest switch.
    /// </summary>
    static GameObject Switch(GameObject target)
    {
        GameObject lever = Scene.Make("Lever");
        Scene.Make("Switch").Add<Switch2>(s => { s.switchLevel = lever; s.obj = target; });
        return lever;
    }

    [Fact]
    public void SwitchesTurnOnALiftADoorAndALaserDoorThroughISwitch2()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        // The recovery point sits at x -5, away from the tiger at the origin.
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        GameObject lift = Scene.Make("Lift");
        Rigidbody2D liftBody = lift.AddComponent<Rigidbody2D>();
        lift.Add<Lift>(l => { l.top = Scene.Make("Top", null, "Untagged", 0, 5); l.bottom = Scene.Make("Bottom", null, "Untagged", 0, -1); });
        GameObject door = Scene.Make("Door");
        Rigidbody2D doorBody = door.AddComponent<Rigidbody2D>();
        door.AddComponent<OpeningDoor>();
        GameObject laser = Scene.Make("LaserDoor");
        BoxCollider2D beam = laser.AddComponent<BoxCollider2D>();
        laser.AddComponent<Animator>();
        laser.AddComponent<LaserDoor2>();
        // With no switch thrown, ten steps leave the lift at y 0 and the door kinematic.
        Host.Step(10);
        Assert.Equal(0f, lift.transform.position.y);
        Assert.True(doorBody.isKinematic);
        // While the laser is on, a touch fails the tiger.
        Scene.Touch(laser, tiger.Player());
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        // Waits 101 steps, the same wait the heart test uses after each catch, before the tiger
        // touches anything again.
        Host.Step(101);

        // While the lift's switch is made, no object carries the PlayerScript tag. The tag is back
        // before the touch.
        tiger.gameObject.tag = "Untagged";
        GameObject liftLever = Switch(lift);
        tiger.gameObject.tag = "PlayerScript";
        Scene.Touch(GameObject.Find("Switch"), tiger.Player());
        // A thrown lever moves to x 0.4.
        Assert.Equal(0.4f, liftLever.transform.position.x);
        GameObject.Find("Switch").name = "Used";
        foreach (GameObject target in new[] { door, laser })
        {
            GameObject lever = Switch(target);
            Scene.Touch(GameObject.Find("Switch"), tiger.Player());
            Assert.Equal(0.4f, lever.transform.position.x);
            GameObject.Find("Switch").name = "Used";
        }
        // FindGameObjectWithTag finds only active objects. So after 30 steps the tiger's hand is
        // no longer active.
        Assert.NotNull(GameObject.FindGameObjectWithTag("PlayerHand"));
        Host.Step(30);
        Assert.Null(GameObject.FindGameObjectWithTag("PlayerHand"));
        // The lift moves, the door falls and the laser's beam and animation are off. Touching the
        // laser then leaves the tiger walking.
        Assert.NotEqual(0f, liftBody.velocity.y);
        Assert.False(doorBody.isKinematic);
        Assert.False(beam.enabled);
        Assert.False(laser.GetComponent<Animator>().GetBool("On"));
        Scene.Touch(laser, tiger.Player());
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);

        GameObject shown = Scene.Make("Bridge");
        GameObject enemy = Scene.Make("Guard");
        GameObject lever1 = Scene.Make("Lever1");
        GameObject switch1 = Scene.Make("Switch1");
        // Unlike Switch2, Switch drives lists: objects in objList are shown and enemies in
        // enemyList are hidden.
        switch1.Add<Switch>(s => { s.switchLevel = lever1; s.objList = new[] { shown }; s.enemyList = new[] { enemy }; });
        // The listed object is already hidden right after the switch is added, before any touch.
        Assert.False(shown.activeSelf);
        Scene.Touch(switch1, tiger.Player());
        Assert.True(shown.activeSelf);
        Assert.False(enemy.activeSelf);
        // The lever turns to 45 degrees, compared to 2 decimal places.
        Assert.Equal(45f, lever1.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void TheMushroomGrowsWithTheBeakerAndTheWaterTapFillsIt()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        StatusPanel status = Scene.Panel();
        GameObject mushroom = Scene.Make("Mushroom", null, "Mushroom", 2, 0);
        mushroom.AddComponent<Animator>();
        mushroom.AddComponent<AudioSource>();
        mushroom.AddComponent<BoxCollider2D>();
        mushroom.AddComponent<BoxCollider2D>();
        // With activeAtStart false, one step leaves the mushroom untagged at scale 0.4. The two
        // colliders are what the component gets to work with.
        mushroom.Add<Mushroom>(m => m.activeAtStart = false);
        GameObject fertilizer = Scene.Make("Fertilizer");
        GameObject mushroomAddOn = Scene.Make("MushroomAddOn", null, "Untagged", 1.5f);
        mushroomAddOn.Add<MushroomAddOn>(a => { a.parentMushroom = mushroom; a.fertilizerToUse = fertilizer; });
        Host.Step();
        Assert.Equal("Untagged", mushroom.tag);
        Assert.Equal(0.4f, mushroom.transform.localScale.x);

        tiger.CollectItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3);
        Scene.Touch(mushroomAddOn, tiger.Player());
        // The coffee is given while the tiger is at the add-on, and it shows the fertilizer.
        status.ClickItemCoffee();
        Assert.True(fertilizer.activeSelf);
        // After 150 steps the mushroom is grown: tagged "Mushroom", scale 1, and the fertilizer is
        // gone.
        Host.Step(150);
        Assert.Equal("Mushroom", mushroom.tag);
        Assert.Equal(1f, mushroom.transform.localScale.x);
        Assert.False(fertilizer.activeSelf);
        // The exit is sent by hand, as the counterpart of Scene.Touch, so the tiger leaves the
        // mushroom add-on before the tap add-on is touched.
        mushroomAddOn.SendMessage("OnTriggerExit2D", tiger.Player().GetComponent<Collider2D>());

        Scene.Make("Waterfall");
        GameObject tap = Scene.Make("WaterTap");
        tap.AddComponent<WaterTap>();
        GameObject beaker = Scene.Make("Beaker");
        GameObject water = Scene.Make("Water");
        GameObject tapAddOn = Scene.Make("WaterTapAddOn");
        tapAddOn.Add<WaterTapAddOn>(w => { w.beaker = beaker; w.water = water; w.waterTab = tap; });
        // The Waterfall made above is no longer found once the tap and its add-on exist.
        Assert.Null(GameObject.Find("Waterfall"));
        tiger.CollectItem(Cheese.ITEM_TYPE.COFFEE_ITEM_3);
        Scene.Touch(tapAddOn, tiger.Player());
        status.ClickItemCoffee();
        // This coffee was collected after the first was spent. Clicking it at the add-on before
        // the tap is opened leaves the count at 1.
        Assert.Equal("1", status.itemButton3.GetComponentInChildren<Text>().text);
        // Touching the tap brings the waterfall back. The next coffee click then places the beaker
        // left of the tiger.
        Scene.Touch(tap, tiger.Player());
        Assert.NotNull(GameObject.Find("Waterfall"));
        status.ClickItemCoffee();
        Assert.True(beaker.activeSelf);
        Assert.True(beaker.transform.position.x < tiger.transform.position.x);
        // 51 steps fill the water and hide the fourth item button. 50 more empty the water, and
        // that button shows a count of 1.
        Host.Step(51);
        Assert.True(water.activeSelf);
        Assert.False(status.itemButton4.gameObject.activeSelf);
        Host.Step(50);
        Assert.False(water.activeSelf);
        Assert.Equal("1", status.itemButton4.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TheCameraFollowsBeyondItsMarginsAndASpecialTriggerSetsItsMinY()
    {
        Scene.New();
        // The tiger starts at x 0.5. After the first step the camera is still at x 0, because that
        // offset stays inside the camera's margin.
        TigerControl tiger = Scene.Tiger(0.5f, 0);
        GameObject camera = Scene.Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraFollow>();
        Host.Step();
        Assert.Equal(0f, camera.transform.position.x);
        tiger.transform.position = new Vector3(5, 3, 0);
        Host.Step();
        // One step with the tiger at (5,3) moves the camera to (0.8,0.48), which is 0.16 of the
        // gap on each axis (5 × 0.16 and 3 × 0.16).
        Assert.Equal(0.8f, camera.transform.position.x, 3);
        Assert.Equal(0.48f, camera.transform.position.y, 3);
        GameObject special = Scene.Make("Special");
        special.AddComponent<SpecialTrigger1>().newCameraY = 2;
        // The special trigger's newCameraY of 2 becomes the camera's y after one step.
        Scene.Touch(special, tiger.Player());
        Host.Step();
        Assert.Equal(2f, camera.transform.position.y);
        // With xOffset 2, the tiger at x 5 and the camera at x 7, twenty steps leave the camera
        // where it is.
        camera.GetComponent<CameraFollow>().xOffset = 2;
        camera.transform.position = new Vector3(7, 3, 0);
        Host.Step(20);
        Assert.Equal(7f, camera.transform.position.x);
    }

    [Fact]
    public void DoorsCloseBehindStonesRollIceMountainsRightThemselvesAndTheWhaleCarriesTheTiger()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Ground();
        GameObject door = Scene.Make("Door");
        Rigidbody2D doorBody = door.AddComponent<Rigidbody2D>();
        door.AddComponent<AudioSource>();
        // The door's trigger is at x 2. The door stays kinematic until the tiger at x 3 is past
        // it, and then it falls.
        door.Add<ClosingDoor>(d => d.fallingStoneTrigger = Scene.Make("DoorTrigger", null, "Untagged", 2, 0));
        GameObject rect = Scene.Make("Rect");
        BoxCollider2D rectCollider = rect.AddComponent<BoxCollider2D>();
        // The stone's ground check starts just above the ground at y -1, so the rectangle's
        // collider is enabled. Lifting the check to y 1 disables it.
        GameObject check = Scene.Make("StoneGroundCheck", null, "Untagged", 0, -0.45f);
        Scene.Make("Stone").Add<RollingStone1>(r => { r.rectangle = rect; r.groundCheck = check; });
        GameObject mountain = Scene.Make("IceMountain");
        Rigidbody2D mountainBody = mountain.AddComponent<Rigidbody2D>();
        mountain.AddComponent<IceMontain>();
        // The ice mountain starts tilted 30 degrees. By the end of the test it is back within half
        // a degree of upright.
        mountain.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
        Host.Step();
        Assert.True(doorBody.isKinematic);
        Assert.True(rectCollider.enabled);
        tiger.transform.position = new Vector3(3, 0, 0);
        check.transform.position = new Vector3(0, 1, 0);
        Host.Step();
        Assert.False(doorBody.isKinematic);
        Assert.False(rectCollider.enabled);

        GameObject whale = Scene.Make("Whale");
        whale.Add<WhaleStart>(w => w.tigerStartPosition = Scene.Make("TigerStart", null, "Untagged", 20, 1));
        // Two steps after the whale appears, the tiger is hidden.
        Host.Step(2);
        Assert.False(tiger.gameObject.activeSelf);
        Host.Step(200);
        // The whale destroys itself. The == against null uses Unity's destroyed-object check.
        Assert.True(whale == null);
        Assert.True(tiger.gameObject.activeSelf);
        // The tiger comes back at the start marker's x of 20 and walks.
        Assert.Equal(20f, tiger.transform.position.x);
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);
        Assert.InRange(mountainBody.rotation, -0.5f, 0.5f);
    }
}
