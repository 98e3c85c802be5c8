/*
 * Represents one selectable product button driven by a ProductMain script. Each frame, unless the
 * main script is paused or waiting, focusing it reports its index to setUIFunctionFocused.
 * Clicking it plays sound 0 and calls OnButtonChoose with its index and owned flag.
 * showHaveProduct marks it owned, dims the texture and stops its ColorAutoChange flashing.
 */
using UnityEngine;

using Paladin;

using Paladin.GUI;

using Paladin.Util;

// 제품 선택 창에서 ... 선택된 오브젝트중 하나 이미지.
[System.Serializable]	// 시리얼화 어트리뷰트 : 인스펙터에 나타낼 변수.
public class ProductData : MonoBehaviour 
{
	public	ProductMain	mainScript ;

	// 텍스쳐들...
	public  GUITexture		buttonTexture;
	public	GUITexture		haveTexture;

	public	bool			isHave = false;
	public	Color			color = new Color(0.2f,0.2f,0.2f,0.5f);
	/// <summary>
	/// This is passed as the first colour to the focus check. showHaveProduct replaces it with
	/// color, so owned items use the dim colour there as well.
	/// </summary>
	public	Color			color_focus = ConstParameter.COLOR_NORMAL;
	
	CustomButton			button=null;

	public	int				itemIndex;
	
	
	public virtual void Start()
	{
		button = new CustomButton(buttonTexture);
	}
	

	// Update is called once per frame
	public virtual void Update ()
	{
		if(mainScript != null && mainScript.isPause)	return;

		// Input is ignored when mainScript is missing or its waitToContinueCnt is not zero.
		if( mainScript != null && mainScript.waitToContinueCnt == 0)
		if( Utility.onButtonFocused_check(button, color_focus, ConstParameter.COLOR_FOCUSED))
		{
			 	mainScript.setUIFunctionFocused(itemIndex);

			   if( Utility.onButtonClicked_check(button, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
			   {
				 	OnButtonChooseProduct();
			   }
		}
	}

	public virtual void OnButtonChooseProduct()
	{
		if(mainScript != null)
		{
			mainScript.PlaySound(0);
			// isHave is passed along so the main script can treat owned and unowned products
			// differently.
			mainScript.OnButtonChoose(itemIndex, isHave);
		}
	}

	public  virtual void showHaveProduct()
	{
		if(haveTexture)	haveTexture.enabled = true;  
		isHave = true;

		buttonTexture.color = color;
		color_focus = color;
		
		splash(false);
	}

	
	public virtual void splash(bool _splash)
	{
	   	// If the texture has no ColorAutoChange component, splash does nothing.
	   	ColorAutoChange autoChange = (ColorAutoChange) buttonTexture.GetComponent(typeof(ColorAutoChange));		  
		   
		   if(autoChange)
		   			autoChange.enabled = _splash;
	}

}


[System.Serializable]
internal class ProductPos
{
	public Rect btnPos;
	
}
