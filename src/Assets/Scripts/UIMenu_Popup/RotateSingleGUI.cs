/*
 * Redraws a GUITexture or GUIText element through the immediate-mode GUI, rotated by rotAngle.
 * Start hides the element, can take the parent texture's centre as referencePoint, then caches the
 * drawing rect and pivot once through calcRotateData. OnGUI draws at most once per frame, on a
 * Repaint event, rotating the GUI matrix before drawing. rotType 0 spins about the element's own
 * centre, 1 about referencePoint, and 2 first swings the rect by referenceAngle around
 * referencePoint, then spins it about its new centre.
 */
using UnityEngine;
using System;

[Serializable]
public class RotateSingleGUI : MonoBehaviour 
{
	public int		rotType		= 0;
	
	public float	rotAngle	= 10;
	
	public Vector2	referencePoint	= new Vector2();
	public float	referenceAngle		= 5;
	public	bool	referenceParent 	= false;
	
	public bool		isTexture 		= true;
	
	public Camera		popupCamera		= null;

	[NonSerialized]
	protected static Color	COLOR_FOCUSED 	= new Color(0.8f, 0.8f, 0.8f);
	[NonSerialized]
	protected static Color	COLOR_NORMAL 	= new Color(1, 1, 1);
	[NonSerialized]
	protected static Color	COLOR_DISABLED	= new Color(0.5f, 0.5f, 0.5f);

	protected Vector2	pivotPoint 	= new Vector2();
	
	[NonSerialized]
	protected static Color originalColor = COLOR_NORMAL;
	
	protected Rect	tempRect		= new Rect();
	
	protected GUIElement guiComponent;
	
	protected bool beGUIDrawCall				= false;
	
	protected int lastFrame_GUIDrawCall			= -1;
	




	// Use this for initialization
	

	public virtual new void Awake()
	{
		useGUILayout = false;
	}
	
	public virtual new void Start()
	{
		if(isTexture)
			guiComponent = guiTexture;
		else
			guiComponent = guiText;
		// Hidden so only the rotated copy drawn in OnGUI is visible.
		guiComponent.enabled = false;
		
		if(rotType != 0)
		{
			// Only used when rotType is not 0, and only if the parent has a GUITexture; the inset
			// centre is flipped into GUI coordinates.
			if(referenceParent)
			if(transform.parent && transform.parent.guiTexture)
		   		referencePoint = getpivotPoint(transform.parent.guiTexture.pixelInset, true);
		}

		// Rect and pivot are cached once, so later moves or resizes of the element are not
		// followed.
		calcRotateData(rotType, guiComponent);
			
			
	}
	
	 // Update is called once per frame
	public virtual new void Update () 
	{
	
	}

	public virtual  Vector2 getpivotPoint(Rect ScreenRect, bool toGUI)
	{
		// Example: rect (100, 50, 40, 20) gives centre (120, 60); with toGUI on a 600-pixel-high
		// screen it becomes (120, 540).
		Vector2	pivot 		=  new Vector2(ScreenRect.x + ScreenRect.width / 2, ScreenRect.y  + ScreenRect.height / 2);
		
		if(toGUI)
			pivot = new Vector2(pivot.x, Screen.height - pivot.y);
		
		return pivot;
	}
	
	public virtual Rect	rotateRect(Rect originalRect, Vector2 pivotPoint, float rotateAngle)
	{
		Vector2	tempVect2	= new Vector2();
		Vector3	tempVect3	= new Vector3();
		
		// Converted first, so pivotPoint must already be in GUI coordinates with y pointing down.
		originalRect = ScreentoGUI(originalRect);
		
		tempVect2 				= new Vector2(originalRect.x + originalRect.width /2, originalRect.y + originalRect.height /2);
		
    	tempVect2 		= tempVect2 - pivotPoint;
    	Quaternion	quatz		= Quaternion.AngleAxis(rotateAngle, Vector3.forward);
    	tempVect3				= new Vector3(tempVect2.x, tempVect2.y, 0);
    	
    	tempVect3 		= quatz * tempVect3;
    	tempVect2	= pivotPoint + new Vector2(tempVect3.x, tempVect3.y);
    	
    	return new Rect(tempVect2.x - originalRect.width / 2, tempVect2.y  - originalRect.height / 2, originalRect.width, originalRect.height);
	}


	public Rect		ScreentoGUI(Rect ScreenRect)
	{
		// Flips y from bottom-up screen space; for text the rect also grows 2 pixels on each side.
		// Example: y 50, height 20 on a 600-pixel screen gives GUI y 530.
		return new Rect(ScreenRect.x + (isTexture ? 0 : -2), Screen.height - ScreenRect.height - ScreenRect.y + (isTexture ? 0 : -2) , ScreenRect.width + (isTexture ? 0 : 4), ScreenRect.height + (isTexture ? 0 : 4));
	}

	public virtual void		calcRotateData(int _rotType, GUIElement _guiComponent)
	{
		switch (_rotType)
		{
			case 0:
				tempRect		= ScreentoGUI(_guiComponent.GetScreenRect());
				pivotPoint 		= getpivotPoint(tempRect, false);
				break;
			case 1:
				tempRect	= ScreentoGUI(_guiComponent.GetScreenRect());
				break;
			case 2:
				tempRect		= rotateRect(_guiComponent.GetScreenRect(), referencePoint, referenceAngle);
				pivotPoint 		= getpivotPoint(tempRect, false);
				break;
		}
	}
	
	public virtual	Vector2	RotateAroundPivot(int _rotType)
	{
		Vector2	returnPivotPoint = new Vector2();
		
		switch(_rotType)
		{
			case 0:
				GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
				returnPivotPoint = pivotPoint;
			break;
			
			case 1:
				GUIUtility.RotateAroundPivot(rotAngle, referencePoint);
				returnPivotPoint = referencePoint;
			break;
			
			case 2:
				returnPivotPoint = getpivotPoint(tempRect, false);
				GUIUtility.RotateAroundPivot(rotAngle, returnPivotPoint);
			break;
		}
		
		return returnPivotPoint;

	}
	
	public virtual void drawRotateGUI()
	{
		if(isTexture)
			GUI.DrawTexture(tempRect, guiComponent.guiTexture.texture, ScaleMode.ScaleToFit , true, tempRect.width/tempRect.height);
		else
		{
			GUI.skin.font		= guiComponent.guiText.font;
			GUI.contentColor	= guiComponent.guiText.material.color;
			
			GUI.Label (tempRect, guiComponent.guiText.text);
			
			// Resets the shared GUI colour so later GUI drawing is not tinted by the text
			// material.
			GUI.contentColor	= originalColor;
		}
	}
	
	public virtual bool checkDrawCall()
	{
	    // OnGUI runs for several events per frame; this lets only the first Repaint draw, which
	    // keeps the rotation from being applied more than once per frame.
	    if (Time.frameCount != this.lastFrame_GUIDrawCall && Event.current.type == EventType.Repaint)
	    {
	        this.lastFrame_GUIDrawCall = Time.frameCount;
	        return true;
	    }
	    
	    return false;
	}
	
	public virtual new void OnGUI()
	{
		if(ConstInstance.isFadeLoadingLevel)
			return;
		
		if(checkDrawCall())
		{		
			RotateAroundPivot(rotType);
			drawRotateGUI();
		}
		
	}
}
