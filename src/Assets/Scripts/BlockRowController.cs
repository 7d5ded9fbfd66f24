using UnityEngine;
using System.Collections.Generic;

public class OneBlockRow {
	private DrawBlockDelegate drawBlockDelegate;	// Drawing block function delegate
	public float curPosY;	// Current position of the row displayed on the screen
	private float absoluteRowPosY;	// Absolute location of a Row
    private float perspectiveDistance;	// Distance to ball for perspective displaying
	public BlockRowController blockRowCtrl;		// Block Row Controller
	private Dictionary<int,TransformController> drawnBlockTrnsfrmCtrlDic = new Dictionary<int,TransformController>();	// Block transform controller dictionary which included block transform controller information currently displayed
	private Dictionary<int,int> blockStartEndDic;	// Start - end column dictionary for cross showing of the blocks
	private HashSet<int> blockIndexSet;		// Block index set
    /// <summary>
    /// destPosY is the row height at which perspective and cross drawing reach their final layout,
    /// where k = 1.
    /// </summary>
    private readonly float destPosY = -130f;    // Destination position of y to climb the ball on the block
    
	public OneBlockRow(BlockRowController pBlockRowCtrl, int pRowIndex, HashSet<int> pBlockIndexSet) {	// The constructor for normal block drawing
		drawBlockDelegate = new DrawBlockDelegate(this.drawBlocksNormal);	// Set the drawBlockDelegate for normal block drawing
		blockRowCtrl = pBlockRowCtrl;	// Set the block Row Controller
		absoluteRowPosY = BlockRowController.blockRowGap * pRowIndex;	// Calculate and set the absolute position to the block row length times the block row index
		blockIndexSet = pBlockIndexSet;	// Set the block Index Set
	}
    
    public OneBlockRow(BlockRowController pBlockRowCtrl, int pRowIndex, HashSet<int> pBlockIndexSet, float perspectiveDist) {	// The constructor for perspective block drawing
        perspectiveDistance = perspectiveDist;
        drawBlockDelegate = new DrawBlockDelegate(this.drawBlocksPerspective);	// Set the drawBlockDelegate for perspective block drawing
        blockRowCtrl = pBlockRowCtrl;	// Set the block Row Controller
        absoluteRowPosY = BlockRowController.blockRowGap * pRowIndex;	// Calculate and set the absolute position to the block row length times the block row index
        blockIndexSet = pBlockIndexSet;	// Set the block Index Set
    }
	
	public OneBlockRow(BlockRowController pBlockRowCtrl, int pRowIndex, Dictionary<int,int> startEndDic) {	// The constructor for cross block drawing
		drawBlockDelegate = new DrawBlockDelegate(this.drawBlocksCross);	// Set the drawBlockDelegate for cross block drawing
		blockRowCtrl = pBlockRowCtrl;	// Set the block Row Controller
		absoluteRowPosY = BlockRowController.blockRowGap * pRowIndex;	// Calculate and set the absolute position to the block row length times the block row index
		blockStartEndDic = startEndDic;	// Set the start-end column dictionary
	}
	
	public void drawBlocks(float movedDistance) {	// Display the blocks according to the current displayed screen 
		drawBlockDelegate(movedDistance);	// Invoke drawBlockDelegate
	}
	
	public void drawBlocksNormal(float movedDistance) {	// Normal block drawing function
		curPosY = absoluteRowPosY - movedDistance;	// Calculate and set the current position
		// Column centres are -200 + 57.14 × (i + 0.5), which runs from -171.43 for column 0 to
		// 171.41 for column 6. Seven columns fill the 400-unit width.
		float startPosX = BlockRowController.screenWidth * (-0.5f);	// Set the block row start position
        
        for (int i = 0; i < BlockRowController.blockColumnCount; i++) {	// Check every column
			if(blockIndexSet.Contains(i)) {	// Check if it has block
				float curPosX = startPosX + BlockRowController.blockColumnGap * (i + 0.5f);	// Calculate the display position of the block
				// Each column keeps the same pooled object across frames and is only repositioned.
				// A new one is fetched only the first time the column is drawn.
				if(drawnBlockTrnsfrmCtrlDic.ContainsKey(i)) {	// Check if the position has been already displayed
					drawnBlockTrnsfrmCtrlDic[i].setPosition(curPosX, curPosY);	// Set new position to the block transform controller
				} else {	// If the position has not displayed yet
					TransformController blockTransformCtrl = blockRowCtrl.getBlockTransformControllerFromPool();	// Get the block transform controller
					blockTransformCtrl.setPosition(curPosX, curPosY);	// Set position to the block transform controller
					drawnBlockTrnsfrmCtrlDic.Add(i, blockTransformCtrl);	// Save it to the dictionary
				}
			}
		}   
	}
    
    public void drawBlocksPerspective(float movedDistance) {	// Perspective block drawing function
        curPosY = absoluteRowPosY - movedDistance;	// Calculate and set the current position
        float k = 1f;
        // A zero distance would divide by zero, so k stays 1 and the row is drawn like a normal
        // one.
        if (perspectiveDistance != 0) {
            // k is 1 when the row sits at destPosY and shrinks by 1/perspectiveDistance per unit
            // above it. With 1000, a row at curPosY 370 gives (-130 - 370 + 1000) / 1000 = 0.5.
            // Rows below destPosY would give k > 1, so k is capped at 1 there.
            k = ((destPosY - curPosY) + perspectiveDistance) / perspectiveDistance;
            if (k > 1f) {
                k = 1f;
            }
        }

        float startPosX = BlockRowController.screenWidth * (-0.5f);	// Set the block row start position

        for (int i = 0; i < BlockRowController.blockColumnCount; i++) {	// Check every column
            if (blockIndexSet.Contains(i)) {	// Check if it has block
                // Column centres are symmetric about x = 0, so multiplying by k pulls the whole
                // row toward the centre. At k = 0.5, column 0 moves from -171.43 to about -85.7.
                float curPosX = (startPosX + BlockRowController.blockColumnGap * (i + 0.5f)) * k;	// Calculate the display position of the block
                if (drawnBlockTrnsfrmCtrlDic.ContainsKey(i)) {	// Check if the position has been already displayed
                    drawnBlockTrnsfrmCtrlDic[i].setPosition(curPosX, curPosY);	// Set new position to the block transform controller
                } else {	// If the position has not displayed yet
                    TransformController blockTransformCtrl = blockRowCtrl.getBlockTransformControllerFromPool();	// Get the block transform controller
                    blockTransformCtrl.setPosition(curPosX, curPosY);	// Set position to the block transform controller
                    drawnBlockTrnsfrmCtrlDic.Add(i, blockTransformCtrl);	// Save it to the dictionary
                }
            }
        }
    }
	
	public void drawBlocksCross(float movedDistance) {		// Cross block drawing function
		curPosY = absoluteRowPosY - movedDistance;	// Calculate and set the current position
        // Same scale as the perspective mode, with the distance fixed at 1000. Here k moves the
        // block between its start and end columns instead of scaling x.
        float k = ((destPosY - curPosY) + 1000f) / 1000f;	
        if(k > 1f) {	// Check if k is greater than 1
            k = 1f;	// Set k to 1
        }

        float startPosX = BlockRowController.screenWidth * (-0.5f);	// Set the block row start position

        for (int i = 0; i < BlockRowController.blockColumnCount; i++) {	// Check every column
			if(blockStartEndDic.ContainsKey(i)) {	// Check if it has block
                float startPosBasePosX = startPosX + BlockRowController.blockColumnGap * (i + 0.5f);	// Calculate the block position for start column
				float endPosBasePosX = startPosX + BlockRowController.blockColumnGap * (blockStartEndDic[i] + 0.5f);	// Calculate the block position for end column
                // This blends the start and end column positions by k. At k = 1 (at or below
                // destPosY) the block sits on its end column. At k = 0 (curPosY 870) it sits on
                // its start column.
                float curPosX = startPosBasePosX + ((endPosBasePosX - startPosBasePosX) * k);	// Calculate the display position of the block relative to its distance to the ball
				if(drawnBlockTrnsfrmCtrlDic.ContainsKey(i)) {	//Check if the position has been already displayed
					drawnBlockTrnsfrmCtrlDic[i].setPosition(curPosX, curPosY);	// Set new position to the block transform controller
				} else {	// If the position has not displayed yet
					TransformController blockTransformCtrl = blockRowCtrl.getBlockTransformControllerFromPool();	// Get the block transform controller
					blockTransformCtrl.setPosition(curPosX, curPosY);	// Set position to the block transform controller
					drawnBlockTrnsfrmCtrlDic.Add(i, blockTransformCtrl);	// Save it to the dictionary
				}
			}
		}
	}
	
	/// <summary>
	/// A row must be cleared before it is discarded. Otherwise its block objects stay active and
	/// never return to the pool.
	/// </summary>
	public void clearBlocks() {	// Clear all displayed blocks
		foreach(KeyValuePair<int,TransformController> kvp in drawnBlockTrnsfrmCtrlDic) {	// Check every block transform controller information
			blockRowCtrl.returnBlockTransformControllerToPool(kvp.Value);	// Get the block to the pool
		}
		drawnBlockTrnsfrmCtrlDic.Clear();	// Remove all elements from dictionary
	}
	
	public bool isBallCollide(float ballPosX, float ballPosY, float ballRadius) {	// Collision checker
		float allowedXDiff = 0f;	// Allowed X diff value
        // This is the vertical distance between the row and the ball, not a position.
        float blockCurPosY = Mathf.Abs(curPosY-ballPosY);
		// Within half a block height vertically, the ball can touch the block's side, so the full
		// radius is added to the half width.
		if(blockCurPosY < BlockRowController.blockHalfHeight) {	// If the ball is higher than block but not higher than the block half height + ball radius
			allowedXDiff = BlockRowController.blockHalfWidth + ballRadius;	// Collision can be happened just a little before the ball pass the block
		} else {	// If the ball is more higher than block half height + ball radius
            float ballToBlockDiffY = blockCurPosY - BlockRowController.blockHalfHeight;	// Diff of Y position where ball can collide with blocks
			// Beyond that, only the ball's curved edge can reach the block's corner, so the reach
			// shrinks by Pythagoras. Example: radius 20 with blockCurPosY 25.29 gives dy 12, then
			// sqrt(400 - 144) = 16, so allowedXDiff = 27.57 + 16 = 43.57.
			allowedXDiff = BlockRowController.blockHalfWidth + Mathf.Sqrt(Mathf.Pow(ballRadius,2) - Mathf.Pow(ballToBlockDiffY,2));	// Calculate the distance between the ball and between the ball and block side(pythagoras theorem) which can be considered that it is collided, and set it to allowedXDiff
		}
		
		float allowedMinX = ballPosX - allowedXDiff;	// Calculate the minimum point of X which can be considered that it is collided
		float allowedMaxX = ballPosX + allowedXDiff;	// Calculate the maximum point of X which can be considered that it is collided
		// Only x is compared here. The drawn x is used, so the perspective and cross modes collide
		// where the block appears, not where its column is.
		foreach(KeyValuePair<int,TransformController> kvp in drawnBlockTrnsfrmCtrlDic) {	// Check every block transform controller information
			if(kvp.Value.getPosition().x > allowedMinX && kvp.Value.getPosition().x < allowedMaxX) {	// If the block position is greater the left allowed X position and also less than right allowed X position
				return true;	// It is collided
			}
		}
		return false;	// It is not collided
	}
}

public class BlockRowController : MonoBehaviour {
	public static readonly float screenWidth = 400f;	// Screen Width
	public static readonly float screenHalfWidth = 200f;	// Screen half Width
	public static readonly float screenHeight = 1000f;	// Screen Height

    public static readonly float blockRowGap = 180f;	// Distance between block rows
    public static readonly float blockColumnGap = 57.14f;	// Distance between block columns

    public static readonly float blockWidth = 57.14f;	// Block width
    public static readonly float blockHeight = 28.57f;	// Block height
    public static readonly float blockHalfWidth = 27.57f;	// Half of block width
    public static readonly float blockHalfHeight = 13.29f;	// Half of block height

    public static readonly int blockColumnCount = 7;	// Count of columns for the block

    private int blockRowStartIndex;	// Start index of the block row
	private int blockRowEndIndex;	// End index of the block row
	private float colorIndex;	// Color index
	public GameObject blockParent;	// Block parent object
	public GameObject blockPrefab;	// Block prefab object
    
    private Dictionary<int, OneBlockRow> blockRowDic = new Dictionary<int, OneBlockRow>();	// Block row dictionary
    private List<TransformController> blockTransformControllerPool = new List<TransformController>();	// Block transform controller pool
	
	public void drawBlocks(BlockMoveType blockMoveType, float movedDistance) {	// Display the blocks according to the current displayed screen
		float startY = movedDistance + (screenHeight * 0.5f);	// Set the Y position of the screen start
		float endY = startY - screenHeight;	// Set the Y position of the screen end
        
        // Example: with movedDistance 0, startY is 500 and endY is -500. That gives a top index of
        // ceil(500/180) = 3 and a bottom index of floor(-500/180) = -3, raised to 1 below. So rows
        // 1 to 3 are drawn and row 0 never is.
        int startBlockRowIndex = Mathf.CeilToInt(startY / BlockRowController.blockRowGap);	// Calculate and set the block row index for the screen top
        int endBlockRowIndex = Mathf.FloorToInt(endY / BlockRowController.blockRowGap);		// Calculate and set the block row index for the screen bottom
		if(endBlockRowIndex < 1) {	// If block row index is less than 1
			endBlockRowIndex = 1;	// Set block row index to 1
		}
            
		// The loop covers both the previous visible range and the new one. This lets rows that
		// scrolled out since the last call be found and cleared.
		int drawBlockStartRowIndex = endBlockRowIndex < blockRowStartIndex ? endBlockRowIndex : blockRowStartIndex;	// Calculate the appropriate start index to draw
		int drawBlockEndRowIndex = startBlockRowIndex > blockRowEndIndex ? startBlockRowIndex : blockRowEndIndex;	// Calculate the appropriate end index to draw

		for(int curBlockRowIndex = drawBlockStartRowIndex; curBlockRowIndex <= drawBlockEndRowIndex; curBlockRowIndex++) {	// check every block row index
			// A row that leaves the view is dropped entirely. If it scrolls back in, a new random
			// layout is generated for it.
			if(curBlockRowIndex < endBlockRowIndex || curBlockRowIndex > startBlockRowIndex) {	//  If current block row index is less than block row index for the screen bottom or greater than block row index for the screen top
				if(blockRowDic.ContainsKey(curBlockRowIndex)) {	// If block row dictionary has current block row index
					blockRowDic[curBlockRowIndex].clearBlocks();	// Clear the block
					blockRowDic.Remove(curBlockRowIndex);	// Remove OneBlockRow object for current block row index
				}
			} else {	// Else
				if(blockRowDic.ContainsKey(curBlockRowIndex)) {	// If block row dictionary has current block row index
					blockRowDic[curBlockRowIndex].drawBlocks(movedDistance);	// Display the blocks
				} else {	// Else
					// Duplicate draws collapse in the set, so a new row holds between one and four
					// blocks.
					HashSet<int> blockIndexSet = new HashSet<int>();	// Create new block Index set
					blockIndexSet.Add(UnityEngine.Random.Range(0, blockColumnCount));	// Add new index to the set
					blockIndexSet.Add(UnityEngine.Random.Range(0, blockColumnCount));	// Add new index to the set
					blockIndexSet.Add(UnityEngine.Random.Range(0, blockColumnCount));	// Add new index to the set
					blockIndexSet.Add(UnityEngine.Random.Range(0, blockColumnCount));	// Add new index to the set
					// The move type only affects rows created now. Rows already in blockRowDic
					// keep the drawing mode chosen by their constructor.
					switch(blockMoveType) {	// Decide block move type by blockMoveType
						case BlockMoveType.normal:	// Block move type is normal
							OneBlockRow oneBlockRow = new OneBlockRow(this, curBlockRowIndex, blockIndexSet);	// Create OneBlockRow object for current block row index
							oneBlockRow.drawBlocks(movedDistance);	// Display the blocks
							blockRowDic.Add(curBlockRowIndex, oneBlockRow);	// Add the OneBlockRow object to the block row dictionary
							break;
						case BlockMoveType.perspective:	// Block move type is perspective
                            oneBlockRow = new OneBlockRow(this, curBlockRowIndex, blockIndexSet, 1000f);	// Create OneBlockRow object for current block row index
							oneBlockRow.drawBlocks(movedDistance);	// Display the blocks
							blockRowDic.Add(curBlockRowIndex, oneBlockRow);	// Add the OneBlockRow object to the block row dictionary
							break;
						case BlockMoveType.cross:	// Block move type is cross
							Dictionary<int,int> startEndDic = new Dictionary<int,int>();	// Create new start-end dictionary
							for(int i = 0; i < blockColumnCount; i++) {	// Check every column
								if(blockIndexSet.Contains(i)) {	// If block index set contains column index
									startEndDic.Add(i, -1);	// Add the start column index to the start-end dictionary
								}
							}
							HashSet<int> checkEndPosHashSet = new HashSet<int>();	// Declare check end position HashSet
							for(int i = 0; i < blockColumnCount; i++) {	// Check every column
								if(startEndDic.ContainsKey(i)) {	// If start-end dictionary contains column index
									int randomEnd = UnityEngine.Random.Range(0, blockColumnCount);	// Generate new random number
									// The ends must all be different columns. The row has at most
									// four start columns among seven, so a free column always
									// exists and this wrap-around search ends.
									while(checkEndPosHashSet.Contains(randomEnd)) {	// If checkEndPosHashSet contains randomEnd
										randomEnd = (randomEnd+1) % blockColumnCount;	// Increase randomEnd with cycle
									}
									startEndDic[i] = randomEnd;	// Set the generated random number to the dictionary
									checkEndPosHashSet.Add(randomEnd);	// Add randomEnd to the checkEndPosHashSet
								}
							}
							
							oneBlockRow = new OneBlockRow(this, curBlockRowIndex, startEndDic);	// Create OneBlockRow object for current block row index
							oneBlockRow.drawBlocks(movedDistance);	// Display the blocks
							blockRowDic.Add(curBlockRowIndex, oneBlockRow);	// Add the OneBlockRow object to the block row dictionary
							break;
					}
				}
			}
		}
		// These are kept only so the next call can widen its loop to reach rows that just left the
		// view.
		blockRowStartIndex = endBlockRowIndex;	// Save endBlockRowIndex as the current block row start index
		blockRowEndIndex = startBlockRowIndex;	// Save startBlockRowIndex as the current block row end index
	}
    
    public void clearBlocks() {	// Clear all displayed blocks
        foreach(KeyValuePair<int,OneBlockRow> kvp in blockRowDic) {	// Check every one block row
            kvp.Value.clearBlocks();	// Clear the blocks
        }
        blockRowDic.Clear();	// Remove all elements from dictionary
    }
    
	public bool isBallCollide(float ballPosX, float ballPosY, float ballRadius) {	// Collision checker
		// Calculate colliderCheckButtom area and colliderCheckTop area
		float colliderCheckTopY = ballPosY + ballRadius + blockHalfHeight;	// Save ballPosY + ballRadius + blockHalfHeight to colliderCheckTopY
		float colliderCheckBottomY = ballPosY - ballRadius - blockHalfHeight;	// Save ballPosY - ballRadius - blockHalfHeight to colliderCheckBottomY
		foreach(KeyValuePair<int,OneBlockRow> kvp in blockRowDic) {	// Check every one block row
			// The band reaches ballRadius + blockHalfHeight on each side. This guarantees the
			// vertical gap passed to OneBlockRow.isBallCollide is below that sum, which keeps its
			// square root argument from going negative. Only the first row found in the band is
			// checked.
			if(kvp.Value.curPosY < colliderCheckTopY && kvp.Value.curPosY > colliderCheckBottomY) {	// If block row position is in the colliderCheck area
				return kvp.Value.isBallCollide(ballPosX, ballPosY, ballRadius);	// Return the collide check result for the block row
			}
		}
		return false;	// Block wasn't found in the colliderCheck area
	}
	
	public TransformController getBlockTransformControllerFromPool() {	// Get the block transform controller from the pool
		// This advances on every fetch and wraps back into 0 to 1, so it cycles roughly every 50
		// blocks.
		colorIndex += 0.02f;	// Add 0.02f to colorIndex
		if(colorIndex > 1.0f) {	// If colorIndex is greater than 1.0f
			colorIndex %= 1.0f;	// devided colorIndex by 1.0f and save the remainder to colorIndex
		}
		if(blockTransformControllerPool.Count > 0) {	// If the pool has any available one
			// The pool is used last-in first-out, taking from the end so RemoveAt does not shift
			// the list.
			TransformController retValue = blockTransformControllerPool[blockTransformControllerPool.Count-1];	// Retrieve the object from the pool
			blockTransformControllerPool.RemoveAt(blockTransformControllerPool.Count-1);	// Remove the object from the pool
			retValue.gameObject.SetActive(true);	// Show the object
			return retValue;	// Return the retrieved object
		} else {	// If the pool has not any available one
			GameObject newBlock = GameObject.Instantiate(blockPrefab);	// Instantiate a new block from the block prefab
			newBlock.transform.SetParent(blockParent.transform);	// Set block parent a parent of the new block
			// SetParent keeps world transform by default. Under a scaled parent that changes
			// localScale, so the scale is reset to 1 afterwards.
			newBlock.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);	// Set the scale of the new block to 1
            newBlock.GetComponent<RectTransform>().sizeDelta = new Vector2(BlockRowController.blockWidth, BlockRowController.blockHeight);
			return newBlock.GetComponent<TransformController>();	// Return transform controller of the new block
		}
	}
	
	public void returnBlockTransformControllerToPool(TransformController blockTransformController) {	// Return the block transform controller to the pool
		// Objects are hidden rather than destroyed, so getBlockTransformControllerFromPool can
		// reuse them after reactivating them.
		blockTransformController.gameObject.SetActive(false);	// Hide the object
		blockTransformControllerPool.Add(blockTransformController);	// Add the object to the pool
	}
}
