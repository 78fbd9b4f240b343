// Tests of the car.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests
{
    /// <summary>
    /// Runs the car through three stages in one scene: driving, a tube ride and a crash on its
    /// roof. Each stage asserts the state left by the previous one.
    /// </summary>
    [Fact]
    public void CarDrivesRidesATubeAndCrashedOnItsRoofComesBackAtTheRightRecoveryPoint()
    {
        Scene.New();
        Scene.Make("Wheel1").AddComponent<HingeJoint2D>();
        Scene.Make("Wheel2").AddComponent<HingeJoint2D>();
        ParticleSystem explosion = Scene.Make("Explosion").AddComponent<ParticleSystem>();
        GameObject carObject = Scene.Make("TigerCar", null, "PlayerScript");
        Rigidbody2D body = carObject.AddComponent<Rigidbody2D>();
        AudioSource audio = carObject.AddComponent<AudioSource>();
        Car car = carObject.Add<Car>(c =>
        {
            c.car2 = new AudioClip();
            // Recovery points lie at x -10, 5 and 20. After the roof crash the car is expected
            // back at x 5, the middle one, not at the first one in the list.
            c.recoveryPointList = new[] { Scene.Make("Recovery0", null, "Untagged", -10), Scene.Make("Recovery1", null, "Untagged", 5), Scene.Make("Recovery2", null, "Untagged", 20) };
        });
        Scene.Panel();

        Input.SetAxis("Horizontal", 1);
        Host.Step();
        Assert.Equal(car.maxSpeed, GameObject.Find("Wheel1").GetComponent<HingeJoint2D>().motor.motorSpeed);
        Assert.Same(car.car2, audio.clip);
        // Moving the playback position and stepping again checks that the engine sound is not
        // restarted every frame. The stub's Play would reset time to 0.
        audio.time = 0.5f;
        Host.Step();
        Assert.Equal(0.5f, audio.time);
        Input.SetAxis("Horizontal", 0);

        GameObject tube = Scene.Make("Tube", null, "Tube");
        tube.AddComponent<BoxCollider2D>();
        tube.AddComponent<Tube>().connectionPoint = Scene.Make("Connection", null, "Untagged", 10, 5);
        // Touching the tube hides the car while it rides. After 70 steps it is expected out at the
        // connection point (10, 5), at most half a unit further right, and moving right at speed
        // 2.
        Scene.Touch(carObject, tube);
        Assert.False(carObject.activeSelf);
        Host.Step(70);
        Assert.True(carObject.activeSelf);
        Assert.Equal(5f, carObject.transform.position.y);
        Assert.InRange(carObject.transform.position.x, 10f, 10.5f);
        Assert.Equal(2f, body.velocity.x);

        GameObject ground = Scene.Ground();
        // An upright landing on the ground must not explode. The same touch after turning the car
        // 180 degrees about z must start the explosion particles.
        Scene.Touch(carObject, ground);
        Assert.False(explosion.isPlaying);
        carObject.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        Scene.Touch(carObject, ground);
        Assert.True(explosion.isPlaying);
        Host.Step(160);
        Assert.True(carObject.activeSelf);
        Assert.Equal(5f, carObject.transform.position.x);
        // The hearts are the panel's HearthImage objects. The crash costs exactly one heart, the
        // fourth, while the third stays shown.
        Assert.False(GameObject.Find("HearthImage4").GetComponent<Image>().enabled);
        Assert.True(GameObject.Find("HearthImage3").GetComponent<Image>().enabled);
    }
}
