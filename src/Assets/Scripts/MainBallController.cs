using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainBallController : MonoBehaviour {
	public readonly float ballRadius = 20f;	// Ball radius
	
	public GameObject ballObject00;	// Ball object 00
	public GameObject ballObject01;	// Ball object 01
	private TransformController ball00TrfmCtrl;	// Ball transform 00 controller
	private TransformController ball01TrfmCtrl;	// Ball transform 01 controller
    public float ballPosX;	// Ball X position
	private float ballPosXTarget;	// Ball X target position
    public readonly float ballPosY = -150f;	// Ball Y position
    
    public List<Sprite> rollingBallSpriteList = new List<Sprite>();		// List of ball sprites while spinning
    private int curSpriteIndex;		// Sprite index displayed now
    private int spinAnimationTimerKey = -1;	// Timer key for spin animation

    private void Start() {	// Called when object started
		ball00TrfmCtrl = ballObject00.GetComponent<TransformController>();	// Get the attached TransformController from the ball00 object and save it
		ball01TrfmCtrl = ballObject01.GetComponent<TransformController>();	// Get the attached TransformController from the ball01 object and save it
    }
    
    private void startSpinAnimation() {	// Start the ball spin animation
        stopSpinAnimation();	// Stop any running spin animation
        spinAnimationTimerKey = TimerController.setTimeout(0.03f, true, updateBallSpinSprite);	// Start and register spin animation with 0.03f of interval
    }
    
    private void stopSpinAnimation() {	// Stop the ball spin animation
        if(spinAnimationTimerKey != -1) {	// If any spin animation is currently running
            TimerController.clearTimeout(spinAnimationTimerKey);	// Stop spin animation
            spinAnimationTimerKey = -1;	// Set the spin animation timer key to -1
        }
    }
    
    private void updateBallSpinSprite() {	// Update sprite of ball spinning
        ballObject00.GetComponent<Image>().sprite = rollingBallSpriteList[curSpriteIndex];	// Set the rolling sprite to the sprite of ballObject00
        ballObject01.GetComponent<Image>().sprite = rollingBallSpriteList[curSpriteIndex];	// Set the rolling sprite to the sprite of ballObject01
        
        curSpriteIndex--;	// Decrease sprite index
        if(curSpriteIndex == -1) {	// If sprite index gets -1 
            curSpriteIndex = rollingBallSpriteList.Count - 1;	// Set sprite index to the last one
        }
    }
	
	private void Update() {	// Update is called once per frame
		if(ballPosX == ballPosXTarget) {	// Check if the current position is same as the target position
            ballObject00.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);	// Set no rotation
            ballObject01.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 0f);	// Set no rotation
		} else {	// If current position and target position is different
            float minMove = 500f * Time.deltaTime;	// Calculate the minimum moving value
            float move = Mathf.Abs((ballPosXTarget - ballPosX) * Time.deltaTime * 10f);	// Calculate the moving value
            if(move < minMove) {	// If calculated moving value is less than miminum moving value
                move = minMove;	// Set move to minimum moving value
            }
            
			if(ballPosX < ballPosXTarget) {	// If current ball position is less than target ball position
                if(ballPosXTarget-ballPosX > move) {	// If ball target position is far from current position more than move
				    ballPosX += move;	// Move towards the target position
                } else {
                    ballPosX = ballPosXTarget;	// Set current position to the target position
                }
                ballObject00.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, -45f);	// Rotate the ball object image
                ballObject01.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, -45f);	// Rotate the ball object image
			} else if(ballPosX > ballPosXTarget) {	// Else if current ball position is greater than target ball position
                if(ballPosX-ballPosXTarget > move) {	// If ball position is far from target position more than move
				    ballPosX -= move;	// Move towards the target position
                } else {
                    ballPosX = ballPosXTarget;	// Set current position to the target position
                }
                ballObject00.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 45f);	// Rotate the ball object image
                ballObject01.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, 45f);	// Rotate the ball object image
            } else {
            }
            
			if(ballPosX > BlockRowController.screenHalfWidth) {	// Check if ball position is greater than half of screen width
				ballPosX -= BlockRowController.screenWidth;	// Decrease ball position by one screen width
				ballPosXTarget -= BlockRowController.screenWidth;	// Decrease ball target position by one screen width
			} else if(ballPosX < -BlockRowController.screenHalfWidth) {	// Check if ball position is less than minus half of screen width
				ballPosX += BlockRowController.screenWidth;	// Increase ball position by one screen width
				ballPosXTarget += BlockRowController.screenWidth;	// Increase ball target position by one screen width
			} else {
			}

			// Display the ball
			if(ballPosX < ballRadius) {	// Check if the position is small enough to draw outside the right side of the screen
				ball00TrfmCtrl.setPosition(ballPosX + BlockRowController.screenWidth, ballPosY);	// Draw the ball outside of the right side of the screen
			} else {	// If the position is not small enough to draw outside the right side of the screen
				ball00TrfmCtrl.setPosition(ballPosX, ballPosY);	// Draw the ball at current position
			}
			if(ballPosX > BlockRowController.screenHalfWidth - ballRadius) {	// Check if the position is big enough to draw outside the left side of the screen
				ball01TrfmCtrl.setPosition(ballPosX - BlockRowController.screenWidth, ballPosY);	// Draw the ball outside of the left side of the screen
			} else {	// If the position is not big enough to draw outside the left side of the screen
				ball01TrfmCtrl.setPosition(ballPosX, ballPosY);	// Draw the ball at current position
			}
		}
	}
    
    public void gameEnded() {   // Called when a game is ended
        ballPosXTarget = ballPosX;  // Set the target position immediately to the current position
    }
 	
 	public void initBallPosition() {	// Initialize the ball position
		ballPosXTarget = 0f;	// Set the target position to 0
		ballPosX = 0f;	// Set the current position to 0
		ball00TrfmCtrl.setPosition(ballPosX, ballPosY);	// Set the position of the ball
		ball01TrfmCtrl.setPosition(ballPosX, ballPosY);	// Set the position of the ball
	}
	
	public void moveBall(float moveDistance) {	// Let the ball move
		ballPosXTarget += moveDistance;	// Set the ball target position
	}

    public void updateBallColor(Color ballColor) {  // Update color of the ball
        ballObject00.GetComponent<Image>().color = ballColor; // Update color of the ball
        ballObject01.GetComponent<Image>().color = ballColor; // Update color of the ball
    }
    
    public void hideBall() {    // Hide the ball
        ballObject00.SetActive(false);	// Hide the ball object 00
        ballObject01.SetActive(false);	// Hide the ball object 01
        stopSpinAnimation();    // Stop the ball spin animation
    }
    
    public void showBall() { // Show the ball
        startSpinAnimation();   // Start the ball spin animation
        ballObject00.SetActive(true);	// Show the ball object 00
        ballObject01.SetActive(true);	// Show the ball object 01
    }
}
