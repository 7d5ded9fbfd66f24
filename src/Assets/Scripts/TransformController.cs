/*
 * Moves a UI element's anchored position, either at once or linearly over a duration. An animated
 * setPosition records the start, target and distance, then resets the progress ratio to 0. Update
 * advances that ratio each frame until it reaches 1, which also marks the controller idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransformController : MonoBehaviour
{
    // Position variables
    float positionDistance = 0;

    /// <summary>
    /// A value of 1 means no animation is running. Any instant setPosition sets it back to 1,
    /// cancelling a move.
    /// </summary>
    float positionAnimationRatio = 1;
    float positionAnimationDuration = 1;

    Vector2 asIsPosition = new Vector2(0, 0);
    Vector2 toBePosition = new Vector2(0, 0);

    void Update()
    {
        if (positionAnimationRatio != 1)
        {
            updatePosition();
        }
    }

    void updatePosition()
    {
        positionAnimationRatio += Time.deltaTime / positionAnimationDuration;
        if (positionAnimationRatio > 1)
        {
            positionAnimationRatio = 1;
        }

        // Moves distance × ratio from the start. For example, 115 units over 0.2 s with a 0.02 s
        // frame covers 11.5 units that frame.
        Vector2 moveToVector = Vector2.MoveTowards(asIsPosition, toBePosition, positionDistance * positionAnimationRatio);        
        GetComponent<RectTransform>().anchoredPosition = moveToVector;
    }

    public void setPosition(Vector2 positionToSet)
    {
        positionAnimationRatio = 1;
        GetComponent<RectTransform>().anchoredPosition = positionToSet;
    }

    public void setPosition(float posX, float posY)
    {
        positionAnimationRatio = 1;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(posX, posY);
    }

    public void setPosition(float posX, float posY, float animationDuration)
    {
        // A zero duration is applied instantly, avoiding a division by zero in updatePosition.
        if (animationDuration == 0)
        {
            setPosition(posX, posY);
        }
        else
        {
            positionAnimationDuration = animationDuration;
            // Starts from the current position, so a call during a move continues from wherever
            // the element is.
            asIsPosition = GetComponent<RectTransform>().anchoredPosition;
            toBePosition = new Vector2(posX, posY);
            positionDistance = Vector2.Distance(asIsPosition, toBePosition);
            positionAnimationRatio = 0;
        }
    }

    public Vector2 getPosition()
    {
        return GetComponent<RectTransform>().anchoredPosition;
    }
}
