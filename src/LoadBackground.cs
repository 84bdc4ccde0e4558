/*
 * Picks a background sprite and an x/y scale for this object from the screen's aspect-ratio index
 * when it wakes, using the sprite at the same index in backgrounds.
 */
using UnityEngine;

public class LoadBackground : MonoBehaviour {
	
	public Sprite[] backgrounds;
	private SpriteRenderer spriteRenderComp;
	
	// Use this for initialization
	void Awake () {
		
		// Without a SpriteRenderer nothing is changed.
		spriteRenderComp = GetComponent<SpriteRenderer>();
		if( spriteRenderComp )
		{
			ChooseBackground();
		}
	}
	
	void ChooseBackground()
	{
		int aspectRatioIndex = Utility.CalculateAspectRatioIndex();
		// Index 1 keeps the current scale. An index outside 0 to 4 leaves both the sprite and the
		// scale as they were. backgrounds needs five entries for index 4 to work.
		Vector3 _Scale = transform.localScale;
		switch (aspectRatioIndex) 
		{
		case 0:
			spriteRenderComp.sprite = backgrounds[0];
			_Scale.x = 2F;
			_Scale.y = 1.7F;
			break;
		case 1:
			spriteRenderComp.sprite = backgrounds[1];
			break;
		case 2:
			spriteRenderComp.sprite = backgrounds[2];
			_Scale.x = 1.88F;
			_Scale.y = 1.8F;
			break;
		case 3:
			spriteRenderComp.sprite = backgrounds[3];
			_Scale.x = 1.5F;
			_Scale.y = 1.35F;
			break;
		case 4:
			spriteRenderComp.sprite = backgrounds[4];
			_Scale.x = 0.94F;
			_Scale.y = 0.71F;
			break;
		}
		transform.localScale = _Scale;
	}
	
}
