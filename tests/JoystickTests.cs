// Tests of the virtual joystick.
using UnityEngine;
using Xunit;

public class JoystickTests
{
    /// <summary>
    /// Builds an Android scene in JOYSTICK mode with a camera, the tiger and a cursor sprite, then
    /// adds the joystick with the given mode. Scene.Add sets the fields while the object is
    /// inactive, so they are in place before the component wakes.
    /// </summary>
    static Joystick Stick(Joystick.MODE mode)
    {
        Scene.New();
        Application.platform = RuntimePlatform.Android;
        JoystickMode.mode = JoystickMode.MODE.JOYSTICK;
        Scene.Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        Scene.Tiger();
        Scene.Make("RecoveryPoint");
        GameObject cursor = Scene.Make("Cursor");
        cursor.AddComponent<SpriteRenderer>();
        return Scene.Make("Joystick").Add<Joystick>(j => { j.cursor = cursor; j.arrow = Scene.Make("Arrow"); j.mode = mode; });
    }

    /// <summary>
    /// Moves the pointer and runs one step, so each check after a Drag sees the joystick's reading
    /// for that position.
    /// </summary>
    static void Drag(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Host.Step();
    }

    [Fact]
    public void ADragGivesTheDirectionTheTigerWalksAndReleaseResets()
    {
        Joystick stick = Stick(Joystick.MODE.RUN);
        TigerControl tiger = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<TigerControl>();
        // One step before the press lets every component start up with no button held.
        Host.Step();
        Input.SetMouseButton(0, true);
        // The press begins at 400,300, and each later point is read as an offset from here.
        Drag(400, 300);
        Assert.True(stick.cursor.activeSelf);
        Drag(500, 300);
        Assert.Equal(1f, stick.GetH());
        Assert.True(stick.arrow.activeSelf);
        Host.Step();
        Assert.True(tiger.GetComponent<Rigidbody2D>().velocity.x > 0);
        Drag(400, 400);
        // Read from 400,300: (0,100) is up, (70,70) gives both axes, (20,0) is too short and gives
        // nothing, and (70,-70) in RUN keeps only the down part.
        Assert.Equal((0f, 1f), (stick.GetH(), stick.GetV()));
        Drag(470, 370);
        Assert.Equal((1f, 1f), (stick.GetH(), stick.GetV()));
        Drag(420, 300);
        Assert.Equal((0f, 0f), (stick.GetH(), stick.GetV()));
        Drag(470, 230);
        Assert.Equal((0f, -1f), (stick.GetH(), stick.GetV()));
        // A catch zeroes the reading even while the button is still held.
        tiger.Catched(new Vector3());
        Assert.Equal((0f, 0f), (stick.GetH(), stick.GetV()));
        Input.SetMouseButton(0, false);
        // After the release a drag gives nothing and the cursor is hidden.
        Drag(470, 230);
        Assert.Equal((0f, 0f), (stick.GetH(), stick.GetV()));
        Assert.False(stick.cursor.activeSelf);
    }

    /// <summary>
    /// Each row drags from 400,300 to x,y. ALL keeps both axes of (70,-70), LEFT_RIGHT drops a
    /// vertical drag, UP_DOWN drops a horizontal one, and in RUN a drag of 250 px straight up reads
    /// as nothing.
    /// </summary>
    [Theory]
    [InlineData(Joystick.MODE.ALL, 470, 230, 1, -1)]
    [InlineData(Joystick.MODE.LEFT_RIGHT, 400, 400, 0, 0)]
    [InlineData(Joystick.MODE.LEFT_RIGHT, 300, 300, -1, 0)]
    [InlineData(Joystick.MODE.UP_DOWN, 500, 300, 0, 0)]
    [InlineData(Joystick.MODE.UP_DOWN, 400, 200, 0, -1)]
    [InlineData(Joystick.MODE.RUN, 400, 550, 0, 0)]
    public void TheModeChoosesTheDirections(Joystick.MODE mode, float x, float y, float h, float v)
    {
        Joystick stick = Stick(mode);
        Host.Step();
        Input.SetMouseButton(0, true);
        Drag(400, 300);
        Drag(x, y);
        Assert.Equal((h, v), (stick.GetH(), stick.GetV()));
    }

    [Fact]
    public void OnPCAndInTheOtherModesTheJoystickIsOff()
    {
        Scene.New();
        Scene.Tiger();
        // Scene.New leaves the platform at WindowsPlayer and the mode at CURSOR. So the first
        // joystick turns itself off on PC, and the second turns itself off on Android in CURSOR
        // mode.
        Assert.False(Scene.Make("Joystick").Add<Joystick>(j => { j.cursor = Scene.Make("Cursor"); j.arrow = Scene.Make("Arrow"); }).gameObject.activeSelf);
        Application.platform = RuntimePlatform.Android;
        Assert.False(Scene.Make("Joystick").Add<Joystick>(j => { j.cursor = Scene.Make("Cursor"); j.arrow = Scene.Make("Arrow"); }).gameObject.activeSelf);
    }
}
