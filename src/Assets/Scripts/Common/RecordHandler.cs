/*
 * Chooses a save-data transfer method from the source and target record versions.
 */
using UnityEngine;

[System.Serializable]
public class RecordHandler : MonoBehaviour 
{
	

	public virtual void dataTransfer(int fromV, int toV)
	{
		// Target 2 always runs the V1-to-V2 step whatever fromV is. Target 3 picks by fromV, so
		// dataTransfer(2,3) runs doTransferV2toV3. Any other pair does nothing.
		switch(toV)
		{
			case 2:	doTransferV1toV2();
					break;
			case 3:	switch(fromV)
					{
					case 1: doTransferV1toV3();break;
					case 2: doTransferV2toV3();break;
					}
					break;
		}

	}
	
	public virtual void doTransferV1toV2()
	{
		

	}
	
	public virtual void doTransferV1toV3()
	{


	}
	
	
	public virtual void doTransferV2toV3()
	{

	}
	
}
