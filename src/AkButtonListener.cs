using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class that turns raw mouse or touch input into press, hold, enter, exit, up and click
/// events by hit-testing the pointer against the button's rect each frame; subclasses override the
/// virtual On* hooks.
/// </summary>
public class AkButtonListener : MonoBehaviour {

	private RawImage imageComponent;

	public Texture heldTexture;

	public enum ZoomType { zoomOut, zoomIn,none };
	public ZoomType zoomType;
	
	private int heldStatus;
	public bool scaleOnHold=true;
	
	private static int globalHeldStatus;
	
	private int isRecting;
	private int isSelected;
	private int wasSelected;
	private int mouseStatus;
	private static int isSomeoneSelected;
	
	private int isButtonPressed;
	
	private Texture buttonEnter;
	private Texture buttonDown;
	private Texture buttonHold;
	private Texture buttonClicked;
	private Texture buttonUp;
	private Texture buttonExit;
	

	private float ActualHeight;
	private float ActualWidth;
	private float ActualX;
	private float ActualY;
	
	private Vector3 PositionBackUp;
	
	private float ConstantPercentage=5.5f;

	protected Vector3 ActualScale;
	protected RectTransform rectTransform;
	
	void Awake()
	{
		OnAwake();
	}
	
	void Start () {
		// The image component is needed for every texture swap; the swaps only run when a held or
		// up texture is set, so a button without a RawImage works only if neither texture is set.
		imageComponent=transform.GetComponent<RawImage>();

		if(imageComponent!=null && (imageComponent.texture != null	))
		{
			// The resting texture is also used for click and exit, so only heldTexture shows a
			// change.
			buttonUp=imageComponent.texture;
			buttonClicked=buttonUp;
			buttonExit=buttonUp;
		}

		if (heldTexture != null) {
				buttonEnter = heldTexture;
				buttonDown = heldTexture;
				buttonHold = heldTexture;
		}

		heldStatus=0;
		globalHeldStatus=0;
		isSelected=0;
		// This is static and shared by every button, so each button's Start clears it for all of
		// them.
		isSomeoneSelected=0;
		mouseStatus=0;

		rectTransform = (RectTransform)transform;
		ActualScale=rectTransform.localScale;
		// Hit size is the sizeDelta times the scale at Start, so later scale tweens do not change
		// the hit area. Example: width 200 at scale 0.5 gives a 100 wide hit box.
		ActualWidth=rectTransform.sizeDelta.x *ActualScale.x;
		ActualHeight=rectTransform.sizeDelta.y*ActualScale.y;
		ActualX=rectTransform.position.x;
		ActualY= rectTransform.position.y;
		OnStart();
	}
	
	// Update is called once per frame
	void Update () {
		
		// The rect is centred on the current position in screen pixels, which assumes a centred
		// pivot and a screen-space canvas.
		Rect buttonRect=new Rect(rectTransform.position.x-(ActualWidth/2),rectTransform.position.y-(ActualHeight/2),ActualWidth,ActualHeight);
		Vector2 pointerPosition=Input.mousePosition;
		isRecting=0;
		
		/////// Check if it was already selected
		if(isSelected==1)
			isRecting=1;
		
		///// On the mouse button down.. check if the button is pressed
		/////  and change the texture to Down
		if(Input.GetMouseButtonDown(0))
		{
			mouseStatus=1;
			
			if(buttonRect.Contains(pointerPosition))
			{
				isRecting=1;
				isSomeoneSelected=1;		
				OnButtonDown();
				
				if (buttonDown != null)
						imageComponent.texture= buttonDown;
				
				if(isButtonPressed==0)
				{
					isButtonPressed=1;				
				}
			}
			
		}
		
		
		///// On Mouse Button Up..  check if the selection has been made.
		if(Input.GetMouseButtonUp(0))
		{
			isButtonPressed=0;
			mouseStatus=0;
			
			if(wasSelected==1)
			{
				OnButtonUp();
				wasSelected=0;
				
				if (buttonUp != null)
						imageComponent.texture= buttonUp;
			}
				
			
			// A click fires on release over the button even if the press began elsewhere, since
			// this test does not check where the press started.
			if(buttonRect.Contains(pointerPosition))
			{	
				isSelected=0;
				isRecting=0;
				OnButtonClicked();
				
				if (buttonClicked != null)
						imageComponent.texture= buttonClicked;
			}
			
			// Any release clears the shared pressed flag, so a drag that ends off the button stops
			// enter events for all buttons.
			isSomeoneSelected=0;
		}
		
		///// Allows user to drag away from the button and still have it  trigger.
		if(mouseStatus==1 && isSomeoneSelected==1)
		{
			if(buttonRect.Contains(pointerPosition))
			{
				if(isRecting==0)
				{
					isRecting=1;
					OnButtonEnter();
					
					if (buttonEnter != null)
							imageComponent.texture= buttonEnter;
				}
			}
			
			
			if(!buttonRect.Contains(pointerPosition))
			{
				if(isRecting==1)
					isRecting=0;
			}
			
		}
		
		if(wasSelected==1)
		{
			// If the button moved more than 2 units since the press, for example inside a
			// scrolling list, the press is dropped so a scroll does not turn into a hold.
			if(Vector3.Distance(PositionBackUp,rectTransform.position)>2)
				isRecting=0;
		}
		
		///// changes the state of isSelected when pointer is over the button
		if(isRecting==1 && isButtonPressed==1)
		{
			// Setting this to 2 makes the selection happen once per press; it goes back to 0 on
			// release.
			isButtonPressed=2;
			
			if(isSelected==0)
			{
				isSelected=1;
				wasSelected=1;
				PositionBackUp=rectTransform.position;
			}
		}
		else if(isSelected==1)
		{			
			isSelected=0;
			
			OnButtonExit();
			
			if (buttonExit != null)
					imageComponent.texture= buttonExit;
		}
		
		
		///// If user is selected.. set textures
		if(isSelected==1 )
		{			
			// Runs on every frame while the button is held, not just once.
			OnButtonHold();

			if (buttonHold != null)
					imageComponent.texture= buttonHold;
		}
		
		
		
		
		// Subclass per-frame hook, called after all state changes for this frame.
		OnUpdate();
		
	}
	
	
	
	public virtual void OnAwake()
	{	//over write this method in order to use an on awake
		
	}
	
	public virtual void OnStart()
	{	//over write this method in order to use an on start
		
	}
	
	public virtual void OnUpdate()
	{	//over write this method to use an on update
		
	}
	
	public virtual void OnButtonEnter()
	{	//over write this method to use an on button enter
		
	}
	
	public virtual void OnButtonDown()
	{	//over write this method to use an on button down
		
	}
	
	public virtual void OnButtonHold()
	{	//over write this method to use an on button hold
		
	}
	
	public virtual void OnButtonClicked()
	{	//over write this method to use an on button clicked
		
	}
	
	public virtual void OnButtonUp()
	{	//over write this method to use an on button up
		
	}
	
	public virtual void OnButtonExit()
	{	//over write this method to use an on button exit
	}
}
