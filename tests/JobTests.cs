// One test a job (jobs 1-9 of ../shared/jobs.md), through the main scene as the example builds it and the frame call.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with no saved settings file.
    /// </summary>
    public JobTests()
    {
        File.Delete("PlayerPrefs.txt");
    }

    // Title blink timers left by earlier scenes would draw random numbers: clear them before the new scene starts
    static MainScene launch()
    {
        // The key for this throwaway one-second timer is taken as the highest in use. The loop
        // clears it along with every lower key.
        int lastKey = TimerController.setTimeout(1f, false, null);
        for (int key = 0; key <= lastKey; key++)
        { TimerController.clearTimeout(key); }
        return new MainScene();
    }

    // With this seed the first game at x 0 ends on a hit after 6.6 s, with a score of 3
    static MainScene startGame(MainScene scene)
    {
        // Seeding just before the start fixes every number the game draws; the 6.6 s and the score
        // of 3 depend on it.
        Random.InitState(11);
        scene.command("start");
        // On a fresh save, start opens the how-to-play panel first; nomore closes it so play
        // begins.
        scene.command("nomore");
        return scene;
    }

    static void playUntilHit(MainScene scene)
    {
        // Steps one second at a time and stops once the continue button shows. The seeded 6.6 s
        // game needs 7 steps, and 60 bounds the wait if no hit comes.
        for (int i = 0; i < 60 && !shown(scene, "continueButton"); i++)
        { scene.wait(1f); }
    }

    static bool shown(MainScene scene, string name)
    {
        // activeInHierarchy is false when the object or any parent is inactive, so anything under
        // a hidden panel counts as not shown.
        return scene.objects[name].activeInHierarchy;
    }

    static string printed(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter writer = new StringWriter();
        System.Console.SetOut(writer);
        // The finally restores the console even when an assertion inside the action throws, so
        // later output still reaches the real console.
        try { action(); }
        finally { System.Console.SetOut(console); }
        return writer.ToString();
    }

    static bool atColumnCentre(float x)
    {
        // Seven columns of width 57.14 span -200 to 200, and column i's centre is -200 + 57.14 ×
        // (i + 0.5). For example, i 0 gives -171.43; a position matches within 0.01.
        return Enumerable.Range(0, 7).Any(i => System.Math.Abs(x - (-200f + 57.14f * (i + 0.5f))) < 0.01f);
    }

    [Fact]
    public void launchShowsBlinkingTitleSavedBestAndSavedSoundButton()
    {
        // The first scene stores 42 as expert's best, the expert choice and sound off; the second
        // launch reads all three back.
        MainScene first = launch();
        first.mainController.expertBestScore = 42;
        first.command("expert");
        first.command("soundoff");

        MainScene scene = launch();
        Random.InitState(1);
        Color[] titleColours() => new[] { "titleTackImage", "titleTockImage", "titleBallImage" }.Select(name => scene.objects[name].GetComponent<Image>().color).ToArray();
        Color[] firstColours = titleColours();
        scene.wait(1f);

        Assert.True(shown(scene, "titlePanel"));
        // After one second the blink has repainted at least one of the three title images.
        Assert.NotEqual(firstColours, titleColours());
        Assert.Equal("42", scene.digits("bestScorePanel"));
        // With sound off, the button shown is the one that turns it back on.
        Assert.True(shown(scene, "soundOnButton"));
        Assert.False(shown(scene, "soundOffButton"));
    }

    [Fact]
    public void startShowsHowToPlayFirstUntilNoMoreIsChosen()
    {
        MainScene scene = launch();
        scene.command("start");
        Assert.True(shown(scene, "howToPlayPanel"));
        Assert.False(shown(scene, "touchPanel"));

        // ok closes the panel without saving the choice, so the next launch still shows it on
        // start.
        scene.command("ok");
        Assert.False(shown(scene, "howToPlayPanel"));
        Assert.True(shown(scene, "touchPanel") && shown(scene, "scorePanel") && shown(scene, "ballObject00"));
        Assert.Equal(0f, scene.objects["ballObject00"].GetComponent<RectTransform>().anchoredPosition.x);

        scene = launch();
        scene.command("start");
        Assert.True(shown(scene, "howToPlayPanel"));
        scene.command("nomore");
        Assert.True(shown(scene, "touchPanel"));

        // A third launch remembers nomore and goes straight to play.
        scene = launch();
        scene.command("start");
        Assert.False(shown(scene, "howToPlayPanel"));
        Assert.True(shown(scene, "touchPanel"));
    }

    [Fact]
    public void playRollsBlocksAtColumnCentresAndCountsRows()
    {
        MainScene scene = startGame(launch());
        scene.wait(2f);
        int earlierScore = int.Parse(scene.digits("scorePanel"));
        scene.wait(3f);

        Assert.True(int.Parse(scene.digits("scorePanel")) > earlierScore);
        Assert.NotEmpty(scene.blockPositions());
        // Beginner is the default here, and in it every block sits on a column centre.
        Assert.All(scene.blockPositions(), position => Assert.True(atColumnCentre(position.x)));
    }

    [Fact]
    public void eachPressAndReleaseMovesTheBallOneColumnWrappingAround()
    {
        MainScene scene = startGame(launch());
        string sounds = printed(() => {
            // Each step moves one column: the press goes from 0 to 57.14 and the release to
            // 114.28.
            scene.command("down");
            scene.wait(0.3f);
            Assert.Equal(57.14f, scene.mainBallController.ballPosX, 3);
            scene.command("up");
            scene.wait(0.3f);
            Assert.Equal(114.28f, scene.mainBallController.ballPosX, 3);
        });
        // A press and release with no wait between them give two more steps: 114.28 + 2 × 57.14 =
        // 228.56, past 200, so the ball wraps by 400 to -171.44. The check in each frame shows it
        // never leaves -200..200 on the way.
        scene.command("down");
        scene.command("up");
        for (int frame = 0; frame < 30; frame++)
        {
            scene.wait(MainScene.frameTime);
            Assert.InRange(scene.mainBallController.ballPosX, -200f, 200f);
        }

        Assert.Equal(228.56f - 400f, scene.mainBallController.ballPosX, 3);
        // Only the first pair was captured: the press plays tackSound, the release tockSound.
        Assert.Equal("sound: tackSound plays\nsound: tockSound plays\n", sounds.Replace("\r", ""));
    }

    [Fact]
    public void blockHitEndsTheGameWithNewRecordScore()
    {
        MainScene scene = startGame(launch());
        playUntilHit(scene);

        // On a fresh save this first game's score of 3 beats the best, so the new record panel
        // shows it.
        Assert.True(shown(scene, "continueButton"));
        Assert.False(shown(scene, "touchPanel"));
        Assert.True(shown(scene, "newRecordPanel"));
        Assert.Equal("3", scene.digits("scorePanel"));
        Assert.Equal("3", scene.digits("newRecordScorePanel"));
    }

    [Fact]
    public void continueSavesTheBestScoreAndBringsTheMenuBack()
    {
        MainScene scene = startGame(launch());
        playUntilHit(scene);
        // continue stores 3 as beginner's best, counts one game and returns to the menu. A fresh
        // launch then reads the 3 back from the saved settings.
        scene.command("continue");

        Assert.Equal(3, scene.mainController.beginnerBestScore);
        Assert.Equal("3", scene.digits("bestScorePanel"));
        Assert.True(shown(scene, "titlePanel") && shown(scene, "startButton") && shown(scene, "difficultyPanel"));
        Assert.False(shown(scene, "continueButton") || shown(scene, "newRecordPanel") || shown(scene, "scorePanel"));
        Assert.Equal(1, scene.mainController.gamePlayCount);
        Assert.Equal("3", launch().digits("bestScorePanel"));
    }

    [Fact]
    public void difficultyIsSavedSlidesAndChangesHowBlocksRoll()
    {
        MainScene scene = launch();
        scene.mainController.expertBestScore = 7;
        // The slide button sits at -115 for beginner and, once expert is chosen, reaches 0 within
        // 0.2 s.
        scene.wait(0.3f);
        Assert.Equal(-115f, scene.objects["slideButton"].GetComponent<RectTransform>().anchoredPosition.x, 2);
        scene.command("expert");
        scene.wait(0.2f);
        Assert.Equal(0f, scene.objects["slideButton"].GetComponent<RectTransform>().anchoredPosition.x, 2);

        scene = launch();
        // The relaunch comes up in expert, showing expert's best text and the 7 set on the first
        // scene.
        Assert.True(shown(scene, "expertBestText"));
        Assert.False(shown(scene, "beginnerBestText"));
        Assert.Equal("7", scene.digits("bestScorePanel"));
        startGame(scene).wait(1f);
        // Unlike beginner, expert and maniac each roll at least one block off the column centres
        // within a second.
        Assert.Contains(scene.blockPositions(), position => !atColumnCentre(position.x));

        scene = launch();
        scene.command("maniac");
        startGame(scene).wait(1f);
        Assert.Contains(scene.blockPositions(), position => !atColumnCentre(position.x));
    }

    [Fact]
    public void soundOffIsSavedSwapsTheButtonsAndSilencesTheGame()
    {
        MainScene scene = launch();
        Assert.True(shown(scene, "soundOffButton"));
        scene.command("soundoff");
        Assert.True(shown(scene, "soundOnButton"));
        Assert.False(shown(scene, "soundOffButton"));

        scene = launch();
        Assert.True(shown(scene, "soundOnButton"));
        // With sound saved off, nothing at all is printed over a whole game, not even the press's
        // tack.
        Assert.Equal("", printed(() => {
            startGame(scene);
            scene.command("down");
            playUntilHit(scene);
        }));
    }

    [Fact]
    public void videoAdPlaysBeforeTheGameAfterMoreThanNineGames()
    {
        MainScene scene = launch();
        // This game makes ten, more than nine, so the menu shows the watch-ads text after
        // continue.
        scene.mainController.gamePlayCount = 9;
        startGame(scene);
        playUntilHit(scene);
        scene.command("continue");
        Assert.True(shown(scene, "watchAdsText"));

        // start then shows the video ad, resets the count to 0 and goes straight into play.
        Assert.Contains("ad: video shown", printed(() => scene.command("start")));
        Assert.Equal(0, scene.mainController.gamePlayCount);
        Assert.True(shown(scene, "touchPanel"));
        Assert.False(shown(scene, "watchAdsText"));
    }
}
