/*
 * Starts each scene on its own and checks its timing through printed lines: the menu timeline,
 * quitting, the intro video, the loading bar, the credits, and the Skip and PlayAgain buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class ScenesTest : PlayerTest
{
    [Fact]
    public void MainMenuPausesItsTimelineThenPlaysTheIntro()
    {
        Start("MainMenu");
        var director = Find<PlayableDirector>("MainMenu");
        // The menu timeline is paused by 7 s until Continue. Play at 8 s loads IntroScene between
        // 11.9 and 12.1 s.
        Program.RunUntil(7);
        Assert.False(director.playing);
        Play("7 click Continue");
        Assert.True(director.playing);
        Play("8 click Play", "11.9 quit");
        Assert.DoesNotContain("IntroScene", Printed);
        Program.RunUntil(12.1);
        Assert.Contains("Sound event:/Music/Menu", Printed);
        Assert.Contains("Sound event:/Menu/Play", Printed);
        Assert.Contains("Scene IntroScene loaded", Printed);
    }

    [Fact]
    public void QuitDuringTheOpeningKeepsTheTimelinePlayingThenQuits()
    {
        Start("MainMenu");
        var director = Find<PlayableDirector>("MainMenu");
        // Quit at 3 s does not stop the playing timeline at once. The application quits at about 7
        // s, before the 10 s quit line.
        Play("3 click Quit", "6.9 quit");
        Assert.True(director.playing);
        Assert.False(Application.quit);
        Play("10 quit");
        Assert.True(Application.quit);
        Assert.Contains("Sound event:/Menu/Quit", Printed);
        Assert.InRange(Engine.realtime, 6.9, 7.1);
    }

    [Fact]
    public void IntroLoadsTheLoadingSceneOnceTheVideoEnds()
    {
        Start("IntroScene");
        // The intro stops all bus events and loads LoadingScene once, between 11.9 and 12.2 s.
        Program.RunUntil(11.9);
        Assert.Contains("Bus Bus:/ stops all events", Printed);
        Assert.DoesNotContain("LoadingScene", Printed);
        Program.RunUntil(12.2);
        Assert.Single(Times("Scene LoadingScene loaded"));
    }

    [Fact]
    public void LoadingBarFillsThenTheMatchLoads()
    {
        Start("LoadingScene");
        var bar = Find<Image>("LoadingBar");
        // The bar reads 0.25 after one frame, and after two it is full with FraScene loaded.
        Engine.Frame();
        Assert.Equal(0.25f, bar.fillAmount);
        Engine.Frame();
        Assert.Equal(1f, bar.fillAmount);
        Assert.Contains("Scene FraScene loaded", Printed);
    }

    [Fact]
    public void CreditsPlayTheEndSongThenGoBackToTheMenu()
    {
        Start("Credits");
        Program.RunUntil(10.1);
        // The credits song starts every 2 s from 0.02 s, five times, before the return to
        // MainMenu.
        Assert.Equal(new[] { 0.02, 2.02, 4.02, 6.02, 8.02 }, Times("Sound event:/Music/Credits"));
        Assert.Contains("Bus Bus:/ stops all events", Printed);
        Assert.Contains("Scene MainMenu loaded", Printed);
    }

    [Fact]
    public void SkipAndPlayAgainLoadTheirScenes()
    {
        Start("IntroScene");
        Play("1 click Skip", "1.1 quit");
        Assert.Contains("Scene LoadingScene loaded", Printed);

        Start("FraScene");
        var first = GameManager.singleton;
        // PlayAgain replaces the GameManager with a Ready one and leaves a single FMOD event
        // playing.
        Play("5 click PlayAgain", "5.1 quit");
        Assert.True(first == null);
        Assert.NotNull(GameManager.singleton);
        Assert.Equal(matchMoment.Ready, GameManager.singleton.match);
        Assert.Single(FMOD.Studio.EventInstance.playing);
    }
}
