/*
 * Drives a scrolling strip or grid of UI elements: each frame Update moves the AllElements
 * transform a fraction of the way toward TargetPoint, and ScrollProcess changes TargetPoint from
 * mouse drags inside ScrollRect. FindRect works out ScrollRect, a screen-pixel rectangle, from the
 * background quad and the orthographic UI camera. Single-type views move along local x and
 * box-type views along local y, both clamped between a start value and endOfScrollX. Touch-down
 * events go to EventDelegate through SendMessage. The static CreateScrollView builds the child
 * hierarchy that OnDrawGizmos later searches by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
    public class PRIDALINScrollView : MonoBehaviour
    {
        public bool OverrideButtonClickSound;
        public bool lastOverrideButtonClickSound;
        public bool isBtnInDownState;
        /// <summary>
        /// Set by ButtonDownDone, then passed as the SendMessage argument when a touch-down event
        /// fires in ScrollProcess.
        /// </summary>
        public int indexOfLastBtnDown;

        [HideInInspector]
        public GameObject[] ScrollElements;

        [HideInInspector]
        public GameObject[] ScrollLocks;

        [HideInInspector]
        public Texture2D textureOfLock;

        [HideInInspector]
        public Material lockMaterial;

        [HideInInspector]
        public bool[] Individual_DoGetButtonDownEvent;
        [HideInInspector]
        public string lastIndividual_DoGetButtonDownEventSaveData;

        public Texture2D[] TexturesOfElements;

        [HideInInspector]
        public Texture2D[] IconOfElements;
        [HideInInspector]
        public Material BackGroundMaterial;
        [HideInInspector]
        public Renderer BGRenderer;

        [HideInInspector]
        public bool SortScrollByIndexNumber = false;

        [HideInInspector]
        public bool doGetTouchDownEvent = false;
        [HideInInspector]
        public bool lastdoGetTouchDownEvent = false;

        void ButtonDownDone( int _indexOfLastBtnDown)
        {
            isBtnInDownState = true;
            indexOfLastBtnDown = _indexOfLastBtnDown;
        }

        void ButtonUpDone()
        {
            isBtnInDownState = false;
        }



        /// <summary>
        /// LastHittedScrollElement, LastHittedRenderer and LastHittedIfBtnDown: ScrollProcess fills
        /// the first two from LastHittedIfBtnDown, which must be set before a touch-down event can
        /// fire.
        /// </summary>
        public GameObject LastHittedScrollElement;
        public Renderer LastHittedRenderer;
        public Transform LastHittedIfBtnDown;

        /// <summary>
        /// Receives the "Action_&lt;MethodName&gt;_TouchDown" messages and is also passed to
        /// ButtonXExtension.ProcessInput each frame.
        /// </summary>
        public MonoBehaviour EventDelegate;
        public Camera _UICamera;
        [HideInInspector]
        public Type currentScrollViewType;
        public float ScrollLowerLimitIfBoxType = 0;
        public enum Mode { HORIZONTAL, VERTICAL }
        public enum Type { SINGLE, BOX }
        public Mode currentMode;
        public Mode lastMode;
        public float ContentSize = 1;
        public Transform AllElements;
        [HideInInspector]
        public float endOfScrollX; //For Page
        [HideInInspector]
        public float endScrollXGeneral = 0;

        public int BoxSize_X = 2;
        public int BoxSize_Y = 2;
        [HideInInspector]
        public Transform ForeGround;

        [HideInInspector]
        public int LockSinceIndex = 1;

        [HideInInspector]
        public int tempLockSinceIndex = 1;

        [HideInInspector]
        public float LockScale = 1;

        [HideInInspector]
        public float tempLockScale = 1;

        [HideInInspector]
        public float XYFactorOfScaleOfParentOfLock = 1;
        [HideInInspector]
        public Vector2 LockLocalPosition = new Vector2(-0.5f, 0);
        [HideInInspector]
        public Vector2 tempLockLocalPosition = new Vector2(-0.5f, 0);

        [HideInInspector]
        public float MinCarouselScale = 1;

        [HideInInspector]
        public string MethodName = "ScrollElement";
        [HideInInspector]
        public string LastMethodName = "ScrollElement";

        #region Area

        /// <summary>
        /// Screen-pixel rectangle; drags are only followed while the pointer stays inside it.
        /// Rebuilt by FindRect.
        /// </summary>
        public Rect ScrollRect;      //scrollArea

        float CenterXOfScrollLocal = 0;
        #endregion

        /// <summary>
        /// Local position that AllElements eases toward in Update. Its start value matches the
        /// local position CreateScrollView gives AllElements, and its x of -3.405421 is the start
        /// limit for single-type scrolling.
        /// </summary>
        private Vector3 TargetPoint = new Vector3(-3.405421f, 0, -0.07000577f);
        /// <summary>
        /// Lerp rate used in Update. FullScrollAnimationActual lowers it to 2 for a slower pass,
        /// then sets it back to 5.
        /// </summary>
        float SpeedOfScroll = 5f;


        private Vector2 lastMousePosition;
        [HideInInspector]
        public float HeightOfScrollView = 1.624954f;
        /// <summary>
        /// Realtime of the last drag sample, so each scroll step can be divided by the time since
        /// the previous one.
        /// </summary>
        float timeWhenTouchStarted = 0;

        /// <summary>
        /// Set when a drag frame moves mostly along the scroll axis. While it is true, leaving the
        /// rect does not fire a touch-down event.
        /// </summary>
        bool isScrolling = false; //Lock when we anyway scrolling..


        /// <summary>
        /// False after release or after the pointer leaves ScrollRect. Drag handling then stops
        /// until a fresh press sets it again.
        /// </summary>
        bool previousTouchExist = true;
        /// <summary>
        /// Offset of AllElements from TargetPoint, written in Update. ScrollProcess treats an
        /// offset of 0.1 or less on the scroll axis as "settled".
        /// </summary>
        Vector3 lerpDifference = new Vector3();

        #region Start
        void Start()
        {
            CenterXOfScrollLocal = 0;
            // FindRect reads BGRenderer and _UICamera, so both must be assigned before Start runs.
            FindRect();
        }

        void OnEnable()
        {
            // Resets only the target, so re-enabled content eases back to the start instead of
            // jumping there.
            BounceToStart();
        }



        public void BounceToStart()
        {
            if (currentScrollViewType == Type.BOX)
            {
                TargetPoint.y = 0;
            }
            else
            {
                TargetPoint.x = -3.405421f;
            }
        }

        public void BounceToEnd()
        {
            if (currentScrollViewType == Type.BOX)
            {
                // Box views scroll on y, single views on x. Either way only the target changes,
                // and Update carries out the motion.
                TargetPoint.y = endOfScrollX;
            }
            else
            {
                TargetPoint.x = endOfScrollX;
            }
        }

        public void FullScrollAnimation(float startDelay)
        {
            StartCoroutine(FullScrollAnimationActual(startDelay));
        }

        /// <summary>
        /// Eases to the end, waits 2 s, eases back, waits 2 s, then restores speed 5. Nothing stops
        /// two runs from overlapping, and each run ends by setting the speed to 5.
        /// </summary>
        IEnumerator FullScrollAnimationActual(float startDelay)
        {
            if (startDelay > 0)
                yield return new WaitForSeconds(startDelay);

            SpeedOfScroll = 2f;
            BounceToEnd();
            yield return new WaitForSeconds(2f);
            BounceToStart();
            yield return new WaitForSeconds(2f);
            SpeedOfScroll = 5f;
        }
        #endregion

        #region Locking System
        public void Locks(bool doEnable)
        {
            // ScrollElements must be at least as long as ScrollLocks, because the same index is
            // used in both arrays.
            for (int i = 0; i < ScrollLocks.Length; i++)
            {

                // Locks below LockSinceIndex are always hidden, whatever doEnable says. For
                // example, with LockSinceIndex 1, only element 0 is never locked.
                if (i >= LockSinceIndex)
                    ScrollLocks[i].SetActive(doEnable);
                else
                    ScrollLocks[i].SetActive(false);



                // An element's collider is on exactly when its lock is not active in the
                // hierarchy. A lock whose parent is inactive therefore leaves the element
                // clickable.
                ScrollElements[i].GetComponent<Collider>().enabled = !ScrollLocks[i].activeInHierarchy;

            }
        }
        #endregion

        #region RecalulateBounds
        void FindRect()
        {
            Transform _childTr = BGRenderer.transform;
            Vector3 _scrollScale = _childTr.lossyScale;
            float _cameraOrthographicSize = _UICamera.orthographicSize;
            Vector3 rectCenterScreenSpace = _UICamera.WorldToScreenPoint(_childTr.position);

            ScrollRect = new Rect();
            // An orthographic camera shows 2 × orthographicSize world units across the screen
            // height. For example, a scale y of 1.624954 with size 5 on a 1000-pixel-high screen
            // gives about 162.5 px.
            ScrollRect.height = _scrollScale.y / (2 * _cameraOrthographicSize) * ScreenX.screenHeight;
            // Width is converted with the same pixels-per-unit as height, because orthographic
            // units are square on screen.
            ScrollRect.width = _scrollScale.x / (2 * _cameraOrthographicSize) * ((ScreenX.screenWidth * ScreenX.screenHeight) / ScreenX.screenWidth);
            ScrollRect.x = rectCenterScreenSpace.x - (ScrollRect.width * 0.5f);
            ScrollRect.y = rectCenterScreenSpace.y - (ScrollRect.height * 0.5f);

            // Any nonzero z rotation is treated as a quarter turn: width and height swap and the
            // rect is centred again on the quad.
            if (BGRenderer.transform.eulerAngles.z != 0)
            {
                float _width = ScrollRect.width;
                ScrollRect.width = ScrollRect.height;
                ScrollRect.height = _width;
                ScrollRect.x = rectCenterScreenSpace.x - (ScrollRect.width * 0.5f);
                ScrollRect.y = rectCenterScreenSpace.y - (ScrollRect.height * 0.5f);
            }
        }

        public void RecalulateBounds()
        {
            FindRect();
        }


        #endregion



        #region Update
        void Update()
        {
            // Button input is processed before the content moves and before the scroll logic reads
            // the mouse.
            ButtonXExtension.ProcessInput(EventDelegate, _UICamera);
            // t = deltaTime × speed. At 60 fps and speed 5, each frame covers about 8% of the
            // remaining distance, so the motion eases out.
            AllElements.localPosition = Vector3.Lerp(AllElements.localPosition, TargetPoint, Time.deltaTime * SpeedOfScroll);
            lerpDifference = AllElements.localPosition - TargetPoint; //We will use this lerpDifference in simple dirty way


            ScrollProcess();
        }


        #region Touch Scroll
        private void ScrollProcess()
        {
            // Releasing ends the drag. The next press is handled by the GetMouseButtonDown branch
            // below.
            if (InputX.GetMouseButtonUp(0))
            {
                previousTouchExist = false;
                return;
            }
            //Do領域内触れた時の処理

            if (previousTouchExist && InputX.GetMouseButton(0))
            {
                Vector2 currentMousePosition = InputX.mousePosition;

                if (!ScrollRect.Contains(currentMousePosition))
                {
                    //Do領域TouchUp Not inside

                    float lerpDiff = (currentMode == Mode.HORIZONTAL) ? Mathf.Abs(lerpDifference.x) : Mathf.Abs(lerpDifference.y);
                    // The touch-down event fires only for single-type views with a button held
                    // down and events enabled, while the user is not dragging and the content has
                    // nearly settled. With the default MethodName it calls
                    // "Action_ScrollElement_TouchDown".
                    if (currentScrollViewType == Type.SINGLE && isBtnInDownState && doGetTouchDownEvent && !isScrolling && lerpDiff <= 0.1f)
                    {
                        isBtnInDownState = false;
                        LastHittedRenderer = LastHittedIfBtnDown.GetComponent<Renderer>();
                        LastHittedScrollElement = LastHittedIfBtnDown.transform.parent.gameObject;
                        EventDelegate.SendMessage("Action_" + MethodName + "_TouchDown", indexOfLastBtnDown);
                    }

                    previousTouchExist = false;
                    return;
                }
                float scrollDelta;

                // Box-type views always take the vertical branch, whatever currentMode says.
                if (currentMode == Mode.HORIZONTAL && currentScrollViewType != Type.BOX)//HORIZONTAL
                {
                    scrollDelta = currentMousePosition.x - lastMousePosition.x;
                    // A frame that moves more across the scroll axis than along it is ignored.
                    // lastMousePosition is not updated then, so the next frame measures from the
                    // older point.
                    if (Mathf.Abs(scrollDelta) < Mathf.Abs(currentMousePosition.y - lastMousePosition.y))
                    {
                        isScrolling = false;
                        return;
                    }
                    else
                        isScrolling = true;

                }
                else //VERTICAL
                {
                    // Reversed so that dragging upward gives a negative delta, which box mode
                    // subtracts to raise TargetPoint.y.
                    scrollDelta = lastMousePosition.y - currentMousePosition.y;
                    if (Mathf.Abs(scrollDelta) < Mathf.Abs(currentMousePosition.x - lastMousePosition.x))
                    {
                        isScrolling = false;
                        return;
                    }
                    else
                        isScrolling = true;
                }
                // Turns the pixel delta into a speed of screen widths per second, then halves it.
                // For example, 100 px on a 1000-px screen over 0.05 s gives 0.1 / 0.05 × 0.5 = 1
                // unit added to the target.
                scrollDelta *= ScreenX.inverseScreenWidth;
                float currentTime = Time.realtimeSinceStartup;
                float TimeDifference = currentTime - timeWhenTouchStarted;
                timeWhenTouchStarted = currentTime;
                scrollDelta = scrollDelta / TimeDifference * 0.5f;

                if (currentScrollViewType == Type.BOX)
                {
                    TargetPoint.y -= scrollDelta;
                    // Box targets stay within [0, endOfScrollX].
                    if (TargetPoint.y < 0)
                        TargetPoint.y = 0;
                    if (TargetPoint.y > endOfScrollX)
                        TargetPoint.y = endOfScrollX;
                }
                else
                {

                    TargetPoint.x += scrollDelta;

                    // Single targets stay within [endOfScrollX, -3.405421], so endOfScrollX is
                    // expected to be the more negative value.
                    if (TargetPoint.x > -3.405421f)
                        TargetPoint.x = -3.405421f;

                    if (TargetPoint.x < endOfScrollX)
                        TargetPoint.x = endOfScrollX;
                }

                lastMousePosition = currentMousePosition;
                return;
            }

            // This runs only when no drag is active, and it starts the timing and position
            // tracking for a new drag.
            if (InputX.GetMouseButtonDown(0))
            {
                previousTouchExist = true;
                lastMousePosition = InputX.mousePosition;
                timeWhenTouchStarted = Time.realtimeSinceStartup;
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Adds box colliders on both sides of the foreground.
        /// </summary>
        public void AddForeGroundColliders(string key)
        {
            // Logs an error and does nothing unless the key matches the fixed string.
            if (key != "rjprozintheend")
            {
                Debug.LogError("You are not allowed to use AddForeGroundColliders");
                return;
            }

            // Each box is 1000 wide, centred at ±500.5 in ForeGround's local space. Together they
            // cover from ±0.5 outward and leave the unit quad's own span, [-0.5, 0.5], open.
            BoxCollider foreGroundCollider = ForeGround.gameObject.AddComponent<BoxCollider>();
            foreGroundCollider.center = new Vector3(500.5f, 0, -0.01f);
            foreGroundCollider.size = new Vector3(1000, 1, 0.01f);

            BoxCollider foreGroundCollider2 = ForeGround.gameObject.AddComponent<BoxCollider>();
            foreGroundCollider2.center = new Vector3(-500.5f, 0, -0.01f);
            foreGroundCollider2.size = new Vector3(1000, 1, 0.01f);
        }


        /// <summary>
        /// This is the auto function to add create scrollView with background and all..
        /// </summary>
        public static void CreateScrollView(string key)
        {
            if (key != "rjprozintheend")
            {
                Debug.LogError("You are not allowed to use CreateScrollView");
                return;
            }
            // Builds ScrollView > FullParent > {BG, ForeGround, MainParent > AllElements >
            // Element}. The names matter, because OnDrawGizmos finds the children by them. The
            // component's own fields are not filled in here.
            GameObject scrollView = new GameObject("ScrollView");
            scrollView.AddComponent<PRIDALINScrollView>();

            GameObject fullParent = new GameObject("FullParent");
            fullParent.transform.parent = scrollView.transform;
            // FullParent's z of -0.0699 cancels BG's and MainParent's +0.0699, so BG sits at z 0
            // and ForeGround lies in front of it.
            fullParent.transform.localPosition = new Vector3(0, 0, -0.06986117f);

            GameObject BG = GameObject.CreatePrimitive(PrimitiveType.Quad);
            BG.name = "BG";
            BG.transform.parent = fullParent.transform;
            BG.transform.localPosition = new Vector3(3.568745f, 0, +0.06986117f);
            BG.transform.localScale = new Vector3(7.13749f, 1.624954f, 1);
            // The quad's default collider is replaced with a 0.01-deep box collider. ForeGround
            // just loses its collider.
            GameObject.DestroyImmediate(BG.GetComponent<Collider>());
            BoxCollider BGCollider = BG.AddComponent<BoxCollider>();
            BGCollider.size = new Vector3(1f, 1f, 0.01f);


            GameObject foreGround = GameObject.CreatePrimitive(PrimitiveType.Quad);
            foreGround.name = "ForeGround";
            foreGround.transform.parent = fullParent.transform;
            foreGround.transform.localPosition = new Vector3(3.568745f, 0, -0.1590052f);
            foreGround.transform.localScale = new Vector3(7.13749f, 1.624954f, 1);
            GameObject.DestroyImmediate(foreGround.GetComponent<Collider>());

            Material BGMaterial = Resources.Load<Material>("PRIDALINData/Materials/scrollBG");
            // The shader is set on the loaded asset itself, so every user of this material gets
            // it.
            BGMaterial.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Background");
            BG.GetComponent<Renderer>().sharedMaterial = BGMaterial;

            foreGround.GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>("PRIDALINData/Materials/scrollForeground");
            foreGround.GetComponent<Renderer>().sharedMaterial.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Foreground");


            GameObject MainParent = new GameObject("MainParent");
            MainParent.transform.parent = fullParent.transform;
            MainParent.transform.localPosition = new Vector3(3.568745f, 0, 0.06986117f);

            GameObject allElements = new GameObject("AllElements");
            allElements.transform.parent = MainParent.transform;
            allElements.transform.localPosition = new Vector3(-3.405421f, 0, -0.07000577f);
            allElements.transform.localScale = Vector3.one * 0.84f;

            GameObject Element = new GameObject("Element");
            Mesh _mesh = Resources.Load<Mesh>("PRIDALINData/Models/Plane_LeftAnchor");
            Element.AddComponent<MeshFilter>().sharedMesh = _mesh;
            Element.AddComponent<MeshRenderer>();
            Element.name = "Element";
            Element.transform.parent = allElements.transform;
            Element.transform.localPosition = new Vector3(0, 0, 0);
            Element.transform.localEulerAngles = new Vector3(0, 180, 0);
            Element.transform.localScale = new Vector3(1.344876f, 1.344876f, 1);

            Element.GetComponent<Renderer>().sharedMaterial = Resources.Load<Material>("PRIDALINData/Materials/scrollElement");
            Element.GetComponent<Renderer>().sharedMaterial.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Btns");
            // The Element's renderer starts disabled.
            Element.GetComponent<Renderer>().enabled = false;
        }

        /// <summary>
        /// Lazily finds ForeGround and BGRenderer by the names CreateScrollView uses. About once in
        /// 50 gizmo draws, it copies BG's local x, y and scale onto ForeGround and keeps
        /// ForeGround's own z.
        /// </summary>
        void OnDrawGizmos()
        {
            if (!ForeGround)
                ForeGround = transform.FindChild("FullParent").FindChild("ForeGround");

            if (!BGRenderer)
                BGRenderer = transform.FindChild("FullParent").FindChild("BG").GetComponent<Renderer>();

            if (UnityEngine.Random.Range(0, 50) == 0)
            {
                Vector3 lpos = BGRenderer.transform.localPosition;
                lpos.z = ForeGround.localPosition.z;
                ForeGround.localPosition = lpos;
                ForeGround.transform.localScale = BGRenderer.transform.localScale;
            }
        }
    }
}
