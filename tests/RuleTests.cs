// The rules the jobs rest on, through the scripts themselves, run by the stand-in's frame call; and jobs 10 and 11.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void timerFiresOnceRepeatsClearsAndCallsAtOnceWithoutInterval()
    {
        Engine.newScene();
        new GameObject("TimerController").AddComponent<TimerController>();
        int oneShotCount = 0, repeatCount = 0, atOnceCount = 0;
        TimerController.setTimeout(0.1f, false, () => oneShotCount++);
        int repeatKey = TimerController.setTimeout(0.1f, true, () => repeatCount++);

        // At 0.05 s neither 0.1 s timer is due, and at 0.11 both fire once. At 0.16 nothing fires,
        // and at 0.22 only the repeating one fires again.
        Engine.runFrame(0.05f);
        Assert.Equal((0, 0), (oneShotCount, repeatCount));
        Engine.runFrame(0.06f);
        Assert.Equal((1, 1), (oneShotCount, repeatCount));
        Engine.runFrame(0.05f);
        Assert.Equal((1, 1), (oneShotCount, repeatCount));
        Engine.runFrame(0.06f);
        Assert.Equal((1, 2), (oneShotCount, repeatCount));

        // Once its key is cleared the repeat stops, and a further 0.11 s fires nothing.
        TimerController.clearTimeout(repeatKey);
        Engine.runFrame(0.11f);
        Assert.Equal((1, 2), (oneShotCount, repeatCount));

        // An interval of 0 runs the callback at once and returns -1 instead of a key.
        Assert.Equal(-1, TimerController.setTimeout(0f, false, () => atOnceCount++));
        Assert.Equal(1, atOnceCount);
    }

    [Fact]
    public void stringDisplayerAlignsSkipsUnknownCharactersAndReturnsWidth()
    {
        Engine.newScene();
        GameObject panel = new GameObject("panel");
        StringDisplayer displayer = new StringDisplayer(panel);
        displayer.loadCharImages(1);
        // The panel's active children, from left to right.
        List<RectTransform> shownChars() => Engine.sceneObjects.Where(o => o.transform.parent == panel.transform && o.activeSelf)
            .Select(o => o.GetComponent<RectTransform>()).OrderBy(t => t.anchoredPosition.x).ToList();

        // "10" at font height 100: widths 65 and 74, each counted at 0.8
        Assert.Equal(111.2f, displayer.displayIntNumber(10, 100f, TextDirection.left), 3);
        // The three placements show that each x is a character's centre. With left, the text ends
        // at 0, so the first centre is -111.2 + 52 / 2 = -85.2. With center it starts at -55.6,
        // giving -29.6. With right it starts at 0, giving 26.
        Assert.Equal(-85.2f, shownChars()[0].anchoredPosition.x, 3);
        displayer.displayIntNumber(10, 100f, TextDirection.center);
        Assert.Equal(-29.6f, shownChars()[0].anchoredPosition.x, 3);
        displayer.displayIntNumber(10, 100f, TextDirection.right);
        Assert.Equal(26f, shownChars()[0].anchoredPosition.x, 3);
        // After three redraws only two characters are shown, so earlier ones were hidden or reused
        // rather than piled up.
        Assert.Equal(2, shownChars().Count);

        // '-' has no sprite: skipped, and not counted in the width
        Assert.Equal(55.2f, displayer.displayIntNumber(-5, 100f, TextDirection.right), 3);
        // Only the 5 is shown, and its width alone, 69 × 0.8 = 55.2, is what is returned.
        GameObject shownChar = shownChars().Single().gameObject;
        Assert.Equal("digit_w_5", shownChar.GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// Builds a fresh scene and a BlockRowController with a parent for its blocks and a prefab
    /// carrying a TransformController.
    /// </summary>
    static BlockRowController newBlockRowController()
    {
        Engine.newScene();
        BlockRowController blockRowCtrl = new GameObject("BlockRowController").AddComponent<BlockRowController>();
        blockRowCtrl.blockParent = new GameObject("blockParent");
        blockRowCtrl.blockPrefab = new GameObject("blockPrefab");
        blockRowCtrl.blockPrefab.AddComponent<TransformController>();
        return blockRowCtrl;
    }

    [Fact]
    public void instantMoveStopsARunningAnimatedMove()
    {
        Engine.newScene();
        TransformController mover = new GameObject("mover").AddComponent<TransformController>();
        // After 0.1 s the 0.2 s move toward 100 is half done. The instant move to -50 must cancel
        // it, or the next frame would carry the mover away from -50.
        mover.setPosition(100f, 0f, 0.2f);
        Engine.runFrame(0.1f);
        mover.setPosition(-50f, 0f, 0f);
        Engine.runFrame(0.1f);
        Assert.Equal(-50f, mover.getPosition().x);
    }

    [Fact]
    public void oneBlockRowCollidesBesideAndAboveButNotJustClear()
    {
        OneBlockRow row = new OneBlockRow(newBlockRowController(), 1, new HashSet<int> { 3 });
        row.drawBlocks(0f);    // one block at column 3 (x -0.01), y 180

        // The centre gap is 47 + 0.01 = 47.01, inside 27.57 + 20 = 47.57.
        Assert.True(row.isBallCollide(47f, 180f, 20f));     // beside: half width 27.57 + radius 20
        Assert.True(row.isBallCollide(43f, 205.29f, 20f));  // above by 12 past the half height: 27.57 + sqrt(20² - 12²)
        // The gap of 44.01 passes 27.57 + 16 = 43.57, while 43.01 fell inside it.
        Assert.False(row.isBallCollide(44f, 205.29f, 20f)); // just clear of it
    }

    [Fact]
    public void drawBlocksShowsOnlyRowsOnScreenAndReusesPooledBlocks()
    {
        BlockRowController blockRowCtrl = newBlockRowController();
        // Every child of the block parent, shown or hidden, so this counts the whole pool.
        List<GameObject> blocks() => Engine.sceneObjects.Where(o => o.transform.parent == blockRowCtrl.blockParent.transform).ToList();

        blockRowCtrl.drawBlocks(BlockMoveType.normal, 0f);
        int firstShownCount = blocks().Count(o => o.activeSelf);
        blockRowCtrl.drawBlocks(BlockMoveType.normal, 3000f);
        List<GameObject> shownBlocks = blocks().Where(o => o.activeSelf).ToList();

        Assert.NotEmpty(shownBlocks);
        // On screen now: rows 13 (y -660) to 20 (y 600), each 180 apart
        Assert.All(shownBlocks, o => {
            // Row r sits at r × 180 - 3000, so row 13 is at -660 and row 20 at 600. A whole-number
            // index means the block lies exactly on a row.
            float rowIndex = (o.GetComponent<RectTransform>().anchoredPosition.y + 3000f) / 180f;
            Assert.InRange(rowIndex, 13f, 20f);
            Assert.Equal(System.Math.Round(rowIndex), rowIndex, 3);
        });
        // The pool never grew past what the larger of the two draws needed, so hidden blocks were
        // reused.
        Assert.Equal(System.Math.Max(firstShownCount, shownBlocks.Count), blocks().Count);
    }

    [Fact]
    public void videosFailWhenNoAdIsReadyAndSucceedOnceInitialized()
    {
        // With no ad ready, each show reports failure through its message callback instead of
        // calling success.
        Advertisement.isInitialized = false;
        List<string> results = new List<string>();
        Assert.False(AdvertisementController.isRewardVideoReady());
        AdvertisementController.showRewardVideo(() => results.Add("success"), message => results.Add(message));
        AdvertisementController.showVideo(() => results.Add("success"), message => results.Add(message));

        AdvertisementController.initAdvertisement("ADS_GAME_ID_1", "ADS_GAME_ID_2");
        Assert.True(AdvertisementController.isRewardVideoReady());
        AdvertisementController.showRewardVideo(() => results.Add("success"), message => results.Add(message));
        AdvertisementController.showVideo(() => results.Add("success"), message => results.Add(message));

        // The order shows each callback ran within its own show call: both failures come first,
        // then both successes after initialization.
        Assert.Equal(new[] { "No Rewarded video available", "No video available", "success", "success" }, results);
    }

    [Fact]
    public void colourHelpersGivePastelsAndHueColours()
    {
        (double, double, double, double) rounded(Color c) => (System.Math.Round(c.r, 3), System.Math.Round(c.g, 3), System.Math.Round(c.b, 3), System.Math.Round(c.a, 3));
        Assert.Equal(25, ColorManager.pastelColorList.Count);
        Assert.Equal((1, 0.678, 0.773, 1), rounded(ColorManager.pastelColorList[0]));    // 255, 173, 197, 255
        // HSVToRGB gives (0.8, 0.08, 0.08) for hue 0 at saturation 0.9 and value 0.8, since p =
        // 0.8 × (1 - 0.9). Hue 0.5 lands in sector 3 with f 0, giving (p, V, V).
        Assert.Equal((0.8, 0.08, 0.08, 1), rounded(ColorManager.getColorFromHue(0f)));
        Assert.Equal((0.08, 0.8, 0.8, 1), rounded(ColorManager.getColorFromHue(0.5f)));
    }
}
