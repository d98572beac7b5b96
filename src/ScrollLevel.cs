/*
 * Drives a level-select panel of three pages laid out side by side at local x 0, -1024 and -2048.
 * The player drags the panel by touch or mouse, or steps through it with arrow buttons. Update
 * moves the panel by a per-frame speed taken from the drag. When the press ends or leaves the
 * central rectangle, the panel snaps to the nearest page with an iTween move, and a coroutine sets
 * isSetArranged once that move has had time to finish. Level progress is stored in PlayerPrefs
 * keys "level1" to "level30", seeded on first run, and setLevel acts only when the panel is
 * settled, either loading bike selection or showing a locked alert that blocks scrolling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollLevel : MonoBehaviour {


	/// <summary>
	/// Copied into the static isStars in Awake; SetLevelImages uses it to choose per-progress
	/// sprites or one plain unlocked sprite.
	/// </summary>
	public bool stars;


	public Transform textLeveNum;

	public UnityEngine.UI.Image rightButton;
	public UnityEngine.UI.Image leftButton;

	public RawImage loadingImage;
	public RawImage alertLevelLocked;

	/// <summary>
	/// SetLevelImages indexes this by level (0 to 29) and levelImgTexture with 0 for locked and 1
	/// to 4 for unlocked, so these arrays need at least 30 and 5 entries.
	/// </summary>
	public  UnityEngine.UI.Image [ ] levelsImage;
	public Sprite [ ] levelImgTexture;

	private int MAX_LEVEL = 30;

	public static bool isStars;
	 /// <summary>
	 /// Set just before the bike selection scene loads; being static, it outlives this scene.
	 /// </summary>
	 public static int selectedLevel = 1;
	 /// <summary>
	 /// Cleared while the locked-level alert is up; while false, dragging and both arrow buttons do
	 /// nothing.
	 /// </summary>
	 public static bool isSetScrollable = true;
	
	public static bool isComingFromAreaScene;
	public bool mobile = true;
	private Vector3 currentPos;
	private Vector3 prevPos;
	private Vector3 deltaPos;
	private bool isPressed;


	private RectTransform  rectTransform;

	 /// <summary>
	 /// Soft bounds 10 units beyond the first and last page; past them the drag speed is divided so
	 /// the panel resists.
	 /// </summary>
	 private int X_MIN_VAL ;
	 private int X_MAX_VAL;
	 private float speed ;
	
	private int [ ] valOfLevelsSet; 

	/// <summary>
	/// False while the panel is being dragged or snapped; CheckLevelStatus ignores taps until it is
	/// true again.
	/// </summary>
	private bool isSetArranged;
	private int rightButtonCount;
	private int leftButtonCount;
	/// <summary>
	/// True for the length of an arrow move plus 0.1 s; it blocks further arrow presses, snapping
	/// and the arrow visibility updates.
	/// </summary>
	private bool isButtonPressed;
	private Rect setsRect;
	
	private Vector2 LEVELSETSIZE;


	public static ScrollLevel instance;
	
	
	
	void Awake(){
		isStars = stars;
		rectTransform = gameObject.GetComponent<RectTransform > ();

		// The set area is 835 by 550 on a 1024 by 768 reference, scaled with integer math: a
		// 1280-wide screen gives 835 * 1280 / 1024 = 1043.
		LEVELSETSIZE = new Vector2( 835 * Screen.width / 1024,  550 * Screen.height / 768);
		
		if(loadingImage != null)
		loadingImage.gameObject.SetActive(false);
		instance = this;

	}
	void Start () {
		

		valOfLevelsSet = new int[3];
		valOfLevelsSet[0] = 0 ;
		valOfLevelsSet[1] = -1024 ;
		valOfLevelsSet[2] = -2048 ;

		// Gives -2058, ten units past the last page.
		X_MIN_VAL = valOfLevelsSet[2] -10;
		X_MAX_VAL = 10;

		isSetArranged = true;

		// Centred on screen, for example a 1024 by 768 screen gives a rect at (94.5, 109) of size
		// 835 by 550.
		setsRect = new Rect(Screen.width /2 - LEVELSETSIZE.x / 2,Screen.height/2 - LEVELSETSIZE.y/2,LEVELSETSIZE.x,LEVELSETSIZE.y);

		leftButton.gameObject.SetActive(false);

		//LEVEL MAKING HERE .......
		if(PlayerPrefs.GetInt ("flag11") == 0){
			for(int i = 1 ; i<= MAX_LEVEL ; i++){
				PlayerPrefs.SetInt("level"+ i , -1);
			}
			PlayerPrefs.SetInt ("level1" , 0);
			PlayerPrefs.SetInt ("flag11" , 1);
		}
		alertLevelLocked.gameObject.SetActive (false);

		SetLevelImages ();

	}
	 void Update () {
		
		handleTouchButtons();

		if(mobile){

			// Reset each frame to an off-screen point, so a frame with no touch counts as outside
			// setsRect and triggers the snap below once the finger has lifted.
			currentPos = new Vector3(-500 , -500 , -500 );
			
			if(Input.touchCount> 0){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
					
					currentPos = Input.GetTouch(0).position;
					
					if(setsRect.Contains(currentPos) ){
						
						isPressed = true;
					}
					
					
				}				
				
				if(touch.phase == TouchPhase.Moved){
					currentPos = touch.position;
					
					if(isPressed && isSetScrollable){
						isSetArranged = false;
						
						speed = touch.deltaPosition.x;			
						// Past either soft bound, the drag moves the panel at a fifth of the
						// finger's speed.
						if(rectTransform.localPosition.x > X_MAX_VAL || rectTransform.localPosition.x < X_MIN_VAL){
							speed = speed / 5;
						}
					}
				}
				if(touch.phase == TouchPhase.Stationary){
					currentPos = touch.position;
					if(isPressed && isSetScrollable){
						isSetArranged = false;
						speed = touch.deltaPosition.x /1.5f ;
						if(rectTransform.localPosition.x > X_MAX_VAL ){
							speed = speed / 5;
						}else if(rectTransform.localPosition.x < X_MIN_VAL){
							speed = speed / 5;
						}	
					}
				}
				// The lift point may still be inside setsRect; the next frame, with no touch,
				// falls back to the off-screen point and snaps.
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ){
					
					currentPos = touch.position;
					
				}	
			}
			
			// Snaps to the page nearest the current offset; for example, x = -700 gives lastPos
			// 0.68, so the panel goes to -1024.
			if(!setsRect.Contains(currentPos) && isPressed ){
				speed = 0;
				
				float lastPos = -1 *rectTransform.localPosition.x /1024;
				
				isPressed = false;			
				
				if(lastPos <= 0.5){
					arrangeLevelSet( valOfLevelsSet[0]);				
				}else if(lastPos > 0.5 && lastPos < 1.5){
					arrangeLevelSet( valOfLevelsSet[1]);				
				}else{
					arrangeLevelSet( valOfLevelsSet[2]);
				}			
				
			}


		 }else{

			 // prevPos equals currentPos on the press frame, so the first drag delta is zero.
			 if(Input.GetMouseButtonDown(0)){
				currentPos = Input.mousePosition;
				prevPos = currentPos;
				
				if(setsRect.Contains(currentPos)){
					isPressed = true;
				}
			 }
			

			// currentPos here still holds the last frame's mouse position, so dragging out of the
			// rect also ends the press and snaps.
			if(Input.GetMouseButtonUp(0) || !setsRect.Contains(currentPos)){
				if(isPressed ){
					isPressed = false;
					
					float lastPos = -1 *rectTransform.localPosition.x /1024;
					
					if(lastPos <= 0.5){
						arrangeLevelSet(valOfLevelsSet[0]);
						
					}
					if(lastPos > 0.5 && lastPos < 1.5){
						arrangeLevelSet(valOfLevelsSet[1]);
						
					}
					if(lastPos >= 1.5){
						arrangeLevelSet(valOfLevelsSet[2]);
						
					}
					print(lastPos);
					
				}
				
			}

			
			if(isPressed && isSetScrollable){
				
				currentPos = Input.mousePosition;
				deltaPos.x = currentPos.x - prevPos.x;
				speed = deltaPos.x;
				prevPos = currentPos;
				
				isSetArranged = false;
				
				if(rectTransform.localPosition.x > X_MAX_VAL ){
					speed = speed / 3;
				}else if(rectTransform.localPosition.x < X_MIN_VAL){
					speed = speed / 3;
				}
			}
			else {
				// With no active drag, this frame adds nothing, so only a tween moves the panel.
				speed = 0;
				
			}
		 }
		

		rectTransform.localPosition= new Vector3(rectTransform.localPosition.x + speed , rectTransform.localPosition.y , rectTransform.localPosition.z);
		
	}
	
	
	/// <summary>
	/// Moves at a fixed 1500 units per second, so a distance of 324 takes 0.216 s. The coroutine
	/// sets isSetArranged after that time, and a zero distance sets it at once. Nothing happens
	/// while an arrow move is running.
	/// </summary>
	void arrangeLevelSet(int targetPos){
		
		if(!isButtonPressed){
			float speed = 1500;		
			float distanceToCover = rectTransform.localPosition.x - targetPos ;
			
			distanceToCover = distanceToCover >0? distanceToCover: -1*distanceToCover;	
			
			float time = distanceToCover / speed;
			StartCoroutine(SetTheLevelPosition(time));
			
			if(time ==  0){
				isSetArranged = true;
				return;
			}
			iTween.MoveTo(rectTransform.gameObject , iTween.Hash("position", new Vector3(targetPos , rectTransform.localPosition.y , rectTransform.localPosition.z),
			                                                     "isLocal",true,
			                                                     "time",time,
			                                                     "easeType",iTween.EaseType.linear));
			
		}
	}
	
	IEnumerator SetTheLevelPosition(float dur){
		yield return new WaitForSeconds(dur);
		
		isSetArranged = true;
			
	}
	
	public bool getIsSetArranged(){
		return isSetArranged;
	}
	
	/// <summary>
	/// Shifts the panel one page to the left over 0.4 s and hides this button until
	/// handleTouchButtons shows it again. It is ignored during a drag, while the alert is up, or
	/// during another arrow move.
	/// </summary>
	public void rightButtonPressed(){
		
		print("right");
		if(!isButtonPressed && isSetScrollable && !isPressed){
			isButtonPressed = true;
			rightButtonCount++;
			rightButton.gameObject.SetActive(false);
			float targetPos =  rectTransform.localPosition.x - 1024; 
			float timeToCover = 0.4f;
			
			iTween.MoveTo(rectTransform.gameObject , iTween.Hash("position", new Vector3(targetPos , rectTransform.localPosition.y , rectTransform.localPosition.z),
			                                                     "isLocal",true,
			                                                     "time",timeToCover,
			                                                     "easeType",iTween.EaseType.linear));
			StartCoroutine(allowButtonPressedAfterDelay(timeToCover));
			if(PlaySound.instance != null ){
				PlaySound.instance.playButtonSound();
			}
		}
	}
	
	/// <summary>
	/// The extra 0.1 s keeps handleTouchButtons from changing the arrows until the tween has ended.
	/// </summary>
	IEnumerator allowButtonPressedAfterDelay(float dur){
		
		yield return new WaitForSeconds(dur  + 0.1f);
		
		isButtonPressed = false;
		
	}
	
	/// <summary>
	/// Mirror of rightButtonPressed: moves the panel one page to the right.
	/// </summary>
	public void leftButtonPressed(){
		
		if(!isButtonPressed && isSetScrollable && !isPressed){
			
			isButtonPressed = true;
			leftButtonCount++;
			leftButton.gameObject.SetActive(false);
			float targetPos =  rectTransform.localPosition.x + 1024; 
			float timeToCover = 0.4f;
			
			iTween.MoveTo(rectTransform.gameObject , iTween.Hash("position", new Vector3(targetPos , rectTransform.localPosition.y , rectTransform.localPosition.z),
			                                                     "isLocal",true,
			                                                     "time",timeToCover,
			                                                     "easeType",iTween.EaseType.linear));
			
			StartCoroutine(allowButtonPressedAfterDelay(timeToCover));
			if(PlaySound.instance != null ){
				PlaySound.instance.playButtonSound();
			}
		}
	}
	
	/// <summary>
	/// Runs every frame, and later checks override earlier ones: at x &lt;= -2048 the right arrow
	/// is hidden even though the previous check showed it, and that last check ignores
	/// isButtonPressed.
	/// </summary>
	private void handleTouchButtons(){
		
		if(rectTransform.localPosition .x >= 0 && !isButtonPressed){
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
			
		}
		if(rectTransform.localPosition .x <= valOfLevelsSet[1]  && !isButtonPressed){
			rightButton.gameObject.SetActive(true);
			leftButton.gameObject.SetActive(true);
		}
		
		if(rectTransform.localPosition .x <= valOfLevelsSet[2] ){
			rightButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Loads the scene named "level" plus the number without checking whether the level is locked.
	/// </summary>
	public void setLevelDirectly(int levelNum){
		ActiveLoadingImage (true);
		Application.LoadLevel("level"+levelNum);
	}

	public void loadBikeSelectionScence(){
		ActiveLoadingImage(true);
		Application.LoadLevel("BikeSelection");
	}


	public void setLevel(int levelNum){
		StartCoroutine( CheckLevelStatus(levelNum));
	}

	/// <summary>
	/// A stored value of 0 or more means unlocked and -1 means locked. Taps made while the panel is
	/// not settled are dropped.
	/// </summary>
	IEnumerator CheckLevelStatus( int levelNum){
		yield return new WaitForSeconds(.001f);
		int selectedLvlStatus = PlayerPrefs.GetInt("level"+ levelNum);
		if(isSetArranged){
			if(selectedLvlStatus >= 0 ){
				ActiveLoadingImage(true);
				selectedLevel = levelNum;
				isComingFromAreaScene = true;
				loadBikeSelectionScence();
			}else{
				showLevelLockedAlert();
				if(PlaySound.instance != null){
					PlaySound.instance.playAlertSound();
				}
			}
		}
	
	
	
	}
	private void ActiveLoadingImage(bool status){
		if(loadingImage != null ){
			loadingImage.gameObject.SetActive(status);
		}

	}
	
	/// <summary>
	/// Disables scrolling until canceLevelLockedAlert restores it.
	/// </summary>
	public void showLevelLockedAlert(){
		
		alertLevelLocked.gameObject.SetActive(true);
		isSetScrollable = false;
		
	}
	
	public void canceLevelLockedAlert(){
		
		alertLevelLocked.gameObject.SetActive(false);
		isSetScrollable = true;
		if(PlaySound.instance != null ){
			PlaySound.instance.playButtonSound();
		}
	}
	


	
	/// <summary>
	/// Values are clamped to 3, so with stars a stored 2 selects levelImgTexture[3]. Unlocked
	/// levels also get a number label whose font scales from 60 at 1024 width, so 2048 wide gives
	/// 120.
	/// </summary>
	public void SetLevelImages(){
		
		for(int i = 0 ; i < MAX_LEVEL ; i++){
			int val = PlayerPrefs.GetInt("level" + (i + 1));
			val = val > 3 ? 3 : val;
			if(val >= 0 ){
				if(isStars){
					levelsImage[i].sprite = levelImgTexture[val +1];
				}else{
					levelsImage[i].sprite = levelImgTexture[1];
				}
				Transform objNumText = Instantiate(textLeveNum , new Vector3(0 ,0, 0) , Quaternion.identity) as Transform;
				objNumText.SetParent(levelsImage[i].transform);
				
				
				RectTransform rect = objNumText.GetComponent<RectTransform>();
				
				rect.localPosition = new Vector3(0,20,0);
				Text mytext = objNumText.GetComponent<Text>();
				mytext.fontSize = 60 * Screen.width /1024;
				mytext.text = string.Empty + (i+1) ;
				
				
			}else{
				levelsImage[i].sprite = levelImgTexture[0];
			}
		}
		
		
		
	}
	
	
	
	
	
}
