/*
 * Adjusts this object's local scale once at Start for the current aspect-ratio index, then records
 * the final scale as the original scale of any ButtonScript on the object or its direct children.
 * When Utility reports the design aspect ratio, the scale is left alone but is still recorded.
 * Each Apply method changes y for landscape objects. Portrait objects get a y change, or a fixed x
 * and y shrink when rotated, except in Apply4To3Transformation, which widens x.
 */
using UnityEngine;

public class ObjectTransformation : MonoBehaviour 
{
	public bool isLandscape;
	// Use this for initialization
	void Start () 
	{
		// Scale is recorded on both paths, so a ButtonScript gets the scale the object ends up
		// with. Only the object itself and its immediate children are visited, not deeper
		// descendants.
		if( Utility.IsSameAsDesignAspectRatio() )
		{
			if( gameObject.GetComponent<ButtonScript>() )
			{
				gameObject.GetComponent<ButtonScript>().setOriginalScale( transform.localScale);
			}
			
			foreach( Transform eachtransform in transform)
			{
				if( eachtransform.gameObject.GetComponent<ButtonScript>() )
				{
					eachtransform.gameObject.GetComponent<ButtonScript>().setOriginalScale(eachtransform.localScale);
				}
			}
			return;
		}
		// Index 0 to 4 selects one adjustment; any other index leaves the scale unchanged.
		switch( Utility.CalculateAspectRatioIndex() )
		{
		case 0:
			Apply3To2Transformation();	
			break;
		case 1:
			Apply16To9Transformation();
			break;
		case 2:
			Apply5To3Transformation();
			break;
		case 3:
			Apply8To5Transformation();
			break;
		case 4:
			Apply4To3Transformation();
			break;
		}
		// This runs after the adjustment, so the recorded scale includes it.
		if( gameObject.GetComponent<ButtonScript>() )
		{
			gameObject.GetComponent<ButtonScript>().setOriginalScale( transform.localScale);
		}
		
		foreach( Transform eachtransform in transform)
		{
			if( eachtransform.gameObject.GetComponent<ButtonScript>() )
			{
				eachtransform.gameObject.GetComponent<ButtonScript>().setOriginalScale(eachtransform.localScale);
			}
		}
	}
	
	void Apply3To2Transformation()
	{
		if( isLandscape )
		{
			Vector3 _Scale = transform.localScale;
			_Scale.y -= 0.085F;
			transform.localScale = _Scale;
		}
		else
		{
			// rotation.z is the quaternion's z component, which is nonzero when the object is
			// turned about the z axis. Such objects get the same shrink of x by 0.05 and y by
			// 0.0725 in each of the first four Apply methods.
			if(transform.rotation.z !=0)
			{
				Vector3 _Scale = transform.localScale;
				_Scale.x -= 0.05F;
				_Scale.y -= 0.0725F;
				transform.localScale = _Scale;
			}
			else
			{
				Vector3 _Scale = transform.localScale;
				_Scale.y -= 0.085F;
				transform.localScale = _Scale;
			}		
		}
	}
	
	void Apply16To9Transformation()
	{
		if( isLandscape )
		{
			Vector3 _Scale = transform.localScale;
			_Scale.y += 0.225F;
			transform.localScale = _Scale;
		}
		else
		{
			if(transform.rotation.z !=0)
			{
				Vector3 _Scale = transform.localScale;
				_Scale.x -= 0.05F;
				_Scale.y -= 0.0725F;
				transform.localScale = _Scale;
			}
			else
			{
				Vector3 _Scale = transform.localScale;
				_Scale.y -= 0.16875F;
				transform.localScale = _Scale;			
			}
		}
	}
	
	void Apply5To3Transformation()
	{
		if( isLandscape )
		{
			Vector3 _Scale = transform.localScale;
			_Scale.y += 0.19F;
			transform.localScale = _Scale;
		}
		else
		{
			if(transform.rotation.z !=0)
			{
				Vector3 _Scale = transform.localScale;
				_Scale.x -= 0.05F;
				_Scale.y -= 0.0725F;
				transform.localScale = _Scale;
			}
			else
			{
				Vector3 _Scale = transform.localScale;
				_Scale.y -= 0.19F;
				transform.localScale = _Scale;			
			}
		}
	}
	
	void Apply8To5Transformation()
	{
		if( isLandscape )
		{
			Vector3 _Scale = transform.localScale;
			_Scale.y -= 0.034F;
			transform.localScale = _Scale;
		}
		else
		{
			if(transform.rotation.z !=0)
			{
				Vector3 _Scale = transform.localScale;
				_Scale.x -= 0.05F;
				_Scale.y -= 0.0725F;
				transform.localScale = _Scale;
			}
			else
			{
				Vector3 _Scale = transform.localScale;
				_Scale.y -= 0.135F;
				transform.localScale = _Scale;			
			}
		}
	}
	
	void Apply4To3Transformation()
	{
		if( isLandscape )
		{
			Vector3 _Scale = transform.localScale;
			_Scale.y -= 0.135F;
			transform.localScale = _Scale;
		}
		else
		{
			Vector3 _Scale = transform.localScale;
			// Portrait objects here are widened on x instead of shortened on y, and there is no
			// rotation check.
			_Scale.x += 0.135F;
			transform.localScale = _Scale;
		}
	}
}
