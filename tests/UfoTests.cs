// Tests of the ufo.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds a space scene by hand, wires one prefab into each spawn slot of a Ufo, then steers it
/// with input and checks flight, shooting, asteroid splitting, enemy explosions, losing a heart
/// with a setback and landing on the moon. Prefab gives tagged objects bodies and colliders so
/// touches and velocities can be checked. Assertions are made in sequence on the same ufo, so each
/// stage depends on the state the one before it left.
/// </summary>
public class UfoTests
{
    /// <summary>
    /// Each spawned object needs its tag, a Rigidbody2D and a BoxCollider2D so the tests can find
    /// it by tag, read its velocity and touch it.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    [Fact]
    public void UfoFliesFiresSplitsAndExplodesEnemiesIsSetBackAndLandsOnTheMoon()
    {
        Scene.New();
        Scene.Make("Fire").AddComponent<ParticleSystem>();
        Scene.Make("PositionText").AddComponent<Text>();
        Scene.Make("RecoveryPoint");
        GameObject astroid = Prefab("Astroid", "Enemy");
        astroid.AddComponent<Astroid>();
        GameObject enemy = Prefab("EnemyUfo", "Enemy");
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<EnemyUfo>().explosion = Host.Prefab("Explosion");
        enemy.GetComponent<EnemyUfo>().explosion.AddComponent<ParticleSystem>();
        enemy.GetComponent<EnemyUfo>().laserBomb = Prefab("LaserEnemy", "LaserEnemy");
        GameObject coin = Prefab("Coin", "Coin");
        GameObject moon = Scene.Make("Moon", null, "Untagged", 1000);
        GameObject ufoObject = Scene.Make("TigerUfo", null, "PlayerScript");
        Rigidbody2D body = ufoObject.AddComponent<Rigidbody2D>();
        ufoObject.AddComponent<AudioSource>();
        GameObject ufoBody = Scene.Make("Body", ufoObject, "Player");
        ufoBody.AddComponent<BoxCollider2D>();
        Ufo ufo = ufoObject.Add<Ufo>(u =>
        {
            // Filling every slot with the same prefab makes any spawn choice produce the tags and
            // names the assertions look for.
            u.Astroid1 = u.Astroid2 = u.Astroid3 = u.Astroid4 = astroid;
            u.EnemyUfo1 = u.EnemyUfo2 = u.EnemyUfo3 = enemy;
            u.Cheese1 = u.Cheese2 = coin;
            u.laserBomb = Prefab("Laser", "LaserTiger");
            u.moon = moon;
            u.explosion = enemy.GetComponent<EnemyUfo>().explosion;
            u.backgroungSpace = Scene.Make("Space");
        });
        Scene.Panel();
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));

        Input.SetAxis("Vertical", 1);
        Host.Step(10);
        Assert.True(body.velocity.y > 0);
        // Vertical input alone still gives a positive x velocity, so the ufo is expected to move
        // forward by itself.
        Assert.True(body.velocity.x > 0);
        Input.SetAxis("Vertical", -1);
        Host.Step(10);
        Assert.True(body.velocity.y < 0);
        Input.SetAxis("Vertical", 0);

        Input.PressKey(KeyCode.LeftControl);
        Host.Step();
        GameObject shot = GameObject.FindGameObjectWithTag("LaserTiger");
        Assert.Equal(ufo.laserSpeedX, shot.GetComponent<Rigidbody2D>().velocity.x);
        GameObject rock = Object.Instantiate(astroid, new Vector3(5, 0, 0), Quaternion.identity);
        Scene.Touch(rock, shot);
        Host.Step();
        Assert.True(shot == null);
        // The count keeps only Astroid-named enemies at scale 0.8, so full-size asteroids are
        // ignored; one hit must leave exactly two pieces.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Count(o => o.name.StartsWith("Astroid") && o.transform.localScale.x == 0.8f));

        ufo.ButtonLaser();
        GameObject foe = Object.Instantiate(enemy, new Vector3(5, 0, 0), Quaternion.identity);
        Scene.Touch(foe, GameObject.FindGameObjectWithTag("LaserTiger"));
        // The enemy is expected to be destroyed within 26 steps, leaving an Explosion clone
        // behind.
        Host.Step(26);
        Assert.True(foe == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        // With difficulty 1, a hit costs heart 4 and after 101 steps sets the ufo 30 units back,
        // compared to 3 decimals.
        Cheese.gameDifficulty = 1;
        float x = ufoObject.transform.position.x;
        Scene.Touch(Object.Instantiate(astroid), ufoBody);
        Assert.False(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Host.Step(101);
        Assert.Equal(x - 30, ufoObject.transform.position.x, 3);

        // With the moon 25 units ahead, 1300 steps should end with the ufo turned to 180 degrees,
        // Level saved as 9 and MainMap loaded.
        moon.transform.position = new Vector3(ufoObject.transform.position.x + 25, 0, 0);
        Host.Step(1300);
        Assert.Equal(180f, ufoObject.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(9, PlayerPrefs.GetInt("Level"));
        Assert.Equal("MainMap", Application.loadedLevelName);
    }
}
