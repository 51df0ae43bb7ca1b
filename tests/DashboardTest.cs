/*
 * Drives the FraScene car and checks that the dashboard follows it, that is its gauges, steering
 * wheel, GPS camera, minimap and light, and then that the arm points at the dashboard under the
 * mouse while the copied joints follow their sources.
 */
using UnityEngine;
using Xunit;

public class DashboardTest : PlayerTest
{
    [Fact]
    public void DashboardFollowsTheCar()
    {
        Start("FraScene");
        var car = GameManager.singleton.player;
        car.transform.position = new Vector3(100, 0, 0);
        var light = GameObject.Find("BoysLight");
        // The Horizontal axis is held at 1 from 1 s to 2.5 s, then centred, and the run stops at 3
        // s.
        Play("1 axis Horizontal 1", "2.5 axis Horizontal 0", "3 quit");
        Assert.Equal(60, Application.targetFrameRate);
        var needle = Find<Animator>("SpeedNeedle");
        Assert.Equal("Rotation", needle.state);
        Assert.InRange(needle.normalizedTime, 0.45f, 0.6f);
        Assert.Equal(0.5f, Find<Animator>("Gauges").normalizedTime);
        // The y here is a quaternion component, not an angle: below -0.1 it needs a half-angle
        // sine above 0.1, about 11.5 degrees of turn.
        Assert.True(GameObject.Find("SteeringWheel").transform.localRotation.y < -0.1f);
        float heading = car.transform.eulerAngles.y;
        Assert.InRange(heading, 10f, 180f);
        // The GPS camera's heading must match the car's to one decimal place.
        Assert.Equal(heading, GameObject.Find("GPSCam").transform.eulerAngles.y, 1);
        var minimap = GameObject.Find("Minimap").transform.position;
        // The minimap, dropped to the ground, must lie within 0.2 of the car.
        Assert.InRange((car.transform.position - new Vector3(minimap.x, 0, minimap.z)).magnitude, 0f, 0.2f);
        Assert.True(light.activeSelf);
        Program.RunUntil(3.5);
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void ArmPointsAtTheDashboardUnderTheMouseAndItsJointsFollow()
    {
        Start("FraScene");
        var pointing = Find<armDirection>("MainCamera");
        // At x = 960 the mouse is centred across the 1920-pixel camera and low on the screen.
        Play("1 mouse 960 300", "1.1 quit");
        Assert.Same(pointing.fingerTarget, pointing.rightArmCCDIK.solver.target);
        Assert.InRange((pointing.fingerTarget.position - GameObject.Find("Dashboard").transform.position).magnitude, 0f, 0.5f);
        Assert.Contains("aaa", Printed);

        var joint = GameObject.Find("Arm_Jnt").transform;
        joint.localRotation = Quaternion.Euler(40, 0, 0);
        var hand = GameObject.Find("L_Hand_Jnt").transform;
        hand.rotation = Quaternion.Euler(0, 30, 0);
        var shoulder = GameObject.Find("L_Shoulder_Jnt").transform;
        shoulder.localPosition = new Vector3(-0.5f, 0.1f, 0);
        Engine.Frame();
        // Arm_Jnt_75 must take a quarter of Arm_Jnt's x component, to four decimal places.
        Assert.Equal(joint.localRotation.x / 4, GameObject.Find("Arm_Jnt_75").transform.localRotation.x, 4);
        Assert.Equal(hand.rotation.y, GameObject.Find("L_Hand").transform.rotation.y, 4);
        Assert.Equal(shoulder.position.ToString(), GameObject.Find("L_Shoulder").transform.position.ToString());
    }
}
