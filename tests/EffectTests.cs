using DG.Tweening;
using UnityEngine;
using Xunit;

public class EffectTests : World
{
    [Fact]
    public void E1_LoopedEffectStopsAfterItsDuration()
    {
        GameObject go = Add("Effect", typeof(CFX_AutoStopLoopedEffect), typeof(CFX_Demo_Translate));
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        // The stop must fall between 2.4 and 2.6 seconds after start; these two runs bracket it.
        Run(2.4f);
        Assert.True(particles.isPlaying);
        Run(0.2f);
        Assert.False(particles.isPlaying);
        Assert.False(go.GetComponent<CFX_Demo_Translate>().enabled);
        particles.isPlaying = true;
        // Turning the object off and on must restart the countdown, so the same bracket holds a
        // second time.
        go.SetActive(false);
        go.SetActive(true);
        Run(2.4f);
        Assert.True(particles.isPlaying);
        Run(0.2f);
        Assert.False(particles.isPlaying);
    }

    [Fact]
    public void E2_LuminosityChangesByAPercentage()
    {
        Color color = new Color(0.5f, 0.25f, 1f, 0.3f);
        Color darker = ColorUtility.ChangeColorLuminosity(color, 20);
        Color lighter = ColorUtility.ChangeColorLuminosity(color, 20, true);
        // Twenty percent darker scales r, g and b by 0.8 (0.5 becomes 0.4) and lighter by 1.2,
        // leaving alpha alone; blue reaches 1.2, so no clamp at 1 is expected.
        Assert.Equal(new[] { 0.4f, 0.2f, 0.8f, 0.3f }, new[] { darker.r, darker.g, darker.b, darker.a });
        Assert.Equal(new[] { 0.6f, 0.3f, 1.2f, 0.3f }, new[] { lighter.r, lighter.g, lighter.b, lighter.a });
    }

    [Fact]
    public void E3_CubesGoAndComeBackForever()
    {
        Basics basics = SceneBuilder.Make("Basics", typeof(Basics)).GetComponent<Basics>();
        basics.cubeA = Add("CubeA").transform;
        basics.cubeB = Add("CubeB").transform;
        basics.cubeB.position = new Vector3(1, 0, 0);
        basics.gameObject.SetActive(true);
        for (int loop = 0; loop < 3; loop++)
        {
            // Each leg takes one second: cubeB moves by the same offset as cubeA, (-2, 2, 0), then
            // both return; three loops show the cycle repeats.
            Run(1);
            Near(new Vector3(-2, 2, 0), basics.cubeA.position);
            Near(new Vector3(-1, 2, 0), basics.cubeB.position);
            Run(1);
            Near(Vector3.zero, basics.cubeA.position);
            Near(new Vector3(1, 0, 0), basics.cubeB.position);
        }
    }

    [Fact]
    public void E4_SequenceRisesTurnsShrinksAndYoyos()
    {
        Sequences sequences = SceneBuilder.Make("Sequences", typeof(Sequences)).GetComponent<Sequences>();
        Transform target = sequences.target = Add("Target").transform;
        sequences.gameObject.SetActive(true);
        // At one second the rise to y 2 is done and the yaw reads 135, while x is still between 0
        // and 4.
        Run(1);
        Assert.Equal(2f, target.position.y, 3);
        Assert.Equal(135f, target.rotation.eulerAngles.y, 2);
        Assert.True(target.position.x > 0 && target.position.x < 4);
        Run(1);
        Near(new Vector3(4, 2, 0), target.position);
        Assert.Equal(0.2f, target.localScale.y, 3);
        // Two more seconds play everything back to the origin at full scale; the later run checks
        // it stays there with yaw back at 0.
        Run(2);
        Near(Vector3.zero, target.position);
        Assert.Equal(1f, target.localScale.y, 3);
        Run(4.5f);
        Near(Vector3.zero, target.position);
        Assert.Equal(0f, target.rotation.eulerAngles.y, 2);
    }
}
