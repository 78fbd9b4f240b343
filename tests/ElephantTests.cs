// Job 5: the flying elephant and the grey clouds.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ElephantTests
{
    [Fact]
    public void ElephantFliesAndAGreyCloudThrowsItBackWithoutLosingAHeart()
    {
        Scene.New();
        Scene.Make("boom");
        Scene.Make("Tiger");
        Scene.Make("TigerThrowCheese");
        GameObject elephant = Scene.Make("FlyingElephant", null, "PlayerScript");
        Rigidbody2D body = elephant.AddComponent<Rigidbody2D>();
        Animator anim = elephant.AddComponent<Animator>();
        elephant.AddComponent<AudioSource>();
        Scene.Make("Body", elephant, "Player").AddComponent<BoxCollider2D>();
        FlyingElephant script = elephant.Add<FlyingElephant>();
        Scene.Panel();
        Assert.Null(GameObject.Find("boom"));

        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Host.Step(10);
        Assert.True(elephant.transform.position.x > 0.5f);
        Assert.True(elephant.transform.position.y > 0.5f);

        GameObject cloud = Scene.Make("GreyClowd", null, "Untagged", 3, 5);
        GreyClowd clowd = cloud.AddComponent<GreyClowd>();
        GameObject collision = Scene.Make("Collision", cloud);
        collision.Add<GreyClowdCollision>(c => c.greyClowd = clowd);
        Scene.Touch(collision, script.Player());
        Assert.True(anim.GetBool("Failed"));
        Assert.True(body.velocity.x < 0);
        Assert.True(body.velocity.y < 0);
        Host.Step(10);
        Assert.True(body.velocity.x < 0);
        Host.Step(45);
        Assert.False(anim.GetBool("Failed"));
        Assert.True(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Host.Step();
        Assert.True(body.velocity.x > 0);
    }
}
