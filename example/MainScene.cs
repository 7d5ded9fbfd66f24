// The host's part, as Unity's main scene file and event system would do it: the scene's objects, components,
// parents and which are shown at first; frames; clicks and touches; and a printout of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in a fixed order, then lets a host drive and read it. The constructor
/// clears the engine's scene, creates the controllers, gives each controller's public GameObject
/// and AudioSource fields a new object, and registers those objects by field name in objects, which
/// the later steps look up; a name not created by then throws KeyNotFoundException. It then adds
/// components, sets parents, hides the objects that start hidden, maps command words to handlers
/// and runs one frame.
/// </summary>
public class MainScene
{
    /// <summary>
    /// One frame is 1/60 s, about 0.0167 s, so wait(0.5) runs Math.Round(30) = 30 frames.
    /// </summary>
    public const float frameTime = 1f / 60f;

    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly MainController mainController;
    public readonly MainBallController mainBallController;
    /// <summary>
    /// Maps a command word to the object that must be shown for the command to act, and to the
    /// handler it then calls.
    /// </summary>
    readonly Dictionary<string, (string objectName, Action handler)> commands;

    public MainScene()
    {
        // This must come first, because each new GameObject registers itself in the engine's
        // current scene list; the reset also forgets which behaviours have had Start.
        Engine.newScene();
        // The controllers' own objects are not entered in objects, so command and screen cannot
        // reach them by name.
        mainController = new GameObject("MainController").AddComponent<MainController>();
        mainBallController = new GameObject("MainBallController").AddComponent<MainBallController>();
        mainController.mainBallController = mainBallController;
        mainController.blockRowController = new GameObject("BlockRowController").AddComponent<BlockRowController>();
        mainController.backgroundImageController = new GameObject("BackgroundImageController").AddComponent<BackgroundImageController>();
        new GameObject("TimerController").AddComponent<TimerController>();

        // An object for every public GameObject and AudioSource field, named after its field
        foreach (MonoBehaviour script in new MonoBehaviour[] { mainController, mainBallController, mainController.blockRowController, mainController.backgroundImageController })
        {
            // DeclaredOnly skips inherited fields. If two scripts declare a field of the same
            // name, objects keeps only the later object, while each script keeps its own.
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(GameObject))
                { field.SetValue(script, create(field.Name, null)); }
                else if (field.FieldType == typeof(AudioSource))
                { field.SetValue(script, create(field.Name, null).AddComponent<AudioSource>()); }
            }
        }
        for (int i = 0; i < 4; i++)
        { mainBallController.rollingBallSpriteList.Add(new Sprite { name = "ball_" + i }); }

        // Range(0, 7) adds bgImageObject00 to bgImageObject06. An Image also keeps an object out
        // of screen's shown list.
        foreach (string name in new[] { "titleTackImage", "titleTockImage", "titleBallImage", "ballObject00", "ballObject01", "blockPrefab" }.Concat(Enumerable.Range(0, 7).Select(i => "bgImageObject0" + i)))
        { objects[name].AddComponent<Image>(); }
        foreach (string name in new[] { "slideButton", "scorePanel", "ballObject00", "ballObject01", "blockPrefab" })
        { objects[name].AddComponent<TransformController>(); }

        // With these parents, hiding a panel also hides its children, since activeInHierarchy
        // checks every parent.
        foreach (string name in new[] { "titleTackImage", "titleTockImage", "titleBallImage" })
        { objects[name].transform.SetParent(objects["titlePanel"].transform); }
        foreach (string name in new[] { "slideButton", "beginnerBestText", "expertBestText", "maniacBestText" })
        { objects[name].transform.SetParent(objects["difficultyPanel"].transform); }
        objects["newRecordScorePanel"].transform.SetParent(objects["newRecordPanel"].transform);
        // These buttons are not controller fields, so they are created here, after their panel is
        // already in objects.
        foreach (string name in new[] { "beginnerButton", "expertButton", "maniacButton" })
        { create(name, "difficultyPanel"); }
        create("okButton", "howToPlayPanel");
        create("noMoreButton", "howToPlayPanel");

        // Hiding howToPlayPanel also hides okButton and noMoreButton, so ok and nomore do nothing
        // until the panel is shown.
        foreach (string name in new[] { "scorePanel", "touchPanel", "continueButton", "newRecordPanel", "howToPlayPanel", "watchAdsText", "ballObject00", "ballObject01" })
        { objects[name].SetActive(false); }

        commands = new Dictionary<string, (string, Action)> {
            ["start"] = ("startButton", mainController.startBtnClicked),
            ["ok"] = ("okButton", mainController.howToPlayOkBtnClicked),
            ["nomore"] = ("noMoreButton", mainController.howToPlayNoMoreBtnClicked),
            ["down"] = ("touchPanel", mainController.handlePointerDown),
            ["up"] = ("touchPanel", mainController.handlePointerUp),
            ["continue"] = ("continueButton", mainController.continueBtnClicked),
            ["beginner"] = ("beginnerButton", mainController.beginnerBtnClicked),
            ["expert"] = ("expertButton", mainController.expertBtnClicked),
            ["maniac"] = ("maniacButton", mainController.maniacBtnClicked),
            ["soundon"] = ("soundOnButton", mainController.soundOnBtnClicked),
            ["soundoff"] = ("soundOffButton", mainController.soundOffBtnClicked)
        };

        // Runs one frame before the first screen, giving every shown behaviour Start and then
        // Update.
        Engine.runFrame(frameTime);
    }

    /// <summary>
    /// Replaces any earlier object of the same name in objects. parentName must already be there.
    /// </summary>
    GameObject create(string name, string parentName)
    {
        GameObject gameObject = new GameObject(name);
        if (parentName != null)
        { gameObject.transform.SetParent(objects[parentName].transform); }
        objects[name] = gameObject;
        return gameObject;
    }

    public const string commandNames = "start, ok, nomore, down, up, continue, beginner, expert, maniac, soundon, soundoff, wait S";

    // The click or touch on that object; nothing happens when it is not shown. False for an unknown command.
    public bool command(string name)
    {
        if (!commands.TryGetValue(name, out var command))
        { return false; }
        // The shown check happens at call time. A known command on a hidden object still returns
        // true, so only an unknown word gives false.
        if (objects[command.objectName].activeInHierarchy)
        { command.handler(); }
        return true;
    }

    public void wait(float seconds)
    {
        // The bound is recomputed on each pass. A wait shorter than half a frame, or a negative
        // one, runs no frame.
        for (int i = 0; i < Math.Round(seconds / frameTime); i++)
        { Engine.runFrame(frameTime); }
    }

    // The shown objects under that parent
    public IEnumerable<GameObject> shownChildren(string parentName)
    {
        // Scans the whole scene list, not objects, so clones made by Instantiate count too. Only
        // direct children match.
        return Engine.sceneObjects.Where(o => o.transform.parent == objects[parentName].transform && o.activeInHierarchy);
    }

    // The characters a display shows, read from its sprites' names, left to right
    public string digits(string panelName)
    {
        // For example, children at x 40, 0 and 20 are read in the order 0, 20, 40. A sprite named
        // ball_3 gives '3'. A child without an Image or a sprite throws NullReferenceException.
        return string.Concat(shownChildren(panelName)
            .OrderBy(o => o.GetComponent<RectTransform>().anchoredPosition.x)
            .Select(o => o.GetComponent<Image>().sprite.name.EndsWith("dot") ? '.' : o.GetComponent<Image>().sprite.name.Last()));
    }

    public List<Vector2> blockPositions()
    {
        return shownChildren("blockParent").Select(o => o.GetComponent<RectTransform>().anchoredPosition).ToList();
    }

    public string screen()
    {
        // Each channel is scaled to 0–255 and written as two hex digits. For r 1, g 0.5, b 0 this
        // gives 255, 128 (Math.Round takes 127.5 to the even value) and 0, so FF8000.
        string colours = string.Join(" ", new[] { "titleTackImage", "titleTockImage", "titleBallImage", "ballObject00", "bgImageObject00", "bgImageObject01" }.Select(name => {
            Color c = objects[name].GetComponent<Image>().color;
            return name + " " + ((int)Math.Round(c.r * 255)).ToString("X2") + ((int)Math.Round(c.g * 255)).ToString("X2") + ((int)Math.Round(c.b * 255)).ToString("X2");
        }));
        // Names appear in dictionary order. Ball x follows ballObject00's own flag, not its
        // parents.
        return "shown: " + string.Join(" ", objects.Where(o => o.Value.activeInHierarchy && o.Value.GetComponent<Image>() == null && o.Value.GetComponent<AudioSource>() == null).Select(o => o.Key)) + "\n"
            + "score: " + digits("scorePanel") + " | best: " + digits("bestScorePanel") + " | new record: " + digits("newRecordScorePanel") + "\n"
            + "ball x: " + (objects["ballObject00"].activeSelf ? format(mainBallController.ballPosX) : "hidden")
            + " | slide x: " + format(objects["slideButton"].GetComponent<RectTransform>().anchoredPosition.x) + "\n"
            + "blocks:" + string.Concat(blockPositions().Select(p => " (" + format(p.x) + ", " + format(p.y) + ")")) + "\n"
            + "colours: " + colours;
    }

    static string format(float value)
    {
        // Gives two decimals with a point in any locale: 3.14159 prints 3.14.
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
