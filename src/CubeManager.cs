/*
 * Runs one round of a 6×6 grid puzzle in which two-cell pieces are dragged from a three-piece
 * queue, placed, and cleared in 2×2 blocks. Awake builds the queue and grid and seeds obstacles.
 * The pointer handlers snap a preview to the cells under the finger, and SetCube either places the
 * piece or sends it back. A placement runs ClearCubes, then Advance, which refills the queue and
 * raises the colour count. The isCubeTween and isRotate flags block placing, rotating, skipping
 * and advancing while a piece is sliding in or turning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class CubeManager:MonoBehaviour {
	/// <summary>
	/// Full-screen overlay. It fades out on load, which is what enables the buttons, and fades back
	/// in before every scene load.
	/// </summary>
	public SpriteRenderer fading;

	/// <summary>
	/// Preview outline that snaps to grid cells. Its EmptyCube component holds the active piece's
	/// colours and the LCompare/RCompare results that decide whether a drop is accepted.
	/// </summary>
	public SpriteRenderer emptyCube;

	/// <summary>
	/// Disabled while a piece is held, turning or fading, and once the round ends; DetectBtn and
	/// OnFadInTweenComplete turn them back on.
	/// </summary>
	public Collider2D[] buttons;

	private NumberManager numberManager;

	/// <summary>
	/// Base offsets for snapping the preview: -3 and 5.2 when horizontal, -3.5 and 4.7 when
	/// vertical. RotateCube switches them and Advance restores the horizontal values.
	/// </summary>
	private float emptyCubeInitX;

	private float emptyCubeInitY;

	/// <summary>
	/// Steps through 0, -90, -180 and -270, then wraps back to 0.
	/// </summary>
	private float currentAngle;

	/// <summary>
	/// Pieces remaining in the round; Advance lowers it and never lets it go below 0.
	/// </summary>
	private int leftCount;

	/// <summary>
	/// Exclusive upper bound for colour rolls, so 3 gives colours 0 to 2. The rolled value also
	/// indexes smallCubesPool.
	/// </summary>
	private int colorLevel;
	
	/// <summary>
	/// Value of leftCount at which Advance raises colorLevel.
	/// </summary>
	private int countLevel;

	/// <summary>
	/// Grid column and row of the piece's top-left cell, as found by OnDrag.
	/// </summary>
	private int xIndex;

	private int yIndex;

	private int score;

	private bool isHorizontal;

	/// <summary>
	/// Keys 0 to 2 form the queue: 0 is the active piece, and 1 and 2 wait below. Advance rotates
	/// the values.
	/// </summary>
	private Dictionary<int, GameObject> cubes;

	/// <summary>
	/// Grid cells keyed column + row*6, with row 0 at the top. A CubeColor of -1 marks an empty
	/// cell.
	/// </summary>
	private Dictionary<int, GameObject> matrixCubes;

	/// <summary>
	/// smallCubesPool is indexed by colour number. In emptyCubesPool, entry 0 is the accepted-drop
	/// preview and entry 1 the rejected one.
	/// </summary>
	private SpriteRenderer[] smallCubesPool;

	private SpriteRenderer[] emptyCubesPool;

	private GameObject tempCube;

	private int tmpMatrixLIndex;

	private int tmpMatrixRIndex;

	private int tempLColor;

	private int tempRColor;

	/// <summary>
	/// True from the start of a turn until OnRotateComplete.
	/// </summary>
	private bool isRotate;

	/// <summary>
	/// True from Advance until OnCubeTweenComplete.
	/// </summary>
	private bool isCubeTween;

	private Vector2 currentTouchPos;

	private float distX;

	private float distY;

	/// <summary>
	/// Grid key of the top-left cell the piece would cover: xIndex + yIndex*6.
	/// </summary>
	private int beginPoint;

	private int detectX;

	private int detectY;

	public CubeManager()
	{
	emptyCubeInitX=-3;
	emptyCubeInitY=5.2f;
	leftCount=100;
	colorLevel=3;
	countLevel=83;
	isHorizontal=true;
	cubes=new Dictionary<int, GameObject>();
	matrixCubes=new Dictionary<int, GameObject>();
	}
	
	// Use this for initialization
	public virtual void Awake ()
	{
		// First queue slot's x; each later piece starts 2.8 further right.
		float cubeXpos = -1.42f;
		float cubeYpos = 4.1f;
		int index = 0;
		int rndNumber = 0;

		smallCubesPool = Resources.LoadAll<SpriteRenderer> ("SmallCubes");

		emptyCubesPool = Resources.LoadAll<SpriteRenderer> ("EmptyCubes");

		for (int i=0; i<3; i++) {
			GameObject cube = (GameObject)Instantiate (Resources.Load ("ParkingCube", typeof(GameObject)), new Vector2 (ToDecimalPlace (cubeXpos, 2), -5.18f), Quaternion.identity);
				cube.name = "ParkingCube"+i;

				rndNumber = Random.Range (0, colorLevel);
				((ParkingCube)(cube.GetComponent (typeof(ParkingCube)))).parkingLSmallCube.sprite = smallCubesPool [rndNumber].sprite;
				((ParkingCube)(cube.GetComponent (typeof(ParkingCube)))).LCubeColor = rndNumber;
				// Only the first piece, which becomes the active one, copies its colours to the
				// preview.
				if (i <= 0)
				((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).LCubeColor = rndNumber;

				// A right-half roll of 2 is redrawn from 0..1, so colour 2 only ever lands on a
				// left half.
				rndNumber = Random.Range (0, colorLevel);
				if (rndNumber == 2)
					rndNumber = Random.Range (0, 2);
		
				((ParkingCube)(cube.GetComponent (typeof(ParkingCube)))).parkingRSmallCube.sprite = smallCubesPool [rndNumber].sprite;
				((ParkingCube)(cube.GetComponent (typeof(ParkingCube)))).RCubeColor = rndNumber;
				if (i <= 0)
				((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).RCubeColor = rndNumber;

				cubeXpos += 2.8f;

			cubes.Add (i, cube);
		}
	
		cubeXpos = -2.5f;
	
		for(int i=0;i<36;i++){
			// i/6 is integer division, so Ceil leaves it unchanged. For example i=13 gives row 2
			// and y=2.2, and rows run from 4.2 down to -0.8.
			cubeYpos = 4.2f - 1f * Mathf.Ceil (i / 6);
			GameObject mCube = (GameObject)Instantiate (Resources.Load ("Cube", typeof(GameObject)), new Vector2 (ToDecimalPlace (cubeXpos, 2), ToDecimalPlace (cubeYpos, 2)), Quaternion.identity);

			((SpriteRenderer)(mCube.GetComponent(typeof(SpriteRenderer)))).sprite = smallCubesPool[0].sprite;

			mCube.name = "Cube"+ i;

			index++;
			// Columns sit at x = -2.5, -1.5 … 2.5; after the sixth cell x wraps back to the start.
			if (index < 6)
				cubeXpos += 1;
			else {
				index = 0;
				cubeXpos = -2.5f;
			}

			matrixCubes.Add (i, mCube);


		}

		// Level mode scatters obstacles of colour 0 or 1; infinity mode starts with an empty grid.
		if (!GameData.infinityMode) {
			int r;
			int obstacleCount = int.Parse (GameData.levelObstacle [GameData.levelIndex].ToString ());
				
			// Removing each drawn key from this list means no cell is picked twice.
			var levelArray = new Array (new object[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24,25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35});
			int arrayIndex; 
			for (int i = 0; i < obstacleCount; i++) {
				arrayIndex = Random.Range (0, levelArray.length);
				rndNumber = (int)levelArray [arrayIndex];
				levelArray.RemoveAt (arrayIndex);
				Debug.Log (rndNumber);
				r = Random.Range (0, 2);
				((SpriteRenderer)(matrixCubes [rndNumber].GetComponent (typeof(SpriteRenderer)))).enabled = true;
				((SpriteRenderer)(matrixCubes [rndNumber].GetComponent (typeof(SpriteRenderer)))).sprite = smallCubesPool [r].sprite;
				((MatrixCube)(matrixCubes [rndNumber].GetComponent (typeof(MatrixCube)))).CubeColor = r;

			}
			
		}

		// Once the half-second fade-out finishes, OnFadInTweenComplete hides the overlay and
		// enables the buttons.
		LeanTween.alpha (fading.gameObject, 0, 0.5f).setEase (LeanTweenType.easeInOutCubic).setOnComplete (OnFadInTweenComplete);
	}

	// Use this for initialization
	public virtual void Start () {
		Input.multiTouchEnabled = false;
		CubeTween ();
	
		numberManager = (NumberManager)(this.GetComponent(typeof(NumberManager)));
	
		// Starts background music only if the flag says it isn't already playing.
		if(!GameData.isMusic){
			GameData.isMusic = true;
		SoundManager.instance.OnPlayBdSound(true);
		}
	}
	
	public virtual void OnFadInTweenComplete(){
		fading.gameObject.SetActive(false);
		foreach (Collider2D cd in buttons) {
			cd.enabled = true;
		}
	}

	/// <summary>
	/// Lifts the active piece from y -5.18 to -3.04 and slides the waiting two to x -1.42 and 1.42.
	/// Only the active piece's tween has the completion callback that clears isCubeTween.
	/// </summary>
	public virtual void CubeTween () {
		LeanTween.moveY (cubes[0], -3.04f, 0.5f).setEase (LeanTweenType.easeInOutCubic).setOnComplete (OnCubeTweenComplete);
		LeanTween.moveX (cubes[1], -1.42f, 0.5f).setEase (LeanTweenType.easeInOutCubic);
		LeanTween.moveX (cubes[2], 1.42f, 0.5f).setEase (LeanTweenType.easeInOutCubic);
	}

	public virtual void OnCubeTweenComplete () {
		LeanTween.cancel (cubes[0]);
		LeanTween.cancel (cubes[1]);
		LeanTween.cancel (cubes[2]);
		isCubeTween = false;
	}

	/// <summary>
	/// The +1 on y keeps the piece drawn above the finger. Buttons stay off until SetCube finishes.
	/// </summary>
	public virtual void OnPointDown () {
		currentTouchPos = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		currentTouchPos.y = currentTouchPos.y+1;
		cubes[0].transform.position = currentTouchPos;

		foreach (Collider2D cd in buttons) {
			cd.enabled = false;
		}
	}

	public virtual void OnDrag () {
		currentTouchPos = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		currentTouchPos.y = currentTouchPos.y+1;
		distX =  Vector2.Distance (new Vector2(currentTouchPos.x,0), new Vector2(isHorizontal ? -2.5f:-3,0));
		// The horizontal origin is column 0's centre and the vertical origin its left edge. A
		// horizontal piece therefore maps its left cell from the point between two columns.
		distX = currentTouchPos.x - (isHorizontal ? -2.5f:-3);
		// Column = ceil(distX) - 1, clamped to 0..4 when horizontal because the piece fills two
		// columns, or to 0..5 when vertical. For example, x=0.3 gives distX 2.8, so column 2.
		detectX = (int)Mathf.Min (Mathf.Max (Mathf.Ceil (distX / 1) - 1, 0), isHorizontal ? 4:5);
		distY =  Vector2.Distance (new Vector2(0,currentTouchPos.y), new Vector2(0,isHorizontal ? 4.7f : 4.2f));
		distY = (isHorizontal ? 4.7f : 4.2f) - currentTouchPos.y;
		// Row works the same way, clamped to 0..5 when horizontal or 0..4 when vertical, since a
		// vertical piece fills two rows.
		detectY = (int)Mathf.Min (Mathf.Max (Mathf.Ceil (distY / 1) - 1, 0), isHorizontal ? 5:4);
		// The preview's comparison state is cleared whenever the covered cell changes.
		if(detectX != xIndex || detectY !=yIndex){
			xIndex = detectX;
			yIndex = detectY;
			((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).ResetEmptyCube();
		}
		// Horizontal example: distX 2.8 gives -3 + 3 = 0, halfway between columns 2 (-0.5) and 3
		// (0.5), where the piece's centre belongs.
		float newX = ToDecimalPlace(emptyCubeInitX + Mathf.Min (Mathf.Max (1 * Mathf.Ceil (distX / 1), 1), isHorizontal ? 5:6), 2);
		Vector3 newPos;
		newPos = emptyCube.transform.position;
		Vector3 newYPos;
		newPos.x = newX;
		emptyCube.transform.position = newPos;
		// Horizontal example: y=2.9 gives distY 1.8, so 5.2 - 2 = 3.2, which is row 1's y.
		float newY = ToDecimalPlace(emptyCubeInitY - Mathf.Min (Mathf.Max (1 * Mathf.Ceil (distY / 1), 1), isHorizontal ? 6:5), 2);
		newYPos= emptyCube.transform.position;
		newYPos.y = newY;
		emptyCube.transform.position = newYPos;
		beginPoint = xIndex + yIndex * 6;
		// Outside this vertical band the preview hides, and SetCube then treats the drop as
		// rejected.
		if (currentTouchPos.y <= -1.7f || currentTouchPos.y >= 8) {
			emptyCube.enabled = false;
		} else {
			emptyCube.enabled = true;
		}

		if (emptyCube.enabled && ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).LCompare && ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).RCompare) {
			emptyCube.sprite = emptyCubesPool [0].sprite;
		} else {
			emptyCube.sprite = emptyCubesPool [1].sprite;
		}
		cubes[0].transform.position = currentTouchPos;
	}

	public virtual void OnPointUp () {
		SetCube ();
	}

	public virtual void SetCube () {
		int curLColor = ((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).LCubeColor;
		int curRColor = ((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).RCubeColor;
		Debug.Log (((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).LCompare + " " + ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).RCompare);
		// The piece is placed only when both halves pass the preview comparison and no piece is
		// sliding in or turning, since Advance would not run then; otherwise it tweens back and
		// the buttons come back after the same 0.15 s.
		if (!isCubeTween && !isRotate && emptyCube.enabled && ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).LCompare && ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).RCompare) {

			((SpriteRenderer)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).LIndexs [0]].GetComponent (typeof(SpriteRenderer)))).enabled = true;
			((SpriteRenderer)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).RIndexs [0]].GetComponent (typeof(SpriteRenderer)))).enabled = true;

			((SpriteRenderer)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).LIndexs [0]].GetComponent (typeof(SpriteRenderer)))).sprite = ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).parkingLSmallCube.sprite;
			((SpriteRenderer)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).RIndexs [0]].GetComponent (typeof(SpriteRenderer)))).sprite = ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).parkingRSmallCube.sprite;

			((MatrixCube)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).LIndexs [0]].GetComponent (typeof(MatrixCube)))).CubeColor = curLColor;
			((MatrixCube)(matrixCubes [beginPoint + ((ParkingCube)(cubes [0].GetComponent (typeof(ParkingCube)))).RIndexs [0]].GetComponent (typeof(MatrixCube)))).CubeColor = curRColor;

			// ClearCubes reads the preview's SideScore and position, so it must run before Advance
			// resets the preview for the next piece.
			ClearCubes ();
			Advance ();
			SoundManager.instance.OnPlaySfx(2);
			foreach (Collider2D cd in buttons) {
				cd.enabled = true;
			}
		} else {
			// Parks the preview off-screen while the piece tweens back to its slot.
			emptyCube.transform.position = new Vector2(-6, -3);
			LeanTween.moveX (cubes[0], -1.42f, 0.15f).setEase (LeanTweenType.easeOutCubic).setOnComplete (OnCubeTweenComplete);
			LeanTween.moveY (cubes[0], -3.04f, 0.15f).setEase (LeanTweenType.easeOutCubic);
			((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).ResetEmptyCube();
			StartCoroutine (DetectBtn(0.15f));
		}
		// In both branches the preview stays hidden until the next drag enables it.
		emptyCube.enabled = false;
	}
	
	/// <summary>
	/// Counts frame time rather than waiting with WaitForSeconds, and re-enables every button once
	/// time has passed.
	/// </summary>
	public virtual IEnumerator DetectBtn(float time){
		bool isTrue = true;
		float currentTime= 0;
		while (isTrue) {
			currentTime +=Time.deltaTime;
			if(currentTime >= time){
				foreach (Collider2D cd in buttons) {
					cd.enabled = true;
				}
				isTrue =false;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Scans each 2×2 block and flags its cells for clearing when they match, then clears all
	/// flagged cells together and scores the turn. Flags are gathered first, so one cell can count
	/// towards overlapping blocks.
	/// </summary>
	public virtual void ClearCubes () {
		int index = 0;
		int lColor = 0;
		int removeCount = 0;
		bool isClear = false;
		var numArray = new Array ();
		int nCount = 0;
		int length = 0;
		bool isExsit = false;
		// The top-left corner runs over the 5×5 positions that leave room for the neighbours at
		// +1, +6 and +7.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				lColor = ((MatrixCube)(matrixCubes[index].GetComponent(typeof(MatrixCube)))).CubeColor;
				if (lColor != -1) {
					// A top-left cell of colour 2 acts as a wildcard. Its other three cells must
					// all be filled, and every non-2 colour among them must be the same.
					if (lColor == 2) {
						if (((MatrixCube)(matrixCubes[index + 1].GetComponent(typeof(MatrixCube)))).CubeColor != -1) {
							length++;
							if (((MatrixCube)(matrixCubes[index + 1].GetComponent(typeof(MatrixCube)))).CubeColor != 2) {
								numArray.push (((MatrixCube)(matrixCubes[index + 1].GetComponent(typeof(MatrixCube)))).CubeColor);
							}
						}

						if (((MatrixCube)(matrixCubes[index + 7].GetComponent(typeof(MatrixCube)))).CubeColor != -1) {
							length++;
                            if (((MatrixCube)(matrixCubes[index + 7].GetComponent(typeof(MatrixCube)))).CubeColor != 2) {
								numArray.push (((MatrixCube)(matrixCubes[index + 7].GetComponent(typeof(MatrixCube)))).CubeColor);
							}
                        }

						if (((MatrixCube)(matrixCubes[index + 6].GetComponent(typeof(MatrixCube)))).CubeColor != -1) {
							length++;
							if (((MatrixCube)(matrixCubes[index + 6].GetComponent(typeof(MatrixCube)))).CubeColor != 2) {
								numArray.push (((MatrixCube)(matrixCubes[index + 6].GetComponent(typeof(MatrixCube)))).CubeColor);
							}
                        }

						nCount = numArray.length;

						if (length >= 3) {

							for (int k = 0; k < nCount; k++) {

								// Each colour is compared with the next, and the last with itself.
								// For example [1,1] matches, while [1,0] breaks with isExsit
								// false. If all three neighbours are 2, the list is empty and
								// isExsit stays false.
								if (object.Equals (numArray [k], numArray [Mathf.Min(k+1, nCount -1)])) {

									isExsit = true;
								} else {

									isExsit = false;
									break;
								}
							}
						}
						

						if (isExsit) {
							((MatrixCube)(matrixCubes [index].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
							((MatrixCube)(matrixCubes [index + 1].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
							((MatrixCube)(matrixCubes [index + 6].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
							((MatrixCube)(matrixCubes [index + 7].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
						}
						// Per-block state is reset before the next corner.
						length = 0;
						nCount = 0;
						isExsit = false;
						numArray.Clear ();
					} else if (((MatrixCube)(matrixCubes[index].GetComponent(typeof(MatrixCube)))).CubeColor == lColor || ((MatrixCube)(matrixCubes[index].GetComponent(typeof(MatrixCube)))).CubeColor == 2) {
						if (((MatrixCube)(matrixCubes[index + 1].GetComponent(typeof(MatrixCube)))).CubeColor == lColor || ((MatrixCube)(matrixCubes[index + 1].GetComponent(typeof(MatrixCube)))).CubeColor == 2) {
							if (((MatrixCube)(matrixCubes[index + 6].GetComponent(typeof(MatrixCube)))).CubeColor == lColor || ((MatrixCube)(matrixCubes[index + 6].GetComponent(typeof(MatrixCube)))).CubeColor == 2) {
                                if (((MatrixCube)(matrixCubes[index + 7].GetComponent(typeof(MatrixCube)))).CubeColor == lColor || ((MatrixCube)(matrixCubes[index + 7].GetComponent(typeof(MatrixCube)))).CubeColor == 2) {
									((MatrixCube)(matrixCubes [index].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
									((MatrixCube)(matrixCubes [index + 1].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
									((MatrixCube)(matrixCubes [index + 6].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
									((MatrixCube)(matrixCubes [index + 7].GetComponent (typeof(MatrixCube)))).ClearFlag = true;
								}
							}
						}
					}
				}
				index++;
			}
			// Skips column 5, so index moves to the next row's first cell. The largest corner is
			// 28, whose +7 neighbour is 35.
			index++;
		}

		// Each flagged cell plays Bloom, loses its flag and becomes empty (-1).
		for (int i = 0; i < 36; i++) {
			if (((MatrixCube)(matrixCubes[i].GetComponent(typeof(MatrixCube)))).ClearFlag) {
				removeCount++;
				StartCoroutine (((MatrixCube)(matrixCubes[i].GetComponent(typeof(MatrixCube)))).Bloom ());
				((MatrixCube)(matrixCubes [i].GetComponent (typeof(MatrixCube)))).ClearFlag = false;
				((MatrixCube)(matrixCubes [i].GetComponent (typeof(MatrixCube)))).CubeColor = -1;
				isClear = true;
			}
		}

		if (isClear) {
			// Cleared cells score quadratically. One block gives 4×4×25 = 400; two blocks sharing
			// two cells clear 6, giving 900. SideScore and basicScore are added in both branches.
			score = (removeCount * removeCount) * 25 + (((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).SideScore + GameData.basicScore);
			GameData.money += 15;
			numberManager.SetCoinUpAni (0, 15, new Vector2 (2.4f, 4));
			numberManager.SetMoney(GameData.money);
			numberManager.SetMoney (GameData.money);
			SoundManager.instance.OnPlaySfx (3);
		} else {
			score = ((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).SideScore + GameData.basicScore;
		}
		numberManager.SetScore (score);
		// The popup uses the preview's position, so the preview is moved away only afterwards.
		numberManager.SetUpAni (score, emptyCube.transform.position);
		emptyCube.transform.position = new Vector2 (-6, -3);
        numArray = null;
    }

	/// <summary>
	/// Ends a level-mode round. Every 0.7 s it empties one row from the top, scoring 300 minus 50
	/// per occupied cell, so a full row gives 0. After six rows it shows the ad and the win panel.
	/// </summary>
	public virtual IEnumerator CubeBonus () {
		bool isTrue = true;
		int begin = 0;
		int end = 6;
		int rowCount = 0;
		float currentTime = 0;
		int bonus = 300;
		float yPos = 4.2f;
		while (isTrue) {
			currentTime +=Time.deltaTime;

			if(currentTime > 0.7f){
				currentTime = 0;
				for (int i = begin; i < end; i++) {
					if(((SpriteRenderer)(matrixCubes[i].GetComponent(typeof(SpriteRenderer)))).enabled){
						StartCoroutine (((MatrixCube)(matrixCubes[i].GetComponent(typeof(MatrixCube)))).Bloom ());
						((MatrixCube)(matrixCubes [i].GetComponent (typeof(MatrixCube)))).CubeColor = -1;
						bonus -= 50;

					}
				}
				numberManager.SetScore(bonus);
				// 4.2 - rowCount is the y of the row just emptied.
				numberManager.SetUpAni (bonus, new Vector2 (2, yPos - rowCount));
				SoundManager.instance.OnPlaySfx(3);
				rowCount++;
				begin += 6;
				end += 6;
				bonus = 300;
				
				if(rowCount >=6) isTrue =false;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		AdsManager.instance.CallAds();
		numberManager.WinShowScorePanel();
	}

	/// <summary>
	/// Flips orientation and swaps the preview's snap offsets. The preview turns at once, while the
	/// piece turns over 0.18 s and the buttons come back after the same time. The click sound plays
	/// even when the turn is refused.
	/// </summary>
	public virtual void RotateCube () {
		if(!isCubeTween && !isRotate){
			isRotate = true;
			isHorizontal = !isHorizontal;
			emptyCubeInitX = isHorizontal ? -3:-3.5f;
			emptyCubeInitY = isHorizontal ? 5.2f:4.7f;
			// -270 is not greater than -270, so the next step wraps to 0 instead of -360.
			currentAngle = currentAngle > -270 ? currentAngle - 90 : 0;
			emptyCube.transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
			LeanTween.rotate (cubes[0], new Vector3 (0, 0, currentAngle), 0.18f).setEase (LeanTweenType.easeInOutCubic).setOnComplete (OnRotateComplete);
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).ChangeCubeIndex();
			foreach (Collider2D cd in buttons) {
				cd.enabled = false;
			}
			StartCoroutine(DetectBtn(0.18f));
		}
		SoundManager.instance.OnPlaySfx (1);
	}

	public virtual void OnRotateComplete () {
		LeanTween.cancel (cubes[0]);
		isRotate = false;
	}

	/// <summary>
	/// Costs 50 coins to skip the active piece through Advance, which does nothing while a tween or
	/// turn is running even though the coins were taken.
	/// </summary>
	public virtual void DeleteCube () {
		if (GameData.money >= 50 && !isCubeTween && !isRotate) {
			GameData.money -= 50;
			numberManager.SetCoinUpAni (1, 50, new Vector2 (0.93f, -3.85f));
			numberManager.SetMoney(GameData.money);
			Advance ();
		}
		SoundManager.instance.OnPlaySfx (1);
	}

	public virtual void Advance () {
		int rndNumber;
		int i;
		// Nothing advances the queue while a piece is sliding in or turning; isCubeTween stays
		// true until the slide-in finishes, and SetCube refuses a placement until then.
		if (!isCubeTween && !isRotate) {
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).ResetCubeIndex();
			// The spent piece is reset to horizontal and moved off-screen to the right, so
			// CubeTween slides it into the last queue slot.
			cubes[0].transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
			cubes[0].transform.position = new Vector2(5f, -5.18f);
		
			// Same colour rule as Awake, using the current colorLevel.
			rndNumber =  Random.Range (0, colorLevel);
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).parkingLSmallCube.sprite = smallCubesPool [rndNumber].sprite;
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).LCubeColor = rndNumber;

			rndNumber =  Random.Range (0, colorLevel);
			if (rndNumber == 2)
				rndNumber = Random.Range (0, 2);
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).parkingRSmallCube.sprite = smallCubesPool [rndNumber].sprite;
			((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).RCubeColor = rndNumber;
			isHorizontal = true;
			isCubeTween = true;
			currentAngle = 0;
			emptyCubeInitX = -3;
			emptyCubeInitY = 5.2f;
			emptyCube.transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
			// Rotates the queue: slot 1 becomes active, slot 2 moves up, and the spent piece goes
			// to the back.
			tempCube = cubes[0];
			cubes[0] = cubes[1];
			cubes[1] = cubes[2];
			cubes[2] = tempCube;
			leftCount = Mathf.Max (0, leftCount -1);
			if (GameData.infinityMode) {
				// Infinity mode, starting from 100 left and countLevel 83: at 83 left, countLevel
				// becomes 43 and colorLevel 4; at 43 left, countLevel becomes 3 and colorLevel 5.
				// After that the check fails for good.
				if(leftCount <= countLevel && countLevel >= 43){
					countLevel = countLevel - 40;
					colorLevel++;
				}
			} else {


				// Level mode raises colorLevel to 4 once. Setting countLevel to -2 stops this from
				// firing again, since leftCount never drops below 0.
				if (leftCount <= countLevel) {
					countLevel = -2;
					colorLevel = 4;
				}

				// Hides the queue slots that have no pieces left: at 2 left slot 2 hides, at 1
				// left slots 1 and 2, at 0 left all three.
				if(leftCount <=2){
					for(i = 0 ; i <3 ; i++) {
						cubes[i].SetActive(i >= leftCount ? false : true);
                    }
				}



				// With no pieces left, input and grid colliders are switched off and CubeBonus
				// plays out the round.
				if (leftCount <= 0) {
						foreach (Collider2D cd in buttons) {
							cd.enabled = false;
						}
						foreach (KeyValuePair<int, GameObject> kv in matrixCubes) {
							((Collider2D)(kv.Value.GetComponent(typeof(Collider2D)))).enabled = false;
						}
						numberManager.ShowClear ();
						StartCoroutine (CubeBonus ());
				}
				numberManager.SetLeft (leftCount);

			}
			((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).LCubeColor = ((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).LCubeColor;
			((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).RCubeColor = ((ParkingCube)(cubes[0].GetComponent (typeof(ParkingCube)))).RCubeColor;
			((EmptyCube)(emptyCube.GetComponent (typeof(EmptyCube)))).ResetEmptyCube();
			// Sets isCubeTween, set above, back to false when the new active piece finishes
			// sliding in.
			CubeTween ();
		}
	}

	/// <summary>
	/// Re-enables the input that Advance's round end or ReadyFinish turned off, and closes the
	/// panel.
	/// </summary>
	public virtual void OnCloseScorePanel () {
		foreach (Collider2D cd in buttons) {
			cd.enabled = true;
		}
		foreach (KeyValuePair<int, GameObject> kv in matrixCubes) {
			((Collider2D)(kv.Value.GetComponent(typeof(Collider2D)))).enabled = true;
		}
		numberManager.ClosePanel ();
		SoundManager.instance.OnPlaySfx (1);
	}
	
	/// <summary>
	/// In level mode, stores a better total as the high score and reports it when signed in. It
	/// then resets the level state, saves money, and fades to scene "000".
	/// </summary>
	public virtual void GoToBegin(){
		if (!GameData.infinityMode && numberManager.TotalScore > GameData.highScore) {
			GameData.highScore = numberManager.TotalScore;
			PlayerPrefs.SetInt ("HighScore", GameData.highScore);
			if(Social.localUser.authenticated)
				ReportScore(GameData.highScore, GameData.androidLeaderboard);
		}
		GameData.levelIndex = 0;
		GameData.initScore = 0;
		PlayerPrefs.SetInt ("Money", GameData.money);
		PlayerPrefs.Save ();
		SoundManager.instance.OnPlayBdSound(false);
		fading.gameObject.SetActive(true);
		AdsManager.instance.CallAds();
		LeanTween.alpha (fading.gameObject, 1, 0.5f).setEase (LeanTweenType.easeOutCubic).setOnComplete (OnFadingTweenComplete);
		SoundManager.instance.OnPlaySfx (1);
	}

	/// <summary>
	/// The scene loads first and the overlay's tween is cancelled afterwards.
	/// </summary>
	public virtual void OnFadingTweenComplete(){
		Application.LoadLevel ("000");
		LeanTween.cancel (fading.gameObject);
	}
	
	/// <summary>
	/// Saves money and fades into scene "001" with the level state unchanged, so the same level
	/// replays.
	/// </summary>
	public virtual void Retry(){
		fading.gameObject.SetActive(true);
		PlayerPrefs.SetInt ("Money", GameData.money);
		PlayerPrefs.Save ();
		LeanTween.alpha (fading.gameObject, 1, 0.5f).setEase (LeanTweenType.easeInOutCubic).setOnComplete (OnLevelFadInTweenComplete);
		SoundManager.instance.OnPlaySfx (1);
	}

	/// <summary>
	/// Level mode carries the current score forward as the next level's starting score; infinity
	/// mode resets it to 0.
	/// </summary>
	public virtual void NextLevel(){
		GameData.levelIndex++;
		if(!GameData.infinityMode)
			GameData.initScore = GameData.currentScore;
		else
			GameData.currentScore = 0;
		PlayerPrefs.SetInt ("Money", GameData.money);
		PlayerPrefs.Save ();
		fading.gameObject.SetActive(true);
		LeanTween.alpha (fading.gameObject, 1, 0.5f).setEase (LeanTweenType.easeInOutCubic).setOnComplete (OnLevelFadInTweenComplete);
		SoundManager.instance.OnPlaySfx (1);
	}

	public virtual void OnLevelFadInTweenComplete(){
		Application.LoadLevel ("001");
		LeanTween.cancel (fading.gameObject);
	}

	/// <summary>
	/// Locks the board and shows the score panel.
	/// </summary>
	public virtual void ReadyFinish () {
		foreach (Collider2D cd in buttons) {
			cd.enabled = false;
		}
		foreach (KeyValuePair<int, GameObject> kv in matrixCubes) {
			((Collider2D)(kv.Value.GetComponent(typeof(Collider2D)))).enabled = false;
		}
		numberManager.ShowScorePanel ();
		SoundManager.instance.OnPlaySfx (1);
	}
	
	/// <summary>
	/// Converts the score to a long and casts the leaderboard id to string; the callback only logs
	/// the result.
	/// </summary>
	public virtual void ReportScore ( object score,  object leaderboardID) {
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(System.Convert.ToInt64(score), ((string)(leaderboardID)),  success =>
		                   {
									Debug.Log(success ? "Reported score successfully" : "Failed to report score");
								});
	}
	/// <summary>
	/// Both handlers open a fixed external page in the system browser.
	/// </summary>
	public virtual void OpenTwitterURL () {
		Application.OpenURL ("https://twitter.com/elvevan/");

	}
	public virtual void OpenFacebookURL () {
		Application.OpenURL ("https://www.facebook.com/elvevan");

	}
	public virtual float ToDecimalPlace (float value,  int places) {
		// Rounds to places decimals; for 2 places -1.4199 becomes -1.42. Position maths goes
		// through it so float drift does not build up.
		float multVal = (int)Mathf.Pow (10, places);
		return Mathf.Round (value * multVal) / multVal;
	}
	/// <summary>
	/// Runs only when the app is paused, not when it resumes. Level mode updates and reports the
	/// high score, and every pause saves high score and money.
	/// </summary>
	public virtual void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			if (!GameData.infinityMode && numberManager.TotalScore > GameData.highScore) {
				GameData.highScore = numberManager.TotalScore;
				PlayerPrefs.SetInt ("HighScore", GameData.highScore);
				if(Social.localUser.authenticated)
					ReportScore(GameData.highScore, GameData.androidLeaderboard);
			}
			PlayerPrefs.SetInt ("HighScore", GameData.highScore);
			PlayerPrefs.SetInt ("Money", GameData.money);
			PlayerPrefs.Save ();
		}
	}
}
