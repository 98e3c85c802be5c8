using UnityEngine;

[System.Serializable]
public class ItemHandler : MonoBehaviour
{

	// Handles what type of item I am.
	public DropItem itemType;

	// How long until I am destoyed, can be set in the editor
	public float lifeTime = 10f;
	// How long until I begin to flash before dying.
	public float animationTime = 2f;

	// Amount of money I am woth.
	public int money;

	// How much life I have left.
	private float lifeCount;

	// Handles fading in and out over time.
	private Material thisMaterial;

	// Components needed to handle fading between gray and red.
	private bool isHit;

	private Color _currentColor = Color.gray;
	private Color _downColor = Color.gray;
	private Color _upColor = Color.red;

	private float _downBound = 0.6f;
	private float _upBound = 0.9f;

	private float _timeRate = 3f;

	private bool gotoUp = true;
	
	// On creation grab the meshrenderer of my mesh and from that grab the material attached to the mesh.
	void Start () 
	{
		thisMaterial = renderer.material;
	}
	
	void Update () {

		// Count my lifetime.
		lifeCount += Time.deltaTime;

		// If I'm over my lifetime I need to be destroyed either by myself or my parent.
		if(lifeCount >= lifeTime)
		{
			// Destroying the parent removes the whole item, not just this child.
			if(transform.parent != null)
				Destroy(transform.parent.gameObject);
			else
				Destroy(this.gameObject);
		}
		else if(lifeTime - lifeCount < animationTime)
		{
			// While gotoUp is set the colour moves toward gray until red drops below 0.6, then
			// toward red until it passes 0.9. Both targets lie past these bounds, so each
			// direction always ends.
			if(gotoUp)
			{
				_currentColor = Color.Lerp(_currentColor, _downColor, Time.deltaTime*_timeRate);
				
				if(_currentColor.r < _downBound)
					gotoUp = false;

			}
			else
			{
				_currentColor = Color.Lerp(_currentColor, _upColor, Time.deltaTime*_timeRate);
								
				if(_currentColor.r > _upBound)
					gotoUp = true;
			}
			thisMaterial.color = _currentColor;
		}
	}

	// Set me as being hit.
	public DropItem setHit()
	{
		DropItem retVal;

		if(!isHit)
		{
			isHit = true;
			retVal = itemType;
		}
		else
			retVal = (DropItem)(-1);

		return retVal;
	}
		
	// Set my money value.
	public void SetMoney(int set_money)
	{
		money = set_money;
	}

	// Get my money value.
	public int GetMoney()
	{
		return money;
	}
}
