/*
 * At Start, optionally shrinks the object on screens narrower than the ideal aspect, and always
 * shifts it horizontally by its anchor using ButtonDX's formula, here in world space through
 * GetScreenRepositionVector.
 */
using UnityEngine;
using OBTATIA;
using static OBTATIA.ButtonDX;

namespace PRIDALIN
{
	[AddComponentMenu("Tormenia/UI/Reposition")]
	public class RepositionNew : MonoBehaviour
	{
		public bool DoScaleAccToScreen = false;
	
		public VerticalAnchor verticalAnchor;
		public HorizontalAnchor horizontalAnchor;

		public static Vector3 GetScreenRepositionVector(Vector3 position, HorizontalAnchor _horizontalAnchor)
		{ return  position + Vector3.right * 5 * (int) _horizontalAnchor * (UIX.idealAspectRatio - UIX.aspectRatio); }

	
// Use this for initialization
		void Start ()
		{	
			if(DoScaleAccToScreen){
				
				float scale = UIX.aspectRatio/UIX.idealAspectRatio;
				if(scale < 1)
				{		
					Transform t=transform;
					t.localScale =  t.localScale * scale;
				}
			}
			
			// Center (0) leaves the position unchanged.
			transform.position =  GetScreenRepositionVector(transform.position , horizontalAnchor);
		
		}
	}
}
