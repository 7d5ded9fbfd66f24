/*
 * Draws numbers as rows of digit sprites under a parent UI object. loadCharImages must run first
 * to fill the character table from Resources. displayString then returns the previous glyph
 * objects to a pool, measures the supported characters, lays them out by alignment and returns the
 * total width. Glyph objects are reused from the pool rather than destroyed, so a displayer keeps
 * its objects for its lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Alignment is relative to the parent's origin: left ends the text there, center centres it on it,
/// and right starts it there.
/// </summary>
public enum TextDirection
{
    left,
    center,
    right
}

/// <summary>
/// Metrics are given for a 100-unit font height and scaled by fontHeight / 100. defaultX and
/// defaultY shift the glyph, as with the dot.
/// </summary>
public class CharSpriteInfo
{
    public Sprite charSprite;
    public float width;
    public float height;
    public float defaultX;
    public float defaultY;

    public CharSpriteInfo(string spriteUrl, float pWidth, float pHeight, float pDefaultX, float pDefaultY)
    {
        // The sprite is loaded when the info is built, which happens on every loadCharImages call.
        charSprite = Resources.Load<Sprite>(spriteUrl);
        width = pWidth;
        height = pHeight;
        defaultX = pDefaultX;
        defaultY = pDefaultY;
    }
}

public class StringDisplayer
{
    GameObject parentObject;

    /// <summary>
    /// Empty until loadCharImages runs, so displayString draws nothing before then.
    /// </summary>
    Dictionary<char, CharSpriteInfo> charSpriteDic = new Dictionary<char, CharSpriteInfo>();
    /// <summary>
    /// Inactive glyph objects waiting for reuse, taken from the end of the list.
    /// </summary>
    List<GameObject> imageObjPool = new List<GameObject>();
    /// <summary>
    /// Glyph objects currently shown; they go back to the pool on the next display.
    /// </summary>
    List<GameObject> displayedCharList = new List<GameObject>();


    /// <summary>
    /// Characters advance by 80% of their width while each image keeps its full width, so
    /// neighbours overlap.
    /// </summary>
    readonly float validWidthRatio = 0.8f;

    public StringDisplayer(GameObject pParentObject)
    {
        parentObject = pParentObject;
    }

	// 0: black, 1: white
    public void loadCharImages(int imageIndex)
	{
		// Replaces the whole table. Glyphs already on screen keep their sprites until the next
		// display call. Any index other than 0 or 1 leaves the table empty.
		charSpriteDic = new Dictionary<char, CharSpriteInfo>();
		switch (imageIndex) {
		case 0:
			charSpriteDic.Add('0', new CharSpriteInfo("Letters/digit_0", 74f, 94f, 0f, 0f));
			charSpriteDic.Add('1', new CharSpriteInfo("Letters/digit_1", 65f, 93f, 0f, 0f));
			charSpriteDic.Add('2', new CharSpriteInfo("Letters/digit_2", 68f, 92f, 0f, 0f));
			charSpriteDic.Add('3', new CharSpriteInfo("Letters/digit_3", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('4', new CharSpriteInfo("Letters/digit_4", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('5', new CharSpriteInfo("Letters/digit_5", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('6', new CharSpriteInfo("Letters/digit_6", 68f, 94f, 0f, 0f));
			charSpriteDic.Add('7', new CharSpriteInfo("Letters/digit_7", 75f, 93f, 0f, 0f));
			charSpriteDic.Add('8', new CharSpriteInfo("Letters/digit_8", 72f, 92f, 0f, 0f));
			charSpriteDic.Add('9', new CharSpriteInfo("Letters/digit_9", 69f, 95f, 0f, 0f));
			// The dot is smaller and shifted 7 left and 25 down at 100-unit height.
			charSpriteDic.Add('.', new CharSpriteInfo("Letters/digit_dot", 40f, 41f, -7f, -25f));
			break;
		case 1:
			charSpriteDic.Add('0', new CharSpriteInfo("Letters/digit_w_0", 74f, 94f, 0f, 0f));
			charSpriteDic.Add('1', new CharSpriteInfo("Letters/digit_w_1", 65f, 93f, 0f, 0f));
			charSpriteDic.Add('2', new CharSpriteInfo("Letters/digit_w_2", 68f, 92f, 0f, 0f));
			charSpriteDic.Add('3', new CharSpriteInfo("Letters/digit_w_3", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('4', new CharSpriteInfo("Letters/digit_w_4", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('5', new CharSpriteInfo("Letters/digit_w_5", 69f, 92f, 0f, 0f));
			charSpriteDic.Add('6', new CharSpriteInfo("Letters/digit_w_6", 68f, 94f, 0f, 0f));
			charSpriteDic.Add('7', new CharSpriteInfo("Letters/digit_w_7", 75f, 93f, 0f, 0f));
			charSpriteDic.Add('8', new CharSpriteInfo("Letters/digit_w_8", 72f, 92f, 0f, 0f));
			charSpriteDic.Add('9', new CharSpriteInfo("Letters/digit_w_9", 69f, 95f, 0f, 0f));
			charSpriteDic.Add('.', new CharSpriteInfo("Letters/digit_w_dot", 40f, 41f, -7f, -25f));
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Pops the last pooled object, reparents it, resets its scale and activates it. If the pool is
    /// empty, it builds a new Image object.
    /// </summary>
    GameObject getImageObjectFromPool(GameObject parentObject)
	{
        if(imageObjPool.Count > 0)
        {
			GameObject poppedObject = imageObjPool[imageObjPool.Count - 1];
			imageObjPool.RemoveAt(imageObjPool.Count - 1);
			poppedObject.transform.SetParent(parentObject.transform );
			poppedObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			poppedObject.SetActive(true);
			return poppedObject;
		} else {
			// create new
			GameObject retObj = new GameObject("ImageObject");

		    retObj.AddComponent<Image>();
		    // Glyph images ignore raycasts, so they do not block touches on UI beneath them.
		    retObj.GetComponent<Image>().raycastTarget = false;
			retObj.transform.SetParent(parentObject.transform );
		    retObj.transform.localRotation = Quaternion.identity;
		    retObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

			return retObj;
		}
    }

    /// <summary>
    /// Deactivates the object without reparenting it; it stays under its current parent until
    /// reused.
    /// </summary>
    void returnImageObjectToPool(GameObject imageObjToReturn)
    {
        imageObjToReturn.SetActive(false);
        imageObjPool.Add(imageObjToReturn);
    }

    public float displayIntNumber(int numberValue, float pFontHeight, TextDirection textDir)
    {
        return displayString(numberValue.ToString(), pFontHeight, textDir);
    }

    /// <summary>
    /// Formats with two decimals, for example 3.14159 becomes "3.14".
    /// </summary>
    public float displayFloatNumber(float numberValue, float pFontHeight, TextDirection textDir, int decimalCount)
    {
        return displayString(numberValue.ToString("0.00"), pFontHeight, textDir);
    }

    /// <summary>
    /// Returns the laid-out width, which callers such as updateBestScoreText use to place
    /// neighbouring UI.
    /// </summary>
    float displayString(string stringToDisplay, float fontHeight, TextDirection textDir)
    {
        //clear current showing chars
        foreach (GameObject prevObj in displayedCharList)
        {
            returnImageObjectToPool(prevObj);
        }
        displayedCharList.Clear();

        float baseRatio = (fontHeight / 100);

        char[] convertToChars = stringToDisplay.ToCharArray();

        //unsupported chars are exceptd
        List<char> validCharList = new List<char>();
        // Characters missing from the table are dropped before measuring, so width and layout
        // ignore them.
        float widthSum = 0;
        foreach (char stringChar in convertToChars)
        {
            if (charSpriteDic.ContainsKey(stringChar))
            {
                widthSum += charSpriteDic[stringChar].width * baseRatio * validWidthRatio;
                validCharList.Add(stringChar);
            }
        }

        // Start x depends on alignment. Right keeps 0, so the text grows rightward from the
        // origin.
        float startPosition = 0;
        if (textDir == TextDirection.left)
        {
            startPosition = -(widthSum);
        }
        else if (textDir == TextDirection.center)
        {
            startPosition = -(widthSum / 2);
        }
        else // right
        {
        }

        foreach (char stringChar in validCharList)
        {
            GameObject imageObj = getImageObjectFromPool(parentObject);
            displayedCharList.Add(imageObj);

            CharSpriteInfo charSpriteInfo = charSpriteDic[stringChar];
            imageObj.GetComponent<Image>().sprite = charSpriteInfo.charSprite;

            // x is the glyph centre. For example, "10" at height 50, right-aligned: '1' advances
            // 65 × 0.5 × 0.8 = 26 with centre 13; '0' starts at 26 with centre 26 + 14.8 = 40.8.
            var xPos = startPosition + charSpriteInfo.defaultX * baseRatio + ((charSpriteInfo.width * baseRatio) / 2) * validWidthRatio;
            var yPos = charSpriteInfo.defaultY * baseRatio;

            imageObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPos, yPos);
            // The size uses the full width, not the 80% advance.
            imageObj.GetComponent<RectTransform>().sizeDelta = new Vector2(charSpriteInfo.width * baseRatio, charSpriteInfo.height * baseRatio);

            startPosition += (charSpriteInfo.width * baseRatio) * validWidthRatio;
        }

        return widthSum;
    }
}
