/*
 * Lays out GUI elements in a stepped column from the component's editor context menu. Children of
 * the first listed object act as templates. Each child of a later object whose name key matches a
 * template takes that template's pixel inset or text offset, shifted by the object's array index
 * times the unit offsets.
 */
using UnityEngine;

[System.Serializable]
public class AlignmentGO : MonoBehaviour {

	public float setPosXUnit = 0.0f ;
	/// <summary>
	/// This is the per-step offset in pixels. With the default of -45, the object at index 2 lands
	/// 90 pixels below its template.
	/// </summary>
	public float setPosYUnit = -45.0f ;
	
	public GameObject[] needAlignmentGO ;
	
	[ ContextMenu( "Alignment Pos" ) ]
	public virtual void RunTest ()
	{
		int i = 0 ;
		int j = 0 ;
		int k = 0 ;
		
		Transform[] childTransforms1 = null ;
		Transform[] childTransforms2 ;
			
		for( i = 0 ; i < needAlignmentGO.Length ; i ++ )
		{
			if( needAlignmentGO[i] )
			{
				if( i > 0 )
				{
					childTransforms2 = needAlignmentGO[i].GetComponentsInChildren<Transform>() ;
					
					for( j = 0 ; j < childTransforms2.Length ; j ++ )
					{
						// The match key is the text after the first underscore, or the whole name
						// when there is none, so "a_score" and "b_score" both give "score".
						string[] names2 = childTransforms2[j].name.Split( '_' ) ;
						if( names2.Length > 1 )
							names2[0] = names2[1] ;
						
						for( k = 0 ; k < childTransforms1.Length ; k ++ )
						{
							string[] names1 = childTransforms1[k].name.Split( '_' ) ;
							if( names1.Length > 1 )
								names1[0] = names1[1] ;
							
							if( names2[0] == names1[0] )
							{
								GUITexture baseTexture = childTransforms1[k].GetComponent<GUITexture>() ;
								GUIText baseText = childTransforms1[k].GetComponent<GUIText>() ;
								
								if( baseTexture )
								{
									Rect rect = baseTexture.pixelInset ;
									childTransforms2[j].guiTexture.pixelInset = new Rect( rect.x + i * setPosXUnit, rect.y + i * setPosYUnit, rect.width, rect.height ) ;
								}
								
								if( baseText )
								{
									Vector2 offset = baseText.pixelOffset ;
									childTransforms2[j].guiText.pixelOffset = new Vector2( offset.x + i * setPosXUnit, offset.y + i * setPosYUnit ) ;
								}
								
								// Only the first matching template is used for each child.
								break ;
							}
						}
					}
				}
				else
					childTransforms1 = needAlignmentGO[i].GetComponentsInChildren<Transform>() ;
			}
		}
	}
}
