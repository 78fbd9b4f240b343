// Tests of the tiger on foot.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives a TigerControl through hand-built scenes by setting input axes, mouse buttons and
/// touches, then stepping the host a set number of frames. Each test checks one path through the
/// tiger's states: walking, jumping and landing, failing and being returned to the recovery point,
/// using items, ladders, steam and the swamp. Hearts are read through the enabled flags of the
/// heart images, and positions are compared with the recovery point's x of -5.
/// </summary>
public class TigerTests
{
    /// <summary>
    /// A heart counts as present while its "HearthImage" + i image is enabled; after one failure
    /// the tests expect image 4 off and image 3 still on.
    /// </summary>
    static bool Heart(int i)
    {
        return GameObject.Find("HearthImage" + i).GetComponent<Image>().enabled;
    }

    [Fact]
    public void TigerWalksJumpsFromTheGroundAndIsCaughtBackToTheRecoveryPoint()
    {
        Scene.New();
        Scene.Ground();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        Rigidbody2D body = tiger.GetComponent<Rigidbody2D>();

        Input.SetAxis("Horizontal", 1);
        Host.Step(10);
        Assert.True(tiger.transform.position.x > 0.5f);
        // Ten steps at full right input should leave the horizontal speed at exactly maxSpeed, not
        // above it.
        Assert.Equal(tiger.maxSpeed, body.velocity.x);
        Input.SetAxis("Horizontal", -1);
        Host.Step();
        Assert.True(tiger.transform.localScale.x < 0);
        Input.SetAxis("Horizontal", 0);
        Host.Step();
        Assert.Equal(0f, body.velocity.x);

        Input.SetAxis("Vertical", 1);
        Host.Step();
        float jump = body.velocity.y;
        Assert.True(jump > 0);
        // With Vertical still held, the upward velocity must not change over 20 more steps, so
        // holding the key does not add to the jump.
        Host.Step(20);
        Assert.Equal(jump, body.velocity.y);
        // the engine's part: gravity brings it down on the ground
        body.velocity = new Vector2(0, 0);
        tiger.transform.position = new Vector3(tiger.transform.position.x, 0, 0);
        Input.SetAxis("Vertical", 0);
        // The clip is cleared first so the Assert.Same below can only pass if landing set the land
        // clip.
        tiger.GetComponent<AudioSource>().clip = null;
        Host.Step();
        Assert.Same(tiger.land, tiger.GetComponent<AudioSource>().clip);

        GameObject enemy = Scene.Make("Enemy", null, "Enemy", 3, 0);
        // With catchNotKick set, this touch is expected to fail the tiger, while the plain enemy
        // in the third test only pushes it.
        enemy.Add<FixedEnemy>(e => e.catchNotKick = true);
        Scene.Touch(enemy, tiger.Player());
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        Assert.False(Heart(4));
        Assert.True(Heart(3));
        Assert.True(tiger.GetComponent<Animator>().GetBool("Failed"));
        Host.Step(100);
        // After 100 steps the tiger should be back at the RecoveryPoint's x of -5 and walking
        // again, with input working.
        Assert.Equal(-5f, tiger.transform.position.x);
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);
        Input.SetAxis("Horizontal", 1);
        Host.Step();
        Assert.True(body.velocity.x > 0);
    }

    [Fact]
    public void OnScreenButtonsWalkAndJumpWhileTheyAreHeld()
    {
        Scene.New();
        Scene.Ground();
        TigerControl tiger = Scene.Tiger();
        Rigidbody2D body = tiger.GetComponent<Rigidbody2D>();
        // The on-screen buttons move the tiger only while mouse button 0 is held; releasing it at
        // the next step stops horizontal motion.
        Input.SetMouseButton(0, true);
        tiger.xButtonLeftEnter();
        tiger.xButtonUpEntered();
        Host.Step();
        Assert.True(body.velocity.x < 0);
        Assert.True(body.velocity.y > 0);
        Input.SetMouseButton(0, false);
        Host.Step();
        Assert.Equal(0f, body.velocity.x);
    }

    [Fact]
    public void FailingWhileFailedAndKicksCostNoMoreHearts()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        // Three failures in a row take only heart 4, because failures while already FAILED cost
        // nothing; 101 steps then end the failed state.
        tiger.Catched(new Vector3(-5, 0, 0));
        tiger.GetEaten(new Vector3(-5, 0, 0));
        tiger.FallIntoSwamp(new Vector3(-5, 0, 0));
        Assert.False(Heart(4));
        Assert.True(Heart(3));
        Host.Step(101);

        GameObject enemy = Scene.Make("Enemy", null, "Enemy", 3, 0);
        enemy.AddComponent<FixedEnemy>();
        Scene.Touch(enemy, tiger.Player());
        // Without catchNotKick the touch only knocks the tiger left and keeps heart 3 and a
        // non-failed state.
        Assert.True(tiger.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(Heart(3));
        Assert.NotEqual(TigerControl.STATE.FAILED, tiger.state);
    }

    [Fact]
    public void ItemsNeedAReceiverAndATalkWaitsWhileTheTigerIsBusy()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        GameObject panel = Scene.Message();
        GameObject lion = Scene.Make("Lion");
        lion.AddComponent<Animator>();
        Prison prison = Scene.Make("Prison", null, "Untagged", 2, 0).Add<Prison>(p => p.lion = lion);
        // Giving an item fails while no receiver is registered.
        Assert.False(tiger.TryToGiveItem(Cheese.ITEM_TYPE.SPECIAL_ITEM_4));

        tiger.UseItemStart(Scene.Make("Beaker"), true);
        tiger.RegisterItemReceiver(prison);
        Assert.True(tiger.TryToGiveItem(Cheese.ITEM_TYPE.SPECIAL_ITEM_4));
        // The message panel stays hidden for five steps while an item is in use and appears one
        // step after UseItemStop, with the tiger sitting.
        Host.Step(5);
        Assert.False(panel.activeSelf);
        tiger.UseItemStop();
        Host.Step();
        Assert.True(panel.activeSelf);
        Assert.Equal(TigerControl.STATE.SITTING, tiger.state);
    }

    [Fact]
    public void LaddersCloseUnderAFallingTigerSteamPushesItUpAndTheSwampCostsAHeart()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        Rigidbody2D body = tiger.GetComponent<Rigidbody2D>();
        GameObject ladderObject = Scene.Make("Ladder");
        BoxCollider2D rung = ladderObject.AddComponent<BoxCollider2D>();
        rung.isTrigger = true;
        ladderObject.AddComponent<Ladder>();
        // A downward velocity makes the ladder's rung solid so the falling tiger can stand on it.
        body.velocity = new Vector2(0, -1);
        Host.Step();
        Assert.False(rung.isTrigger);

        GameObject steam = Scene.Make("Steam");
        steam.AddComponent<Steam>().force = 500;
        Scene.Touch(steam, tiger.Player());
        // A steam force of 500 is expected to give exactly 9 upward, and rising turns the rung
        // back into a trigger.
        Assert.Equal(9f, body.velocity.y);
        Host.Step();
        Assert.True(rung.isTrigger);
        // Once the tiger touches the ladder, falling no longer closes the rung.
        Scene.Touch(ladderObject, tiger.Player());
        body.velocity = new Vector2(0, -1);
        Host.Step();
        Assert.True(rung.isTrigger);

        ParticleSystem splash = Scene.Make("Splash").AddComponent<ParticleSystem>();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        GameObject swamp = Scene.Make("Swamp");
        swamp.AddComponent<Swamp>();
        // A fresh clip lets the Assert.Same check that the swamp played this clip.
        tiger.splash = new AudioClip();
        Scene.Touch(swamp, tiger.Player());
        Assert.True(splash.isPlaying);
        Assert.Same(tiger.splash, tiger.GetComponent<AudioSource>().clip);
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        Assert.False(GameObject.Find("HearthImage4").GetComponent<UnityEngine.UI.Image>().enabled);
        Host.Step(101);
        Assert.Equal(-5f, tiger.transform.position.x);
    }
}
