/*
 * Plays whole matches in FraScene through the player and checks the GameManager's state, the shown
 * objects and the printed sound and scene lines. StartMatch must run first in each test: it starts
 * the scene and keeps the singleton GameManager and its player car in fields. Program.RunUntil
 * moves game time to a given second. Play feeds timed input lines and stops at its quit line.
 * Reloading a scene replaces the GameManager, so the kept fields then point at the destroyed one.
 */
using FMOD.Studio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTest : PlayerTest
{
    /// <summary>
    /// Set only by StartMatch.
    /// </summary>
    GameManager game;
    GameObject car;

    void StartMatch()
    {
        Start("FraScene");
        game = GameManager.singleton;
        car = game.player;
    }

    [Fact]
    public void MatchIsLostWhenTheTimerEndsThenCreditsAndANewMatchFollow()
    {
        StartMatch();
        // The match waits in Ready with a 100 second timer and starts between 2.9 and 3.1 s, so it
        // is lost by 103.2, about 100 s later.
        Program.RunUntil(2.9);
        Assert.Equal(matchMoment.Ready, game.match);
        Assert.Contains("Timer: 100", Printed);
        Program.RunUntil(3.1);
        Assert.Equal(matchMoment.Started, game.match);
        Program.RunUntil(103.2);
        Assert.Equal(matchMoment.Lose, game.match);
        Assert.True(game.lose.activeSelf);
        Assert.False(game.win.activeSelf);
        Assert.False(car.activeSelf);
        Assert.Single(Times("Sound event:/Radio stopped"));
        Assert.Single(Times("Sound event:/Match/Lose"));
        // Credits load between 109 and 109.2, about six seconds after the loss.
        Program.RunUntil(109);
        Assert.DoesNotContain("Credits", Printed);
        Program.RunUntil(109.2);
        Assert.Contains("Scene Credits loaded", Printed);

        // After Play and Skip in the credits a new match starts: the kept GameManager now compares
        // equal to null, and the new singleton is Ready.
        Play("120 click Play", "125 click Skip", "127 quit");
        Assert.True(game == null);
        Assert.Equal(matchMoment.Ready, GameManager.singleton.match);
        Assert.True(RadioSelector.Singleton.gameObject.activeInHierarchy);
    }

    [Fact]
    public void MatchIsWonWhenTheCarReachesTheChosenEndBlock()
    {
        StartMatch();
        Engine.Frame();
        var end = game.GetComponent<CityRandomizer>().GetEndModule();
        // The end block is either Road_End_North or Road_End_West. The car is first put 15 units
        // short on z of the other one, where atHome must stay false.
        var other = GameObject.Find(end.name == "Road_End_North" ? "Road_End_West" : "Road_End_North");
        car.transform.position = other.transform.position - new Vector3(0, 0, 15);
        Program.RunUntil(2);
        Assert.False(game.atHome);
        // At the same offset from the chosen end block, the match is won within a second.
        car.transform.position = end.transform.position - new Vector3(0, 0, 15);
        Program.RunUntil(3);
        Assert.True(game.atHome);
        Assert.Equal(matchMoment.Win, game.match);
        Assert.True(game.win.activeSelf);
        Assert.Single(Times("Sound event:/Match/Win"));
        // As with a loss, credits load about six seconds after the win.
        Program.RunUntil(9.2);
        Assert.Contains("Scene Credits loaded", Printed);
    }

    [Fact]
    public void RadioStationsSetTheMetersAndAFullSickMeterSbrats()
    {
        StartMatch();
        // Neutral status means a 0.3 input delay and an empty sboccometro.
        Program.RunUntil(4);
        Assert.Equal(driverStatus.Neutral, game.status);
        Assert.Equal(0.3f, game.inputs.InputDelay);
        Assert.Equal(0f, game.sboccometro);
        // One Fire1 press gives Sleep: the delay halves to 0.15, and the post-process floats
        // follow the two meters to two decimals.
        Play("4 press Fire1", "4.1 release Fire1", "6 quit");
        Assert.Equal(driverStatus.Sleep, game.status);
        Assert.Equal(0.025f, game.sonnometroSpeed);
        Assert.Equal(0.15f, game.inputs.InputDelay);
        Assert.Equal(game.sonnometro, game.postProcessMat.floats["_SleepAmount"], 2);
        Assert.Equal(game.sboccometro, game.postProcessMat.floats["_DrunkAmount"], 2);
        Play("6 press Fire1", "6.1 release Fire1", "8 quit");
        Assert.Equal(driverStatus.Sick, game.status);
        Assert.Equal(0.025f, game.sboccometroSpeed);

        // Just under full, the meter fills by 10 s: sbratto and FinalSbrat show and SbratLevel is
        // at 1.
        game.sboccometro = 0.999f;
        Program.RunUntil(10);
        Assert.True(game.sbratto.activeSelf);
        Assert.True(Find<Image>("FinalSbrat").gameObject.activeSelf);
        Assert.Equal(1f, Find<Image>("SbratLevel").fillAmount);
        // By 11.5 s the sbratto is over and the meter has dropped to 0..0.1, with one sound.
        Program.RunUntil(11.5);
        Assert.False(game.sbratto.activeSelf);
        Assert.False(GameObject.Find("FinalSbrat") != null);
        Assert.InRange(game.sboccometro, 0f, 0.1f);
        Assert.Single(Times("Sound event:/Driver/Sbratto"));
    }

    [Fact]
    public void SteeringReachesTheCarLateWithTheProblemAdded()
    {
        StartMatch();
        var controls = car.GetComponent<CarControlSystem>();
        car.transform.position = new Vector3(100, 0, 0);
        // Steering of 0.5 from 5 s has not turned the car by 5.25 s but has by 5.5 s.
        Play("5 axis Horizontal 0.5", "5.25 quit");
        Assert.Equal(0f, car.transform.eulerAngles.y);
        Program.RunUntil(5.5);
        Assert.InRange(car.transform.eulerAngles.y, 1f, 10f);
        // The problem is added to the steering: 0.5 + 0.3 = 0.8, to three decimals.
        controls.problem = 0.3f;
        Program.RunUntil(5.6);
        Assert.Equal(0.8f, controls.steer, 3);
    }

    [Fact]
    public void RadioStepsThroughTheStationsUnlessTheArmIsBusy()
    {
        StartMatch();
        var radio = RadioSelector.Singleton;
        var arm = Find<Animator>("RightArm");
        // Presses at 1, 3, 5 and 7 s step the station to 1, 2, 1, then 0. The FMOD "Radio
        // Selector" parameter follows RadioID, and each press sets one arm trigger.
        var stations = new[] { 1, 2, 1, 0 };
        for (int i = 0; i < stations.Length; i++)
        {
            Play($"{2 * i + 1} press Fire1", $"{2 * i + 1.1} release Fire1", $"{2 * i + 2.5} quit");
            Assert.Equal(stations[i], radio.RadioID);
            Assert.Equal(stations[i], EventInstance.playing[0].parameters["Radio Selector"]);
        }
        Assert.Equal(4, arm.triggers.Count);

        // While the radio is busy, a press still moves the station from 0 to 1 but sets no arm
        // trigger.
        arm.gameObject.SendMessage("RadioBusy");
        Play("11 press Fire1", "11.1 release Fire1", "12.5 quit");
        Assert.Equal(1, radio.RadioID);
        Assert.Equal(4, arm.triggers.Count);

        arm.gameObject.SendMessage("FreeRadio");
        // With the radio freed but the tablet busy, a press changes neither the station nor the
        // triggers.
        arm.gameObject.SendMessage("TabletBusy");
        Play("13 press Fire1", "13.1 release Fire1", "14.5 quit");
        Assert.Equal(1, radio.RadioID);
        Assert.Equal(4, arm.triggers.Count);
    }

    [Fact]
    public void Fire2OpensTheTabletUntilReleased()
    {
        StartMatch();
        var arm = Find<Animator>("RightArm");
        // Holding Fire2 sets the arm's Control bool and releasing it clears it.
        Play("1 press Fire2", "1.5 quit");
        Assert.True(arm.bools["Control"]);
        Play("2 release Fire2", "2.5 quit");
        Assert.False(arm.bools["Control"]);
        Assert.Contains("Tablet Opened", Printed);
    }
}
