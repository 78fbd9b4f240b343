// Tests of enemies and hazards.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void FlyingEnemyTurnsAtItsPointsAtWallsAndAtEnemiesAndKicksTheTiger()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger(-2, 2);
        Scene.Panel();
        // The turning points lie at x 3 and -3. The enemy hides them at start, as the assert on
        // right shows.
        GameObject right = Scene.Make("Right", null, "Untagged", 3, 2);
        GameObject left = Scene.Make("Left", null, "Untagged", -3, 2);
        GameObject bird = Scene.Make("Bird", null, "Enemy", 0, 2);
        Rigidbody2D body = bird.AddComponent<Rigidbody2D>();
        bird.Add<FlyingEnemy>(e => { e.rightObj = right; e.leftObj = left; e.maxSpeed = 2; });
        Assert.False(right.activeSelf);

        // The bird starts flying right at maxSpeed 2. After 100 more steps it has turned at the
        // right point, overshooting by less than 0.1, and flies left at -2 with its sprite flipped
        // (negative scale x).
        Host.Step();
        Assert.Equal(2f, body.velocity.x);
        Host.Step(100);
        Assert.True(bird.transform.position.x < 3.1f);
        Assert.Equal(-2f, body.velocity.x);
        Assert.True(bird.transform.localScale.x < 0);

        // Moved back to the middle and touched by another Enemy-tagged object, the bird is
        // expected to turn right again.
        bird.transform.position = new Vector3(0, 2, 0);
        GameObject other = Scene.Make("Other", null, "Enemy");
        other.AddComponent<BoxCollider2D>();
        Scene.Touch(bird, other);
        Host.Step();
        Assert.True(bird.transform.localScale.x > 0);
        Assert.Equal(2f, body.velocity.x);
        // Zero velocity stands in for being stopped by a wall. The next step is expected to send
        // the bird the other way, to the left.
        body.velocity = new Vector2(0, 0); // a wall stops it
        Host.Step();
        Assert.True(body.velocity.x < 0);

        // A flying enemy kicks rather than catches: the tiger fails and is pushed left, but all
        // hearts stay shown.
        Scene.Touch(bird, tiger.Player());
        Assert.True(tiger.GetComponent<Animator>().GetBool("Failed"));
        Assert.True(tiger.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
    }

    [Fact]
    public void CrocoEatsTheTiger()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        GameObject croco = Scene.Make("Croco", null, "Enemy", 2, 0);
        croco.AddComponent<Rigidbody2D>();
        GameObject bite = Scene.Make("Bite", croco);
        croco.Add<Croco>(c => { c.crocoSwim = Scene.Make("Swim", croco); c.crocoBite = bite; });
        // Being eaten opens the bite, fails the tiger and costs the fourth heart. By step 101 the
        // bite is closed again and the tiger is back at the recovery point's x of -5.
        Scene.Touch(croco, tiger.Player());
        Assert.True(bite.activeSelf);
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        Assert.False(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Host.Step(101);
        Assert.False(bite.activeSelf);
        Assert.Equal(-5f, tiger.transform.position.x);
    }

    [Fact]
    public void JumpingEnemySitsJumpsFallsLandsAndTurnsAtItsRightPoint()
    {
        Scene.New();
        Scene.Tiger(-20, 0);
        Scene.Ground();
        GameObject frog = Scene.Make("Frog", null, "Enemy");
        Rigidbody2D body = frog.AddComponent<Rigidbody2D>();
        GameObject sit = Scene.Make("Sit", frog);
        GameObject jump = Scene.Make("Jump", frog);
        frog.Add<JumpingEnemy>(e =>
        {
            e.sit = sit;
            e.jump = jump;
            // The ground check sits 0.6 below the frog, and the mask has only the Ground layer's
            // bit set.
            e.monsterGroundCheck = Scene.Make("Check", frog, "Untagged", 0, -0.6f);
            e.groundCheckLayerMask = 1 << LayerMask.NameToLayer("Ground");
            e.rightObj = Scene.Make("Right", null, "Untagged", 1, 0);
            e.leftObj = Scene.Make("Left", null, "Untagged", -5, 0);
            e.JUMP_FORCE_UP = 100;
            e.JUMP_FORCE_FORWARD = 100;
        });
        // The frog sits for 25 or 26 steps. It is not yet jumping after 24 steps, but after 26 it
        // is in the air with forward speed 2 toward its right point.
        Host.Step(24);
        Assert.False(jump.activeSelf);
        Host.Step(2);
        Assert.True(jump.activeSelf);
        Assert.False(sit.activeSelf);
        Assert.Equal(2f, body.velocity.x);
        // the engine's part: gravity, then the ground stops it
        body.velocity = new Vector2(2, -1);
        Host.Step();
        body.velocity = new Vector2(0, 0);
        frog.transform.position = new Vector3(1.5f, 0, 0);
        Host.Step();
        // Having landed past its right point, the frog sits again facing left. After 26 more steps
        // it jumps left at -2.
        Assert.True(sit.activeSelf);
        Assert.True(frog.transform.localScale.x < 0);
        Host.Step(26);
        Assert.Equal(-2f, body.velocity.x);
    }

    [Fact]
    public void ShellfishOpensAfterASecondAndClosesAgain()
    {
        Scene.New();
        Scene.Tiger(-20, 0);
        GameObject shell = Scene.Make("Shellfish", null, "Enemy");
        BoxCollider2D closed = shell.AddComponent<BoxCollider2D>();
        CircleCollider2D closing = shell.AddComponent<CircleCollider2D>();
        closing.enabled = false;
        GameObject camembert = Scene.Make("Camembert", shell);
        camembert.SetActive(false);
        Shellfish shellfish = shell.Add<Shellfish>(s => s.Camembert = camembert);
        // The shell stays closed for about 50 steps. The camembert appears between steps 49 and
        // 51, and the box collider goes off once the shell is open.
        Host.Step(49);
        Assert.False(camembert.activeSelf);
        Host.Step(2);
        Assert.True(camembert.activeSelf);
        Assert.False(closed.enabled);
        // Closing is triggered from outside by clearing open. The circle collider is on while the
        // shell closes. Within 17 steps it is shut again, with the box collider back on and the
        // camembert hidden.
        shellfish.open = false;
        Host.Step();
        Assert.True(closing.enabled);
        Host.Step(16);
        Assert.True(closed.enabled);
        Assert.False(closing.enabled);
        Assert.False(camembert.activeSelf);
    }

    [Fact]
    public void SwimmingEnemySwimsUpAndDownBetweenItsPoints()
    {
        Scene.New();
        Scene.Tiger(-20, 0);
        GameObject fish = Scene.Make("Fish", null, "Enemy", 0, 0);
        Rigidbody2D body = fish.AddComponent<Rigidbody2D>();
        // The points lie above and below the fish at y 2 and -2. Their x of 5 is not followed,
        // since the fish keeps x 0, so only the points' heights matter.
        fish.Add<SwimmingEnemy>(e => { e.rightObj = Scene.Make("Up", null, "Untagged", 5, 2); e.leftObj = Scene.Make("Down", null, "Untagged", 5, -2); e.maxSpeed = 2; });
        Host.Step();
        // The fish starts downward at speed 2. It is moving up by step 61 and down again by step
        // 161.
        Assert.Equal(-2f, body.velocity.y);
        Host.Step(60);
        Assert.Equal(2f, body.velocity.y);
        Assert.Equal(0f, fish.transform.position.x);
        Host.Step(100);
        Assert.Equal(-2f, body.velocity.y);
    }

    [Fact]
    public void LaserDoorsLavaTubesAndEarthWormsAreDangerousOnlyWhileOn()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        GameObject laser = Scene.Make("LaserDoor");
        BoxCollider2D beam = laser.AddComponent<BoxCollider2D>();
        Animator anim = laser.AddComponent<Animator>();
        laser.AddComponent<LaserDoor>();
        Host.Step();
        // While the beam is off, a touch is harmless. The loop waits up to 300 steps for the beam
        // collider to switch on; the same touch then fails the tiger.
        Scene.Touch(laser, tiger.Player());
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);
        int steps = 0;
        for (; !beam.enabled && steps < 300; steps++)
        {
            Host.Step();
        }
        Assert.True(anim.GetBool("On"));
        Scene.Touch(laser, tiger.Player());
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        // The beam goes off again within 51 steps and is back on within 100 more.
        Host.Step(51);
        Assert.False(beam.enabled);
        Host.Step(100);
        Assert.True(beam.enabled);

        Scene.New();
        tiger = Scene.Tiger();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        ParticleSystem fire = Scene.Make("Fire").AddComponent<ParticleSystem>();
        ParticleSystem smoke = Scene.Make("Smoke").AddComponent<ParticleSystem>();
        GameObject lava = Scene.Make("LavaTube");
        lava.AddComponent<BoxCollider2D>();
        lava.Add<LavaTube>(l => { l.fire = fire.gameObject; l.smoke = smoke.gameObject; });
        // By step 251 only smoke plays, and a touch does no harm. After 100 more steps fire plays
        // and fireActive is set, so a touch fails the tiger. The fire stops within 50 steps.
        Host.Step(251);
        Assert.True(smoke.isPlaying);
        Scene.Touch(lava, tiger.Player());
        Assert.Equal(TigerControl.STATE.WALKING, tiger.state);
        Host.Step(100);
        Assert.True(fire.isPlaying);
        Assert.True(lava.GetComponent<LavaTube>().fireActive);
        Scene.Touch(lava, tiger.Player());
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);
        Host.Step(50);
        Assert.False(fire.isPlaying);

        GameObject wurm = Scene.Make("EarthWurm");
        BoxCollider2D bite = wurm.AddComponent<BoxCollider2D>();
        Animator wurmAnim = wurm.AddComponent<Animator>();
        EarthWurm earthWurm = wurm.AddComponent<EarthWurm>();
        // The bite collider starts off. The test allows the attack to begin anywhere from 148 to
        // 501 steps in, and expects it to end within 201 more. Setting dangerous by hand turns the
        // bite collider on at the next step.
        Host.Step();
        Assert.False(bite.enabled);
        for (steps = 0; !wurmAnim.GetBool("Attack") && steps < 510; steps++)
        {
            Host.Step();
        }
        Assert.InRange(steps, 148, 501);
        Host.Step(201);
        Assert.False(wurmAnim.GetBool("Attack"));
        earthWurm.dangerous = true;
        Host.Step();
        Assert.True(bite.enabled);
    }

    [Fact]
    public void FallingIceThrownStonesSawsAndCheeseBombs()
    {
        Scene.New();
        TigerControl tiger = Scene.Tiger();
        Scene.Panel();
        Scene.Make("RecoveryPoint", null, "Untagged", -5, 0);
        GameObject ice = Scene.Make("Ice", null, "Untagged", 2, 5);
        Rigidbody2D iceBody = ice.AddComponent<Rigidbody2D>();
        ice.AddComponent<AudioSource>();
        ice.AddComponent<FallingIce>();
        // The ice hangs kinematic while the tiger is at x 0. It drops, becoming non-kinematic,
        // once the tiger stands at x 3, near the ice at x 2.
        Host.Step();
        Assert.True(iceBody.isKinematic);
        tiger.transform.position = new Vector3(3, 0, 0);
        Host.Step();
        Assert.False(iceBody.isKinematic);
        Scene.Touch(ice, tiger.Player());
        Assert.Equal(TigerControl.STATE.FAILED, tiger.state);

        // Both throwers clone the same prefab. The prefab is an asset, which the stub's finds
        // skip, so only the clones are counted. After 251 steps Throw is set and the first clone
        // found is at the stone thrower's x of 7. Clones keep the Untagged tag, and two of them
        // exist once Throw clears.
        GameObject stone = Host.Prefab("Stone");
        Scene.Make("StoneThrower", null, "Untagged", 7, 1).AddComponent<StoneThrower>().stone = stone;
        GameObject kong = Scene.Make("RoboKong", null, "Untagged", 9, 1);
        kong.AddComponent<Animator>();
        kong.AddComponent<RoboKong>().stone = stone;
        Host.Step(251);
        Assert.True(kong.GetComponent<Animator>().GetBool("Throw"));
        Assert.Equal(7f, GameObject.Find("Stone(Clone)").transform.position.x);
        Host.Step(25);
        Assert.False(kong.GetComponent<Animator>().GetBool("Throw"));
        Assert.Equal(2, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Stone(Clone)").Length);

        GameObject enemy = Scene.Make("Enemy", null, "Enemy");
        enemy.AddComponent<BoxCollider2D>();
        GameObject saw = Scene.Make("Saw");
        saw.AddComponent<RollingSawDestroyer>();
        // The saw's touch removes the Enemy-tagged object. A destroyed object compares equal to
        // null, which is why the check uses == null after one step.
        Scene.Touch(saw, enemy);
        Host.Step();
        Assert.True(enemy == null);

        GameObject bomb = Scene.Make("CheeseBomb", null, "bomb");
        bomb.AddComponent<BoxCollider2D>();
        bomb.AddComponent<AudioSource>();
        ParticleSystem blast = bomb.AddComponent<ParticleSystem>();
        bomb.AddComponent<Bomb>();
        GameObject wall = Scene.Make("Wall", null, "Wall");
        wall.AddComponent<BoxCollider2D>();
        GameObject catcher = Scene.Make("Catcher", null, "Enemy");
        catcher.AddComponent<BoxCollider2D>();
        catcher.AddComponent<FixedEnemy>().catchNotKick = true;
        // A bomb that touches a wall and is then caught by a catching enemy explodes: its
        // particles and sound play. The wall and the catcher are gone after 11 steps, while the
        // bomb itself lasts until step 51.
        Scene.Touch(bomb, wall);
        Scene.Touch(catcher, bomb);
        Assert.True(blast.isPlaying);
        Assert.True(bomb.GetComponent<AudioSource>().isPlaying);
        Host.Step(11);
        Assert.True(wall == null);
        Assert.True(catcher == null);
        Assert.False(bomb == null);
        Host.Step(40);
        Assert.True(bomb == null);
    }
}
