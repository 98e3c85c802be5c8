using UnityEngine;

[System.Serializable]
public class TeachingPage : MonoBehaviour
{

	public GUITexture[] buttonTextures = new GUITexture[ 2 ] ;

	private Paladin.GUI.CustomButton[] pageButtons ;

	private object prePageHandler = null ;
	private int handlerIndex = 0 ;

	protected XperiaPlayInput xplayInput ;
	protected XperiaPlayUI xplayUI ;

	private bool isDraging = false ;

	public virtual void Awake ()
	{
		pageButtons = new Paladin.GUI.CustomButton[ buttonTextures.Length ] ;
		for( int i = 0 ; i < pageButtons.Length ; i ++ )
			pageButtons[ i ] = new Paladin.GUI.CustomButton( buttonTextures[i] ) ;

		xplayInput = ConstInstance.GetXPlayInputObject() ;
		xplayUI = ConstInstance.GetXPlayUIObject() ;
	}

	public virtual void Start ()
	{
		if( xplayUI != null )
		{
			xplayUI.Init() ;
			xplayUI.Add( buttonTextures[0].gameObject, 0, 0 ) ;
			xplayUI.Add( buttonTextures[1].gameObject, 0, 1 ) ;
			xplayUI.SetObjectMaxKind() ;
			xplayUI.SetObjectMaxIndex( 0 ) ;

			xplayUI.SetShowEffectObject( 0, 1 ) ;
		}
	}

	public virtual void setDisplayData( GameObject gameObject )
	{
		prePageHandler = gameObject.GetComponent( typeof(GameLevelSelect) ) as GameLevelSelect ;

		if( prePageHandler != null )
			handlerIndex = 1 ;
	}

	public virtual void showPage( bool isShow)
	{
		this.gameObject.SetActiveRecursively( isShow );
	}

	public virtual void Reset()
	{
		isDraging = false ;
	}

	public virtual void Update ()
	{
	    // <Touch back button behavior>
	    if( Paladin.Util.Utility.onBack_check() )
	    {
	        #if UNITY_ANDROID || UNITY_BLACKBERRY
	        OnButtonNo();
	        #endif
	    }
	    else
	    {
            bool flag = true ;
            if( xplayInput != null )
				flag = xplayInput.GetKeyboardState() ;
				
			if( xplayUI != null )
			{
	            xplayUI.ShowEffect( flag ) ;
	
				if( Paladin.Util.Utility.onXBtn_check() )
				{
					if( xplayUI.Index == 0 ) OnButtonNo() ;
					else if( xplayUI.Index == 1 ) OnButtonYes() ;
				}
	            
				if( Paladin.Util.Utility.onUpArrow_check() || Paladin.Util.Utility.onLeftArrow_check() )
				{
					xplayUI.NextIndexShowEffectObject( false ) ;
				}
				else if( Paladin.Util.Utility.onDownArrow_check() || Paladin.Util.Utility.onRightArrow_check() )
				{
					xplayUI.NextIndexShowEffectObject( true ) ;
				}
			}

	        if( !isDraging )
	        {
        		for( int i = 0 ; i < pageButtons.Length ; i ++ )
        		{
        			if( Paladin.Util.Utility.onButtonFocused_check( pageButtons[i], Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED ) )
        			{
		                // If Touch is focusedrect, move this rect to front
		                if( xplayUI != null && xplayUI.Index != i )
		                {
		                	xplayUI.SetShowEffectObject( 0, i ) ;
		                	xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL ;
		                	xplayUI.SetObjectMaxIndex( 0 ) ;
		                }
        				
						if( Paladin.Util.Utility.onButtonClicked_check( pageButtons[i], false, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED ) )
						{
							switch( i )
							{
								case 0 :			// No
									OnButtonNo() ;
									break ;
								case 1 :			// Yes
									OnButtonYes() ;
									break ;
							}
						}
							
	        			break ;
	        		}
        		}
        	}
        }
	}

	public virtual void showPrePage()
	{
		showPage( false ) ;
		HandlerSetPause( false );
		Destroy( gameObject );
	}

	public virtual void HandlerPlaySound( int idx )
	{
		(prePageHandler as GameLevelSelect).PlaySound( idx ) ;
	}

	public virtual void HandlerSetPause( bool ispause )
	{
		(prePageHandler as GameLevelSelect).setPause( ispause ) ;
	}

	public virtual void OnButtonNo()
	{
		HandlerPlaySound( (int)GameLevelSelect.eSoundEffectList.eSoundEffect_PageDown ) ;
		
		ConstInstance.hasTeaching = 1 ;
		ConstInstance.storeData( StoreDataType.Teaching, true ) ;
		ConstInstance.writeFile() ;
		
		LevelLoadFade.FadeAndLoadLevel( "StoreMenu", 0.5f ) ;
	}
	
	public virtual void OnButtonYes()
	{
		HandlerPlaySound( (int)GameLevelSelect.eSoundEffectList.eSoundEffect_Confirm ) ;
		
		LevelLoadFade.FadeAndLoadLevel( ConstInstance.teachingLevelName, 0.5f ) ;
	}
}
