/*
 * A press-and-scale button: mouse down enlarges the "_Child" visual by ScaleRatio, and release or
 * leaving shrinks it back. FireEvent runs on press or on click depending on triggerOn, preferring
 * delegates given through SetAction and otherwise sending method to reference. In the macOS
 * editor, gizmo drawing sizes the child to its texture's aspect and places it and the BoxCollider
 * by the anchors. At Start the button may shrink and shift to fit the screen's aspect ratio
 * against UIX.idealAspectRatio.
 */
using UnityEngine;
using System.Collections;
using System;
using PRIDALIN;

namespace OBTATIA
{
	public class ButtonDX : MonoBehaviour {
		public float AniamtionLength = 0.2f;
		public float ScaleRatio = 1.2f;
		public PRIDALINAnimationCurve ButtonAnimationCurve;
	
		
		public GameObject ChildX;
		[HideInInspector]
		public Vector3 IdealScale = Vector3.one;
		[HideInInspector]
		public Vector3 IdealPosition = Vector3.zero;
		
		
		public bool DoRepositionAccordingToScreen;
		public bool DoScalingAccordingToScreen;
		
		public VerticalAnchor verticalAnchor;
		public HorizontalAnchor horizontalAnchor;
		[HideInInspector]
		public HorizontalAnchor _horizontalAnchor ;
		[HideInInspector]
		public VerticalAnchor _verticalAnchor ;
		
		private bool presed;
		
		
		public Local_PositionEulersScaleX Target;
		private Local_PositionEulersScaleX normalState;
		
		[HideInInspector]
		public bool DisableParentScaling=false;
		
		public GameObject EventObject;
		
		
		[HideInInspector]
		public Transform trans;
		
		[HideInInspector]
		[SerializeField]
		public MonoBehaviour reference;
		
		[HideInInspector]
		public string method;
		
		public TriggerOn triggerOn;
		
		
		public enum TriggerOn {
			Down,
			Click
		}
		
		
		private Action<int> intAction;
		private Action<string> stringAction;
		private Action action;
		
		//Release vs Touch Down
		
		[HideInInspector]
		public int actionIntArg=0;
		
		[HideInInspector]
		public string actionStrArg =string.Empty;
		
		[HideInInspector]
		public string actionSourceName;
		
		[HideInInspector]
		public ARGTYPE argType;

		/// <summary>
		/// Values multiply half the width: Left (1) puts the child's left edge on the pivot, Right
		/// (-1) its right edge.
		/// </summary>
		public enum HorizontalAnchor
		{
			Center = 0 ,
			
			Left = 1,
			
			Right= -1
		}
		
		/// <summary>
		/// Up (-1) centers the unit-high child half a unit below the pivot, so its top edge sits on
		/// it; Down does the reverse.
		/// </summary>
		public enum VerticalAnchor
		{
			Center = 0,
			
			Up = -1,
			
			Down = 1
		}
		
		
		public enum ARGTYPE : int
		{
			Integer = 0,
			
			String = 1
		}
		

		void OnDrawGizmos () {
			if(Application.platform == RuntimePlatform.OSXEditor)
			{
				if(!ChildX)
					ChildX = transform.FindChild("_Child").gameObject;
				
				ChildX.gameObject.transform.hideFlags = HideFlags.None;
				ChildX.gameObject.transform.hideFlags = HideFlags.NotEditable;
				
				
				if(DisableParentScaling)
					return;
					
				
				
				try
				{
					// The texture's aspect sets the width while the height stays 1; any failure
					// (no renderer, material or Texture2D) is swallowed and the previous
					// IdealScale kept.
					Texture2D butonTexture = (ChildX.GetComponent<Renderer>().sharedMaterial.mainTexture as Texture2D);
					float asp = (float)butonTexture.width/butonTexture.height;
					IdealScale = new Vector3(asp,1,1);
				}
				catch(Exception)
				{
				}
				
				// Outside play mode the child is forced back to its ideal transform, undoing
				// manual edits.
				if(!Application.isPlaying)
				{
					
					ChildX.transform.localEulerAngles = Vector3.zero;
					ChildX.transform.localPosition = IdealPosition;
					ChildX.transform.localScale = IdealScale;
				}


			
				
				
				if(_horizontalAnchor != horizontalAnchor)
				{
					_horizontalAnchor = horizontalAnchor;
					Vector3 childPosition =ChildX.transform.localPosition;
					// Example: Left (1) with IdealScale.x 2 gives x = 1; the collider center
					// follows, so clicks line up with the visual.
					childPosition.x = (int)_horizontalAnchor * IdealScale.x * 0.5f;
					IdealPosition = childPosition;
					ChildX.transform.localPosition = childPosition;
										
					BoxCollider col=GetComponent<BoxCollider>();
					col.center = new Vector3((int)_horizontalAnchor*IdealScale.x* 0.5f , (int)_verticalAnchor*0.5f,0);
					col.size =new Vector3(IdealScale.x,IdealScale.y,0.01f);
					Target.LocalPosition = col.center;
				}
				
				if(_verticalAnchor != verticalAnchor)
				{
					_verticalAnchor = verticalAnchor;
				
					Vector3 childPosition =ChildX.transform.localPosition;
					childPosition.y = (int)_verticalAnchor * 0.5f;
					IdealPosition = childPosition;
					ChildX.transform.localPosition = childPosition;
										
					BoxCollider col=GetComponent<BoxCollider>();
					col.center = new Vector3((int)_horizontalAnchor*IdealScale.x* 0.5f ,(int)_verticalAnchor * 0.5f,0);
					col.size =new Vector3(IdealScale.x,IdealScale.y,0.01f);
					Target.LocalPosition = col.center;
				}
			}
		}
		
		
		
		
		
		// Use this for initialization
		void Start () {
			if(DoScalingAccordingToScreen)
			{
				// scale is below 1 only on screens narrower than idealAspectRatio. Example: 1.25 /
				// 1.3333 ≈ 0.94 shrinks the button about 6%; wider screens keep their scale.
				float scale = UIX.aspectRatio/UIX.idealAspectRatio;
				
				if(scale < 1)
				{	
					
					Transform t=transform;
					t.localScale = t.localScale * scale;
				}
			}
			
			if(DoRepositionAccordingToScreen)
			{
				// Shifts by 5 × anchor × (ideal − actual aspect) along local x. Example: Left on a
				// 16:9 screen with the landscape ideal gives 5 × (1.3333 − 1.7778) ≈ −2.22; Right
				// moves the other way and Center never moves.
				transform.Translate(Vector3.right * 5 * (int)horizontalAnchor * (UIX.idealAspectRatio- UIX.aspectRatio));	
			}
			
			normalState = new Local_PositionEulersScaleX();
			normalState.LocalPosition = ChildX.transform.localPosition;
			normalState.LocalEulers = ChildX.transform.localEulerAngles;
			normalState.LocalScale = ChildX.transform.localScale;
		}
		
		
		public void Awake()
		{
			trans = transform;
		}
		
		
		public void OnMouseDown()
		{
			// InputX.enabled gates press and click handling; the exit and release paths still
			// shrink a pressed button.
			if(InputX.enabled)
			{
			 
				wasDown = true;	
			
				StartCoroutine(DoScale(ChildX.transform, IdealScale*ScaleRatio ,AniamtionLength));
			
				if(triggerOn == TriggerOn.Down)
				{
				
					FireEvent();
				}
			}
		}
		
		void OnMouseExit()
		{		
			if(wasDown)
			{
				wasDown = false;
				// Stops the enlarge animation first so it does not keep growing while the shrink
				// runs.
				StopAllCoroutines();
				StartCoroutine(DoScale(ChildX.transform, IdealScale   ,AniamtionLength));
			}	
		}
		
		public void OnMouseUp()
		{	
			if(wasDown)
			{
				wasDown = false;
				StartCoroutine(DoScale(ChildX.transform, IdealScale  ,AniamtionLength));
			}
		}
		
		
		
		
		public void OnMouseUpAsButton()
		{
			if(InputX.enabled)
			{
				// With Click, the event fires only when press and release both land on this
				// collider.
				if(triggerOn == TriggerOn.Click)
				{
					FireEvent();
					StartCoroutine(DoScale(ChildX.transform, IdealScale   ,AniamtionLength));
					
				}
			}
		}
		
		
		bool wasDown;

		/// <summary>
		/// Delegates win in the order no-arg, int, string; only when none is set does argType
		/// choose which argument SendMessage gets.
		/// </summary>
		public void FireEvent()
		{
			if(action != null)
			{
				action();
			}
			else if(intAction != null)
			{
				intAction(actionIntArg);
				
			}
			else if(stringAction != null)
			{
				stringAction(actionStrArg);	
			}
			else if(argType == ARGTYPE.Integer)
			{	
				reference.SendMessage(method,actionIntArg);
			}
			else 
			{
				reference.SendMessage(method,actionStrArg);
			}
		}
		
		/// <summary>
		/// Each overload fills only its own slot; because FireEvent checks the no-arg delegate
		/// first, it shadows the others.
		/// </summary>
		public void SetAction(Action a)
		{
			action = a;
		}
		
		public void SetAction(Action<int> a)
		{
			intAction = a;
		}
		
		public void SetAction(Action<string> a)
		{
			stringAction = a;
		}
			
		
		
		/// <summary>
		/// timer runs from 0 to 1 at deltaTime/length per frame, lerping from the current scale so
		/// an interrupted animation continues smoothly. Example: length 0.2 at 60 fps adds about
		/// 0.083 per frame and finishes in about 12 frames; Lerp clamps, so the last step lands
		/// exactly on target.
		/// </summary>
		IEnumerator DoScale(Transform tx, Vector3 targetScale  ,float length)
		{
			float timer = 0;
			float InversSpeed = 1/length;
		
			Vector3 initialScale = tx.localScale;
			
			while (timer < 1)
			{
				timer += Time.deltaTime * InversSpeed;
				tx.localScale = Vector3.Lerp(initialScale , targetScale , timer);
				
				yield return 0;
			}
			
			
			
		}
		
		
	}
	
	[System.Serializable]
	public class Local_PositionEulersScaleX
	{
		public Vector3 LocalScale;
		
		public Vector3 LocalEulers;
		
		public Vector3 LocalPosition;
	}
	
	
}
