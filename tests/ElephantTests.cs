// Tests of the flying elephant and the grey clouds.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ElephantTests
{
    /// <summary>
    /// Each call starts a fresh scene with a PlayerScript-tagged elephant, the boom, Tiger and
    /// TigerThrowCheese objects the tests later look up by name, and a Player-tagged child with a
    /// collider, which is the part touched by enemies.
    /// </summary>
    static FlyingElephant Elephant()
    {
        Scene.New();
        Scene.Make("boom");
        Scene.Make("Tiger");
        Scene.Make("TigerThrowCheese");
        GameObject elephant = Scene.Make("FlyingElephant", null, "PlayerScript");
        elephant.AddComponent<Rigidbody2D>();
        elephant.AddComponent<Animator>();
        elephant.AddComponent<AudioSource>();
        Scene.Make("Body", elephant, "Player").AddComponent<BoxCollider2D>();
        return elephant.Add<FlyingElephant>(e => e.cheeseBombExp = Scene.Bomb());
    }

    [Fact]
    public void ElephantFliesAndAGreyCloudThrowsItBackWithoutLosingAHeart()
    {
        FlyingElephant script = Elephant();
        GameObject elephant = script.gameObject;
        Rigidbody2D body = elephant.GetComponent<Rigidbody2D>();
        Animator anim = elephant.GetComponent<Animator>();
        Scene.Panel();
        // After start-up boom can no longer be found. It shows again only during the recovery in
        // the second test.
        Assert.Null(GameObject.Find("boom"));

        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        // Holding both axes for 10 steps should carry the elephant more than half a unit right and
        // more than half a unit up.
        Host.Step(10);
        Assert.True(elephant.transform.position.x > 0.5f);
        Assert.True(elephant.transform.position.y > 0.5f);

        // The cloud sits at (3, 5) and its collision child is the part that gets touched.
        // GreyClowd kicks the player from the cloud's own position, and the elephant, which is
        // below and left of it, is sent left and down.
        GameObject cloud = Scene.Make("GreyClowd", null, "Untagged", 3, 5);
        GreyClowd clowd = cloud.AddComponent<GreyClowd>();
        GameObject collision = Scene.Make("Collision", cloud);
        collision.Add<GreyClowdCollision>(c => c.greyClowd = clowd);
        Scene.Touch(collision, script.Player());
        Assert.True(anim.GetBool("Failed"));
        Assert.True(body.velocity.x < 0);
        Assert.True(body.velocity.y < 0);
        // The kick lasts a while: the elephant still moves left after 10 steps, and Failed is
        // cleared by step 55 with no heart lost. One step later the right input that is still held
        // drives it right again.
        Host.Step(10);
        Assert.True(body.velocity.x < 0);
        Host.Step(45);
        Assert.False(anim.GetBool("Failed"));
        Assert.True(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Host.Step();
        Assert.True(body.velocity.x > 0);
    }

    [Fact]
    public void CaughtItLosesAHeartAndIsRecoveredItThrowsBombsAndLandsAtTheEnd()
    {
        FlyingElephant elephant = Elephant();
        Scene.Panel();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 3);
        GameObject enemy = Scene.Make("Enemy", null, "Enemy", 2, 0);
        enemy.AddComponent<FixedEnemy>().catchNotKick = true;
        // A catching enemy, unlike a kicking one, costs the fourth heart. Boom shows by step 36
        // and is gone by step 135, when the elephant stands at the recovery point (-5, 3).
        Scene.Touch(enemy, elephant.Player());
        Assert.False(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Host.Step(36);
        Assert.NotNull(GameObject.Find("boom"));
        Host.Step(99);
        Assert.Null(GameObject.Find("boom"));
        Assert.Equal(-5f, elephant.transform.position.x);
        Assert.Equal(3f, elephant.transform.position.y);

        // The thrown bomb appears as CheeseBomb(Clone) moving right. TigerThrowCheese shows during
        // the throw and is gone 13 steps later.
        elephant.ThrowCheeseBomb();
        Assert.NotNull(GameObject.Find("TigerThrowCheese"));
        Assert.True(GameObject.Find("CheeseBomb(Clone)").GetComponent<Rigidbody2D>().velocity.x > 0);
        Host.Step(13);
        Assert.Null(GameObject.Find("TigerThrowCheese"));

        GameObject tiger = Scene.Make("SittingTiger");
        GameObject standing = Scene.Make("Elephant", null, "Untagged", -3, 3);
        GameObject landing = Scene.Make("Landing");
        // The sitting tiger and the standing elephant start hidden. Touching the landing with the
        // flying elephant's own object, given a collider here, is expected to swap them in and
        // hide the flyer within 15 steps.
        landing.Add<MovingElephantControl>(m => { m.tiger = tiger; m.flyingElephant = elephant.gameObject; m.elephant = standing; });
        Assert.False(tiger.activeSelf);
        elephant.gameObject.AddComponent<BoxCollider2D>();
        Scene.Touch(landing, elephant.gameObject);
        Assert.False(elephant.DisableButtons());
        Host.Step(15);
        Assert.True(tiger.activeSelf);
        Assert.True(standing.activeSelf);
        Assert.False(elephant.gameObject.activeSelf);
    }
}
