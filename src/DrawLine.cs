/*
 * Runs the slingshot side of the game. It pulls the ball with the pointer, aims a ray from the
 * sling and fires through CreateBall on release. It counts kills reported through EnmeyCount to
 * end each round. buildLevel sets up the room, the kill goal and any bonus pickups from per-scene
 * round counters, and Capture and FirstStart play sliding transitions around it. Static flags
 * (levelcomplate, Pause, hiteffecton, HelpShowing, Monster_AI.Attacked) gate Update, so aiming
 * works only in open play. Full-destruction rounds swap the kill goal for a 20-second Timer that
 * ends in OnComplatedFullDestrotion.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class DrawLine : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor, so other scripts and this class itself reach the running instance
    /// through it.
    /// </summary>
    public static DrawLine Instance = null;

    public LineRenderer LeftLine;
    public LineRenderer RightLine;
    public Transform[] LineDestLeft;
    public Transform[] LineDestRight;
    public Transform[] LineSourceLeft;
    public Transform[] LineSourceRight;
    public Transform Ball;
    public Transform[]  Shling;
    Vector3 Ballpos;
    Vector3 ShlingRotation;
    /// <summary>
    /// Depth from the main camera to the ball, taken in Late. Update passes it as the z of
    /// ScreenToWorldPoint, so the dragged ball stays at the ball's own depth.
    /// </summary>
    public float distance;
    public Transform HitStartObject;
    /// <summary>
    /// True from a press inside SlingRect until a release or a cancel; a release fires only while
    /// it is set.
    /// </summary>
    bool TouchStart = false;
    Vector3 pos;
    public Vector3 BallDefaultpos;
    public Transform TargetPosition;
    public Transform[] MiddlePosition;
    public Transform[] SlhingPicker;
    public GameObject[] Shlinghandle;
    public LineRenderer TargetLine;
    RaycastHit Hitinfo;
    /// <summary>
    /// Index into every per-sling array (Shling, Shlinghandle, ShooterPart1, the line ends,
    /// ShlingTex and others). ChangeSling keeps it in 0 to 4, so those arrays need at least five
    /// entries.
    /// </summary>
    public int SlingNo = 0;
    public Transform SlingRectObj;
     public Rect SlingRect;

    public Camera UiCame;
    public Camera ZoomCam;
    
     /// <summary>
     /// Kills in the current round, compared with ZombieRequest in EnmeyCount and set back to 0
     /// when a round restarts.
     /// </summary>
     public  static int KilledEmeny = 0;
     public static bool KiledAllEnmey = false;

    public int[] LevelEnmey;

    /// <summary>
    /// Rounds played in each scene (build indices 2, 3 and 4). They are static, so they carry over
    /// between scene loads, and buildLevel derives each round's goal from them.
    /// </summary>
    public static int Level1Counter = 0;
    public static int Level2Counter = 0;
    public static int Level3Counter = 0;

    public Material Rendrmaterial;
    public Material Rendrmaterial2;

    public Material BeforeDestrotion;
    public Material AfterDestrotion;
    private RenderTexture rd;

    public Camera TransitionCamera;
    public GameObject TransitionImage;
    public GameObject TransitionImage2;
    public static bool levelcomplate = false;
    public static bool  FullDestrotionLevel = false;

  public Material ShlingLine;
  public Texture2D[] ShlingTex;
  public GameObject[] ShooterPart1;

  public float  clampx1,clampx2,clampy1,clampy2;
 /// <summary>
 /// ZombieRequest is the round's kill goal and is 0 on full-destruction rounds. lcounter cycles 1
 /// to 4 to pick the room layout and is shared by all three scenes.
 /// </summary>
 public   static int ZombieRequest =0,  lcounter= 0;


 public TextMesh Watch;
 public int Seconds;

 /// <summary>
 /// Seconds since the last bomb shot. Update adds frame time on bomb levels, and a bomb shot needs
 /// more than 1.
 /// </summary>
 public float lastbombhit;
 public Transform Control;
 Rect ControlRect;

 public Transform Dummybat, DummyRocket;
 public GameObject[] BounosPower;
 public static bool Pause = false;
 public GameObject ShlingHand,ShoesImage;
 public GameObject Clockparent;

 public GameObject FullDestriotionImage;

 public PRIDALINAnimationCurve ac;
   
 public TextMesh NoOfCoins;
 public Transform GetCoinScreen;

 public AudioClip Sound_LevelComplate,Sound_LevelFailed;
 public AudioClip Slingdrag;
 public AudioClip slingRelase,Alerm,ShoesHitSound,ShoesThrowSound;

 public AudioSource ASource;
 public AudioSource BackGroundMusic;

 public  GameObject HelpScreen;
 public GameObject Hand,Point,Handtarget;
 public PRIDALINAnimationCurve HelpCurve;
 public static bool HelpShowing=false;
 /// <summary>
 /// Seconds of idle play; passing 5 starts HelpShow.
 /// </summary>
 public float HelpTimer ;
 public TextMesh HighScoretext;

 public Texture2D[] FullDestroyImage;

 public PRIDALINAnimationCurve shakcurve;
 public PRIDALINAnimationCurve shakcurv2;
 
    /// <summary>
    /// Opens the level. It shows the transition camera and slides moving2 while SlidingEffect
    /// copies its x into the progress material. After 1.6 s it hides the transition and starts the
    /// music and input. The end-of-frame wait lets one frame finish with the transition camera on
    /// before the slide begins.
    /// </summary>
    IEnumerator FirstStart()
    {
        Rendrmaterial2.SetFloat("_Inner", -0.2f);
        TransitionImage.GetComponent<Renderer>().material = Rendrmaterial2;

        TransitionCamera.gameObject.SetActive(true);
      
        yield return new WaitForEndOfFrame();
        moving2.localPosition = Vector3.zero;     
        StartCoroutine("SlidingEffect");
        Animation2D.DoAnimate(moving2, new Vector3(1.1f, 1, 1), Animation2D.AnimationMode.LocalPosition, false, 0, ac, 1.5f, Vector3.one);
        yield return new WaitForSeconds(1.6f);
        TransitionCamera.gameObject.SetActive(false);
        TransitionImage.GetComponent<Renderer>().material = Rendrmaterial;
        Animation2D.StopAndRemoveAllAnimations(moving2);
        StopCoroutine("SlidingEffect");
        BackGroundMusic.Play();
        // Input and levelcomplate are turned on only after the transition, so Update ignores
        // touches while it plays.
        InputX.enabled = true;
        levelcomplate = true;
        // Clearing the texture reference lets UnloadUnusedAssets below release it.
        Rendrmaterial2.mainTexture = null;
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        // The power check and pause button come 2 s after play opens.
        yield return new WaitForSeconds(2);

      UIScript.Instance.PowerCheck();
        UIScript.Instance.PauseButton.SetActive(true);

        UIScript.Instance.ScreenNo = 1;
    }

    /// <summary>
    /// Instance is set as soon as the object is constructed, so the most recently constructed
    /// DrawLine is the one other code reaches.
    /// </summary>
    DrawLine()
    {
        Instance = this;
    }

    void OnEnable()
    {
        ExtraPower.Load_Data();
        SlingNo = ExtraPower.data.CurrentSling;
        // Late sets up the sling 3 s later, after the opening slide has finished.
        Invoke("Late",3);


        
        Debug.Log("Current Level" + UIScript.Current_Level);
        // The room and kill goal are built before FirstStart, so they are ready behind the
        // transition.
        buildLevel();
        StartCoroutine("FirstStart");         

        // Recorded once here; every camera shake ends by moving the camera back to this position.
        CameraDefaulpos = Camera.main.transform.localPosition;
    }
    

    /// <summary>
    /// Shows the saved sling's parts and lines and sets the line width and ends. It stores the
    /// ball's rest positions and turns the SlingRect and Control quads into rects that Update tests
    /// against InputX.mousePosition.
    /// </summary>
    void Late()
    {
        ShlingLine.mainTexture = ShlingTex[SlingNo];
        Shlinghandle[SlingNo].SetActive(true);
        ShooterPart1[SlingNo].SetActive(true);
        ShlingHand.SetActive(true);

        LeftLine.gameObject.SetActive(true);
        RightLine.gameObject.SetActive(true);

       
        // Sling 4 gets an even line width; the others go from 0.025 at the start to 0.05 at the
        // end.
        if (SlingNo != 4)
        {
            LeftLine.SetWidth(0.025f, 0.05f);
            RightLine.SetWidth(0.025f, 0.05f);
        }
        else
        {
          
            LeftLine.SetWidth(0.025f, 0.025f);
            RightLine.SetWidth(0.025f, 0.025f);
        }

        Ball.GetComponent<Renderer>().enabled = true;


        LeftLine.SetPosition(0, LineDestLeft[SlingNo].position);
        LeftLine.SetPosition(1, LineSourceLeft[SlingNo].position);

        RightLine.SetPosition(0, LineDestRight[SlingNo].position);
        RightLine.SetPosition(1, LineSourceRight[SlingNo].position);
        Ballpos = Ball.position;
        // The local rest position that every reset returns the ball to.
        BallDefaultpos = Ball.localPosition;

        distance = Ballpos.z - Camera.main.transform.position.z;

        SlingRectObj = GameObject.Find("SlingRect").transform;
        SlingRect = ScreenX.FindRectFromQuad(SlingRectObj.transform, UiCame);
        ControlRect = ScreenX.FindRectFromQuad(Control, UiCame);
    }

    // Update is called once per frame
    void Update()
    {
        // The line ends are reset every frame because the sling parts they follow move as the
        // sling turns.
        LeftLine.SetPosition(0, LineDestLeft[SlingNo].position);
        LeftLine.SetPosition(1, LineSourceLeft[SlingNo].position);

        RightLine.SetPosition(0, LineDestRight[SlingNo].position);
        RightLine.SetPosition(1, LineSourceRight[SlingNo].position);


        TargetLine.SetPosition(0,HitStartObject.position );
        TargetLine.SetPosition(1, TargetPosition.position);


        // Aiming needs the pointer inside SlingRect and open play, with no pause, attack or hit
        // effect running.
        if (SlingRect.Contains(InputX.mousePosition) && levelcomplate == true && Pause == false && Monster_AI.Attacked == false && hiteffecton == false)
        {

            if (  InputX.GetMouseButtonDown(0))
            {
             
                // The first press also dismisses the idle help.
                if (HelpShowing)
                {
                    StopHelpShow();
                }
                
                TouchStart = true;
            }            
            if (InputX.GetMouseButton(0) && TouchStart == true)
            {
                if (!TargetLine.gameObject.activeSelf)
                {
                    TargetLine.gameObject.SetActive(true);
                    TargetPosition.gameObject.SetActive(true);
                }
                pos = new Vector3(InputX.mousePosition.x , InputX.mousePosition.y, distance);

                pos = UnityEngine.Camera.main.ScreenToWorldPoint(pos);
                // Keeps the dragged ball within x −0.57 to 0.57 and y 3.65 to 4.5 in world units.
                pos.x = Mathf.Clamp(pos.x ,-0.57f ,0.57f);
                pos.y = Mathf.Clamp(pos.y ,3.65f ,4.5f);
                Ball.transform.position = pos;
           

                // The yaw is the unsigned angle between +x and the ball's local offset from the
                // sling middle, minus 90. An offset of (0,−1) gives 90−90 = 0, (1,−1) gives 45−90
                // = −45, and (−1,−1) gives 135−90 = 45. Because the angle is unsigned, offsets
                // mirrored across the x axis give the same yaw.
                float Angle = Vector3.Angle(Vector3.right, (Ball.localPosition - MiddlePosition[SlingNo].localPosition)) - 90;
                

                Shling[SlingNo].localEulerAngles =new Vector3( Shling[SlingNo].localEulerAngles.x, Angle, Shling[SlingNo].localEulerAngles.z);

                // The picker faces the opposite way to the sling, 180 degrees about y.
                SlhingPicker[SlingNo].localEulerAngles = Shling[SlingNo].localEulerAngles + new Vector3(0, 180, 0);

                // The aim runs from the middle of the sling away from the pulled ball, which is
                // the direction the shot is fired in. If the ray hits nothing, the marker and the
                // dummies keep their last aim.
                if (Physics.Raycast(HitStartObject.position, (MiddlePosition[SlingNo].position - Ball.position) ,out Hitinfo))
                {
                    TargetPosition.position = Hitinfo.point;

                    DummyRocket.transform.LookAt(Hitinfo.point);
                    Dummybat.transform.LookAt(Hitinfo.point);
                }
             

            }

            
        }
        // This release test sits outside the SlingRect check, so letting go anywhere fires once a
        // pull began inside, unless the pointer is over ControlRect.
        if (InputX.GetMouseButtonUp(0) && TouchStart == true&& !ControlRect.Contains(InputX.mousePosition))
        {
			// The release sound plays even when a bomb-level shot is refused below.
			ASource.PlayOneShot(slingRelase);
            // On bomb levels a shot needs more than 1 s since the last one. A release 0.6 s after
            // a shot still plays the sound and resets the sling, but fires nothing.
            if (CreateBall.Instance.isbomblevel)
            {
                if (lastbombhit > 1)
                {
                    // The direction is taken before the ball is reset below; after the reset it
                    // would be the rest aim.
                    CreateBall.Instance.ShootBall(MiddlePosition[SlingNo].position - Ball.position);
                    lastbombhit = 0;
                }
            }
            else
            {
                CreateBall.Instance.ShootBall(MiddlePosition[SlingNo].position - Ball.position);

            }
            
           
            Shling[SlingNo].localEulerAngles = Vector3.zero;
            Ball.localPosition = BallDefaultpos;
            SlhingPicker[SlingNo].localEulerAngles = new Vector3(0, 180, 0);
            TouchStart = false;

            Physics.Raycast(HitStartObject.position, (MiddlePosition[SlingNo].position - Ball.position), out Hitinfo);
            TargetPosition.position = Hitinfo.point;
            TargetLine.gameObject.SetActive(false);
            TargetPosition.gameObject.SetActive(false);
            DummyRocket.transform.localEulerAngles = new Vector3(0, 0, 180);
            Dummybat.transform.localEulerAngles = Vector3.zero;

            // A shot counts as activity, so the idle help waits another 5 s.
            HelpTimer = 0;



        }

        // Holding the pointer over ControlRect cancels any pull on every frame it stays there, so
        // a release there never fires.
        if (ControlRect.Contains(InputX.mousePosition))
        {
            Shling[SlingNo].localEulerAngles = Vector3.zero;
            Ball.localPosition = BallDefaultpos;
            SlhingPicker[SlingNo].localEulerAngles = new Vector3(0, 180, 0);
            TouchStart = false;
            TargetLine.gameObject.SetActive(false);
            TargetPosition.gameObject.SetActive(false);
            DummyRocket.transform.localEulerAngles = new Vector3(0, 0, 180);
            Dummybat.transform.localEulerAngles = Vector3.zero;
        }

        if (CreateBall.Instance.isbomblevel)
        {
            lastbombhit += Time.deltaTime;
        }

        // While the hit effect runs, any tap ends it early.
        if (hiteffecton && InputX.GetMouseButtonDown(0))
        {
         RemoveHitmeEffects();
        }

        // Idle time builds up only in open play; anything else holds it at 0.
        if (levelcomplate && Pause == false &&HelpShowing==false&& Monster_AI.Attacked == false&& hiteffecton == false)
        {
            HelpTimer += Time.deltaTime;
            if (HelpTimer > 5)
            {

                // HelpShow sets HelpShowing before its first yield, so this test fails on the next
                // frame and the coroutine starts only once.
                StartCoroutine("HelpShow"); 
               
            }
        }
        else
        {
            HelpTimer = 0;
        }
       
    }


    /// <summary>
    /// Called per kill. It raises the kill count and, when the count equals ZombieRequest, ends the
    /// round: input off, coins awarded, the coin screen slides in and out, and Capture(0) moves to
    /// the next round. The count is raised before the test, so a goal of 0 is never met here;
    /// full-destruction rounds end through Timer.
    /// </summary>
    public IEnumerator EnmeyCount()
    {
        KilledEmeny++;

        if (ZombieRequest == KilledEmeny)
        {
            InputX.enabled = false;

            UIScript.Instance.ScreenNo = 0;
            if (HelpShowing)
            {
                StopHelpShow();
                HelpTimer = 0;
            }
            KiledAllEnmey = true;
            Debug.Log("GameComplate");

           // Four coins per required kill, so a goal of 5 gives 20, added to both running totals.
           // Current_Coin2 is the total that OnComplatedFullDestrotion later banks.
           NoOfCoins.text = (ZombieRequest*4).ToString();
           UIScript.Current_Coin += ZombieRequest * 4;
           UIScript.Current_Coin2 += ZombieRequest * 4;

            UIScript.Instance.LocalCoins.text = UIScript.Current_Coin2.ToString();

            UIScript.Instance.PowerButtonsOnOff(false);

            // With the shock effect on, the same ending waits 3 s first, uses 5.5 in place of 5
            // for the exit slide, and then clears ShokEffectOn.
            if (!UIScript.Instance.ShokEffectOn)
            {
                Animation2D.DoAnimate(GetCoinScreen, new Vector3(0, 0, 19), Animation2D.AnimationMode.LocalPosition, false, 0.5f, ac, 1.5f, Vector3.one);
                Animation2D.DoAnimate(GetCoinScreen, new Vector3(-15, 0, 19), Animation2D.AnimationMode.LocalPosition, false, 5, ac, 0.5f, Vector3.one);            
                StartCoroutine(Capture(0));
                ASource.PlayOneShot(Sound_LevelComplate);
            }
            else
            {
                yield return new WaitForSeconds(3);

                Animation2D.DoAnimate(GetCoinScreen, new Vector3(0, 0, 19), Animation2D.AnimationMode.LocalPosition, false, 0.5f, ac, 1.5f, Vector3.one);
                Animation2D.DoAnimate(GetCoinScreen, new Vector3(-15, 0, 19), Animation2D.AnimationMode.LocalPosition, false, 5.5f, ac, 0.5f, Vector3.one);
                  StartCoroutine(Capture(0));
                ASource.PlayOneShot(Sound_LevelComplate);
                UIScript.Instance.ShokEffectOn = false;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Round transition used by EnmeyCount and ResetLevel. With a == 0 it hides the sling and waits
    /// 6 s for the coin screen. It then slides the transition in, rebuilds the level at 2.2 s while
    /// the screen is covered, and slides it out. Finally it restores the sling, input and round
    /// counters.
    /// </summary>
    IEnumerator Capture(int a)
    {
        UIScript.Instance.ScreenNo = 1;

        DefaultSlingPosition();
        UIScript.Instance.PauseButton.SetActive(false);
        // Turning levelcomplate off at once blocks aiming for the whole transition.
        levelcomplate = false;
        if (a == 0)
        {
            Ball.gameObject.SetActive(false);
            LeftLine.gameObject.SetActive(false);
            RightLine.gameObject.SetActive(false);
            TargetLine.gameObject.SetActive(false);
            TargetPosition.gameObject.SetActive(false);
            Shlinghandle[SlingNo].SetActive(false);
            ShlingHand.SetActive(false);
            yield return new WaitForSeconds(6);
        }

        // moving2 starts at x 1 here and at 0 in FirstStart, so this slide runs from the other
        // side.
        moving2.localPosition = Vector3.one;  

        Rendrmaterial.SetFloat("_CenterX", 0.5f);
        Rendrmaterial.SetFloat("_CenterY", 0.5f);

        Rendrmaterial2.SetFloat("_CenterX", 0.5f);
        Rendrmaterial2.SetFloat("_CenterY", 0.5f);

        TransitionCamera.gameObject.SetActive(true);
 
        Animation2D.DoAnimate(moving2, new Vector3(-0.2f, 0, 0), Animation2D.AnimationMode.LocalPosition, false, 0, ac, 2, Vector3.one);
        StartCoroutine("SlidingEffect");
        yield return new WaitForSeconds(2.2f);
        // The rebuild happens while the transition covers the screen.
        buildLevel();

        // The one-argument ShlingOnOff hides the sling at once; the two-argument version is a
        // coroutine and must be started.
        ShlingOnOff(false);
        Animation2D.DoAnimate(moving2, new Vector3(1.1f, 1, 1), Animation2D.AnimationMode.LocalPosition, false, 0, ac, 2.5f, Vector3.one);
        yield return new WaitForSeconds(2.3f);
        StopCoroutine("SlidingEffect");
        Animation2D.StopAndRemoveAllAnimations(moving2);
        Rendrmaterial.SetFloat("_Inner", 1f);
        Rendrmaterial2.SetFloat("_Inner",-0.2f);
        TransitionImage.GetComponent<Renderer>().material = Rendrmaterial;
        TransitionCamera.gameObject.SetActive(false);

        Animation2D.StopAndRemoveAllAnimations(TransitionImage.transform);
        TransitionImage.transform.localPosition = new Vector3(0, 0, 1);

        // Full-destruction round: the banner slides in, leaves after 4 s, then the clock appears
        // doubled at the centre and shrinks toward (4.5, 3.2) at scale 1.
        if (FullDestrotionLevel)
        {
            UIScript.Instance.WindPowerCutOff.SetActive(false);
            Animation2D.DoAnimate(FullDestriotionImage.transform, new Vector3(0, 0, 19), Animation2D.AnimationMode.LocalPosition, false, 0, ac, 0.5f, Vector3.one);
            yield return new WaitForSeconds(4);

            Animation2D.DoAnimate(FullDestriotionImage.transform, new Vector3(0, 11, 19), Animation2D.AnimationMode.LocalPosition, false, 0, ac, 0.5f, Vector3.one);

            yield return new WaitForSeconds(1);

            Clockparent.transform.localScale = Vector3.one * 2;
            Clockparent.transform.localPosition = new Vector3(0, 0, 19);
            Clockparent.SetActive(true);
            Animation2D.DoAnimate(Clockparent.transform, new Vector3(4.5f, 3.2f, 19), Animation2D.AnimationMode.LocalPosition, false, 0.5f, ac, 0.4f, Vector3.one);
            Animation2D.DoAnimate(Clockparent.transform, new Vector3(1, 1, 1), Animation2D.AnimationMode.LocalScale, false, 0.5f, ac, 0.4f, Vector3.one);

            yield return new WaitForSeconds(1);
        }
        

        InputX.enabled = true;
         UIScript.Instance.PowerCheck();
        UIScript.Instance.PauseButton.SetActive(true);
        Ball.gameObject.SetActive(true);
        LeftLine.gameObject.SetActive(true);
        RightLine.gameObject.SetActive(true);
        Shlinghandle[SlingNo].SetActive(true);
        ShlingHand.SetActive(true);
        // Clearing KilledEmeny and Monster_AI.Attacked lets the new round count from zero and lets
        // Update accept aiming again.
        levelcomplate = true;
        KilledEmeny = 0;
        Monster_AI.Attacked = false;
        UIScript.Instance.ScreenNo = 1;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

    }

    /// <summary>
    /// The main camera's local position taken in OnEnable; shakes are ended by restoring it.
    /// </summary>
    Vector3 CameraDefaulpos;
    /// <summary>
    /// Starts a zombie attack. It stops the help, hides the sling and aim, shakes the camera and
    /// opens the power popup; 0.5 s later AttackTimer starts the failure countdown.
    /// </summary>
    public void AttackEffect()
    {
        if (HelpShowing)
        {
            DrawLine.Instance.StopHelpShow();
        }
        UIScript.Instance.ScreenNo = 3;
        UIScript.Instance.PauseButton.SetActive(false);
        UIScript.Instance.PowerButtonsOnOff(false);


        TargetLine.gameObject.SetActive(false);
        TargetPosition.gameObject.SetActive(false);
        LeftLine.gameObject.SetActive(false);
        RightLine.gameObject.SetActive(false);
        Ball.gameObject.SetActive(false);
        Shlinghandle[SlingNo].SetActive(false);
        ShlingHand.SetActive(false);
        // An aim in progress is dropped, so the release during the attack cannot fire a shot.
        TouchStart = false;

        ShakeMe();

        Progrss.GetComponent<Renderer>().material.SetFloat("_CutOff", 0);
        // Shows 10% of required power per shocked zombie, so 3 gives "30%".
        UIScript.Instance.PowerRequiredPer.text = (ZombiesManagment.Instance.GetShockedZombie() * 10).ToString() + "%";
        UIScript.Instance.PowerPopup.SetActive(true);
        Invoke("AttackTimer", 0.5f);
    }

   

    /// <summary>
    /// Ends an attack. The sling returns after 1.5 s only if the round's goal is still unmet; the
    /// camera is always put back.
    /// </summary>
    public void StopAttackEffect()
    {
        if (KilledEmeny < ZombieRequest)
        {
            StartCoroutine(ShlingOnOff(true, 1.5f));
            UIScript.Instance.PauseButton.SetActive(true);
            UIScript.Instance.PowerButtonsOnOff(true);

        }
        Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
        Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
        UnityEngine.Camera.main.transform.localPosition = CameraDefaulpos;
    }

     void ShakeMe()
    {
        // The shake is built around the current camera position offset by 0.3 in x and y; callers
        // reset to CameraDefaulpos afterwards.
        Vector3 shakeTarget = UnityEngine.Camera.main.transform.localPosition + new Vector3(0.3f, 0.3f, 0); 
        Animation2D.DoAnimate(UnityEngine.Camera.main.transform, shakeTarget, Animation2D.AnimationMode.LocalPosition, true,0, shakcurve, 0.3f, Vector3.one);
    }

    GameObject Hitedobj;
     /// <summary>
     /// True while HitMeEffects is between its hit and restore steps; Update blocks aiming and idle
     /// help while it is set.
     /// </summary>
     public static  bool hiteffecton = false;
    float cutoff;
    public void HitMeEffects1(GameObject g )
    {
		ASource.PlayOneShot (ShoesHitSound);
        Hitedobj = g;
        // Started by name so RemoveHitmeEffects can stop it; StopCoroutine with a string only
        // stops coroutines started with that string.
        StartCoroutine("HitMeEffects");
    }

     public IEnumerator HitMeEffects()
    {
        // Nothing happens if an effect is already running or the round's goal is met.
        if (!hiteffecton && !KiledAllEnmey)
        {
            yield return new WaitForSeconds(0.4f);
            if (Hitedobj != null)
            {
                Hitedobj.SetActive(false);
            }
           
            ASource.PlayOneShot(ShoesHitSound);
            ShoesImage.SetActive(true);

            // Any pull in progress is dropped and the sling reset, so a release during the effect
            // fires nothing.
            TouchStart = false;

            Shling[SlingNo].localEulerAngles = Vector3.zero;
            Ball.localPosition = BallDefaultpos;
            SlhingPicker[SlingNo].localEulerAngles = new Vector3(0, 180, 0);
            hiteffecton = true;
            StartCoroutine(ShlingOnOff(false, 0));
            TargetLine.gameObject.SetActive(false);
            TargetPosition.gameObject.SetActive(false);
            Vector3 shakeTarget = UnityEngine.Camera.main.transform.localPosition + new Vector3(0, 0.2f, 0);
            Animation2D.DoAnimate(UnityEngine.Camera.main.transform, shakeTarget, Animation2D.AnimationMode.LocalPosition, true, 0, shakcurv2, 0.05f, Vector3.one);
            // The camera shakes for 1.5 s and the image stays 2 s more, so the sling comes back
            // about 3.9 s after the hit.
            yield return new WaitForSeconds(1.5f);
            Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
            Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
            UnityEngine.Camera.main.transform.localPosition = CameraDefaulpos;
            yield return new WaitForSeconds(2);
            ShoesImage.SetActive(false);
            LeftLine.gameObject.SetActive(true);
            RightLine.gameObject.SetActive(true);
            Ball.gameObject.SetActive(true);
            Shlinghandle[SlingNo].SetActive(true);
            ShlingHand.SetActive(true);
            hiteffecton = false;
            Destroy(Hitedobj);
        }
    }

    
    /// <summary>
    /// Ends a hit effect early, as on a tap. The sling comes back only when no attack runs and play
    /// is open; otherwise it stays hidden for the attack or transition.
    /// </summary>
    public void RemoveHitmeEffects()
    {
        StopCoroutine("HitMeEffects");
        if (hiteffecton)
        {

            if (!Monster_AI.Attacked && levelcomplate )
            {
                StartCoroutine(ShlingOnOff(true, 0));
            }
            Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
            UnityEngine.Camera.main.transform.localPosition = CameraDefaulpos;
            hiteffecton = false;
            ShoesImage.SetActive(false);
            if (Hitedobj != null)
            {
                Hitedobj.SetActive(false);
                Destroy(Hitedobj);
            }
        }
    }

    /// <summary>
    /// Waits t seconds, resets the sling pose, then shows or hides the sling. Once all enemies are
    /// killed the visibility is left alone so the round's end screens keep it hidden.
    /// </summary>
    IEnumerator ShlingOnOff(bool b , float t)
    {
        yield return new WaitForSeconds(t);
        DefaultSlingPosition(); 
        if (!KiledAllEnmey)
        {
            LeftLine.gameObject.SetActive(b);
            RightLine.gameObject.SetActive(b);
            Ball.gameObject.SetActive(b);
            Shlinghandle[SlingNo].SetActive(b);
            ShlingHand.SetActive(b);

        }
    }

    public void StopCameraMovment()
    {
        Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
        Animation2D.StopAndRemoveAllAnimations(UnityEngine.Camera.main.transform);
        UnityEngine.Camera.main.transform.localPosition = CameraDefaulpos;
    }

    /// <summary>
    /// Sets up the next round for the loaded scene. Build index 2 uses Room1Object and indices 3
    /// and 4 use Room2Object. lcounter picks the layout, and the scene's own counter picks the kill
    /// goal, the timer and the bonus pickups.
    /// </summary>
    public void buildLevel()
    {
        KiledAllEnmey = false;
       
        // Application.loadedLevel is the build index of the scene currently loaded.
        UIScript.Current_Level = Application.loadedLevel;
    
        #region Level 1
            if (UIScript.Current_Level== 2)
        {

            Room1Object.Instance.Level1Door[0].CloseDoorFast();
            Room1Object.Instance.Level1Door[1].CloseDoorFast();

            // lcounter 1 to 3 choose the three normal layouts. On 4 the room is fully destroyed,
            // bombs are added and lcounter drops to 0, so the next round is 1 again, where any
            // bomb is removed.
            lcounter++;

            if (lcounter == 1 && CreateBall.Instance.isbomblevel == true)
            {
                CreateBall.Instance.RemoveBomb();
            }
            if (lcounter == 1)
            {
                 Room1Object.Instance.Level1NormalMode();
            }

            else if (lcounter == 2)
            {
                Room1Object.Instance.Level2NormalMode();
            }
            else if (lcounter == 3)
            {
             Room1Object.Instance.Level3NormalMode();
            }
            else if (lcounter == 4)
            {
                Room1Object.Instance.FullDestroy();
                CreateBall.Instance.BombListAdd();     
                Invoke("TakeLatePicture", 0.2f);
                lcounter = 0;

            }


            // Rounds 1–3 need 3 kills. Every multiple of 4 is a full-destruction round with no
            // goal and a 20 s Timer. Rounds 5–7 need 5, 9–11 need 6, and 13 onward (not multiples
            // of 4) need 10. The %4 test comes before the ranges, so round 8 is full destruction
            // rather than 5 kills.
            Level1Counter++;

            if (Level1Counter >= 1 && Level1Counter <= 3)
            {
                ZombieRequest = 3;
            }
            else if (Level1Counter % 4 == 0)
            {
                FullDestrotionLevel = true;
                ZombieRequest = 0;
                Seconds = 20;
                // The first Timer tick comes 3 s in here and 2 s in the other two scenes.
                InvokeRepeating("Timer", 3, 1);
          
            }
            else if (Level1Counter >= 5 && Level1Counter <= 8)
            {
                ZombieRequest = 5;

            }
            else if (Level1Counter >= 9 && Level1Counter <= 11)
            {

                ZombieRequest = 6;
            }
            else if (Level1Counter >= 11 && Level1Counter % 4 != 0)
            {
                ZombieRequest = 10;
            }


            // Bonus pickups depend on the goal: 5 or 6 spawn them at 2 and 7 s, 7 to 9 add one at
            // 10 s, and above 9 add another at 15 s. Goals of 0 or 3 spawn none.
            ZombiesManagment.Instance.Zombie2Request(ZombieRequest);
            if (ZombieRequest >= 5 && ZombieRequest <= 6)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
            }
            else if (ZombieRequest > 6 && ZombieRequest <= 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
            }
            else if (ZombieRequest > 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
                StartCoroutine(BounousPowerGenration(15));
            }
        


        }
        #endregion


        #region Level2
        else if (UIScript.Current_Level == 3)
        {
            // Build index 3 uses Room2Object with Level2Counter and the same schedule as above.
            Room2Object.Instance.Level1Door[0].CloseDoorFast();
            Room2Object.Instance.Level1Door[1].CloseDoorFast();

            lcounter++;

            if (lcounter == 1 && CreateBall.Instance.isbomblevel == true)
            {
                CreateBall.Instance.RemoveBomb();
            }
            if (lcounter == 1)
            {
                Room2Object.Instance.Level1NormalMode();
            }

            else if (lcounter == 2)
            {
                Room2Object.Instance.Level2NormalMode();
            }
            else if (lcounter == 3)
            {
              Room2Object.Instance.Level3NormalMode();
            }
            else if (lcounter == 4)
            {
                Room2Object.Instance.FullDestroy();
                CreateBall.Instance.BombListAdd();
                Invoke("TakeLatePicture", 0.2f);
                lcounter = 0;

            }

            Level2Counter++;


            if (Level2Counter >= 1 && Level2Counter <= 3)
            {
                ZombieRequest = 3;
            }
            else if (Level2Counter % 4 == 0)
            {
                FullDestrotionLevel = true;
                ZombieRequest = 0;
                Seconds = 20;
                InvokeRepeating("Timer", 2, 1);
            }
            else if (Level2Counter >= 5 && Level2Counter <= 8)
            {
                ZombieRequest = 5;

            }
            else if (Level2Counter >= 9 && Level2Counter <= 11)
            {
                ZombieRequest = 6;
            }
            else if (Level2Counter >= 11 && Level2Counter % 4 != 0)
            {
                ZombieRequest = 10;
            }


            ZombiesManagment.Instance.Zombie2Request(ZombieRequest);
            if (ZombieRequest >= 5 && ZombieRequest <= 6)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
            }
            else if (ZombieRequest > 6 && ZombieRequest <= 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
            }
            else if (ZombieRequest > 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
                StartCoroutine(BounousPowerGenration(15));
            }

        }
        #endregion

        #region Level 3
        else if (UIScript.Current_Level == 4)
        {
            // Build index 4 also drives Room2Object, with its own Level3Counter and the same
            // schedule.
            Room2Object.Instance.Level1Door[0].CloseDoorFast();
            Room2Object.Instance.Level1Door[1].CloseDoorFast();

            lcounter++;

            if (lcounter == 1 && CreateBall.Instance.isbomblevel == true)
            {
                CreateBall.Instance.RemoveBomb();
            }
            if (lcounter == 1)
            {
                Room2Object.Instance.Level1NormalMode();
            }

            else if (lcounter == 2)
            {
                Room2Object.Instance.Level2NormalMode();
            }
            else if (lcounter == 3)
            {
              Room2Object.Instance.Level3NormalMode();
            }
            else if (lcounter == 4)
            {
                Room2Object.Instance.FullDestroy();
                CreateBall.Instance.BombListAdd();
                Invoke("TakeLatePicture", 0.2f);
                lcounter = 0;

            }

            Level3Counter++;

            if (Level3Counter >= 1 && Level3Counter <= 3)
            {
                ZombieRequest = 3;
            }
            else if (Level3Counter % 4 == 0)
            {
                FullDestrotionLevel = true;
                ZombieRequest = 0;
                Seconds = 20;
                InvokeRepeating("Timer", 2, 1);
            }
            else if (Level3Counter >= 5 && Level3Counter <= 8)
            {
                ZombieRequest = 5;

            }
            else if (Level3Counter >= 9 && Level3Counter <= 11)
            {
                ZombieRequest = 6;
            }
            else if (Level3Counter >= 11 && Level3Counter % 4 != 0)
            {
                ZombieRequest = 10;
            }

            ZombiesManagment.Instance.Zombie2Request(ZombieRequest);
            if (ZombieRequest >= 5 && ZombieRequest <= 6)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
            }
            else if (ZombieRequest >6 && ZombieRequest <= 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
            }
            else if (ZombieRequest > 9)
            {
                StartCoroutine(BounousPowerGenration(2));
                StartCoroutine(BounousPowerGenration(7));
                StartCoroutine(BounousPowerGenration(10));
                StartCoroutine(BounousPowerGenration(15));
            }
      
       
        }
        #endregion

    }
    /// <summary>
    /// ReadPixels copies from the render target that is active, so callers wait for end of frame
    /// first to capture the finished image. The result is an RGB24 texture at screen size without
    /// mipmaps.
    /// </summary>
    Texture2D TakeScreenShot()
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
        texture.Apply();

        return texture;
    }

    /// <summary>
    /// Encodes the texture to PNG and writes it to a Snapshots folder under Application.dataPath,
    /// named with its size and the local time. File.WriteAllBytes throws if that folder does not
    /// exist.
    /// </summary>
    public void SaveTextureTofile(Texture2D tx)
    {
        byte[] btys = tx.EncodeToPNG();
        string fileName = string.Format("screen_{0}x{1}_{2}.png",
                         System.Convert.ToInt32(tx.width),
                         System.Convert.ToInt32(tx.height),
                                  System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        string pth = Application.dataPath + "/Snapshots/" + fileName;
        System.IO.File.WriteAllBytes(pth, btys);
    }

    void TakeLatePicture()
    {
    }

    /// <summary>
    /// Called once a second by InvokeRepeating on full-destruction rounds. From 20 the first call
    /// shows 19. At 2 the alarm plays and the pause button hides, so the last seconds cannot be
    /// paused. At 0 the repeat is cancelled and the round ends.
    /// </summary>
    public void Timer()
     {
         Seconds--;
         Watch.text = Seconds.ToString();

         if (Seconds == 2)
         {
             ASource.PlayOneShot(Alerm);
            UIScript.Instance.PauseButton.SetActive(false);
         }


         if (Seconds == 0)
         {
             
               CancelInvoke("Timer");
             StartCoroutine(OnComplatedFullDestrotion());
             

         }
    }


    /// <summary>
    /// Only full-destruction rounds react. Pausing cancels Timer, and resuming restarts it after 1
    /// s from the Seconds left.
    /// </summary>
    public void PauseEffect(bool active)
    {
        if (FullDestrotionLevel)
        {
            if (active)
            {
               CancelInvoke("Timer");
            }
            else
            {
                InvokeRepeating("Timer", 1, 1);
            }
        }
    }

    /// <summary>
    /// Ends a full-destruction round. It updates the high score, banks the round's coins and hides
    /// the sling. Two seconds later it captures the finished frame as the after picture, sets the
    /// scene's before picture and opens screen 6.
    /// </summary>
    IEnumerator OnComplatedFullDestrotion()
    {
        UIScript.Instance.ScreenNo = 0;
        Debug.Log("Complate");
        CreateBall.Instance.GetComponent<AudioSource>().Stop();
        if (HelpShowing)
        {
            StopHelpShow();
            HelpTimer = 0;
        }
        // The saved score changes only when beaten; otherwise the stored best is shown.
        if (UIScript.sc > ExtraPower.data.Score)
        {
            HighScoretext.text = UIScript.sc.ToString();
           ExtraPower.data.Score = UIScript.sc;
           if (FB.IsLoggedIn)
            GameOverLeaderBoardController.Instance.UploadScore(ExtraPower.data.Score);
        }
        
        else
        {
            
            HighScoretext.text = ExtraPower.data.Score.ToString();
        }
        // The coins are added and saved before Current_Coin2 is cleared, so each round's coins are
        // banked once.
        ExtraPower.data.Coins += UIScript.Current_Coin2;
        ExtraPower.save_Data();

        Debug.Log("Saving Coins"+UIScript.Current_Coin2);
        UIScript.Instance.LocalCoins2.text = ExtraPower.data.Coins.ToString();

        UIScript.Current_Coin2 = 0;

        FullDestrotionLevel = false;
        levelcomplate = false;
        StartCoroutine(ShlingOnOff(false, 0));
        yield return new WaitForSeconds(2);
        // The end-of-frame wait is what lets TakeScreenShot read a complete frame.
        yield return new WaitForEndOfFrame();
        Texture2D tx= TakeScreenShot();
        // Before picture by scene: index 2 uses entry 0, index 3 uses entry 1, and any other uses
        // entry 2.
        if (UIScript.Current_Level == 2)
        {
            BeforeDestrotion.mainTexture = FullDestroyImage[0];
        }
        else if (UIScript.Current_Level == 3)
        {
            BeforeDestrotion.mainTexture = FullDestroyImage[1];
        }
        else
        {
            BeforeDestrotion.mainTexture = FullDestroyImage[2];
        }
      
        AfterDestrotion.mainTexture = tx;
        yield return new WaitForEndOfFrame();
        UIScript.Instance.DestrotionImage();
        UIScript.Instance.ScreenNo = 6;
    }
    public Transform moving;
    public GameObject Progrss;
    /// <summary>
    /// Starts the attack countdown: moving goes from x 0 toward 1 while continueprog watches it and
    /// triggers the caught screen past 0.95.
    /// </summary>
    public void AttackTimer()
    {
       

        moving.localPosition = Vector3.zero;

        Animation2D.DoAnimate(moving, Vector3.one, Animation2D.AnimationMode.LocalPosition, false, 0, ac, 4f, Vector3.one);
     
        StartCoroutine("continueprog");
       
    }
    /// <summary>
    /// Rebuilds the round without a transition and brings the sling back 2 s later with the kill
    /// count cleared.
    /// </summary>
    public IEnumerator ContinueFromUi()
    {

        Debug.Log("Call Level");
        buildLevel();
        yield return new WaitForSeconds(2);
      
        Ball.gameObject.SetActive(true);
        LeftLine.gameObject.SetActive(true);
        RightLine.gameObject.SetActive(true);
        Shlinghandle[SlingNo].SetActive(true);
        ShlingHand.SetActive(true);
        levelcomplate = true;
        KilledEmeny = 0;
    }
    /// <summary>
    /// Only the build-index-2 counter is cleared, so the next buildLevel there counts as round 1
    /// with a goal of 3.
    /// </summary>
    public void ResetLevel()
    {
        Level1Counter = 0;
        StartCoroutine(Capture(0)); 
    }

    /// <summary>
    /// Moves to the next sling, wrapping 4 back to 0, and saves the choice. It shows only that
    /// sling's handle and shooter among the five, then applies its width, texture and line ends as
    /// Late does.
    /// </summary>
    public void ChangeSling()
    {
        SlingNo++;

        if (SlingNo == 5)
        {
            SlingNo = 0;
        }
        ExtraPower.data.CurrentSling = SlingNo;
        ExtraPower.save_Data();
     
        for (int a = 0; a < 5; a++)
        {
            if (a == SlingNo)
            {
                Shlinghandle[SlingNo].SetActive(true);
                ShooterPart1[SlingNo].SetActive(true);               
             
            }
            else
            {
                Shlinghandle[a].SetActive(false);
                ShooterPart1[a].SetActive(false);
            }
        }

        if (SlingNo != 4)
        {
            LeftLine.SetWidth(0.025f, 0.05f);
            RightLine.SetWidth(0.025f, 0.05f);
        }
        else
        {

            LeftLine.SetWidth(0.025f, 0.025f);
            RightLine.SetWidth(0.025f, 0.025f);
        }
        ShlingLine.mainTexture = ShlingTex[SlingNo];
        LeftLine.SetPosition(0, LineDestLeft[SlingNo].position);
        LeftLine.SetPosition(1, LineSourceLeft[SlingNo].position);

        RightLine.SetPosition(0, LineDestRight[SlingNo].position);
        RightLine.SetPosition(1, LineSourceRight[SlingNo].position);
    }

    /// <summary>
    /// Each frame it copies moving's x into the Progrss material's _CutOff. Past 0.95 it plays the
    /// failure sound and opens the caught screen, and stopping itself by name makes that happen
    /// once. This works because it is always started by name.
    /// </summary>
    IEnumerator continueprog()
    {
        while (true)
        {
                 

           yield return 0;
            Progrss.GetComponent<Renderer>().material.SetFloat("_CutOff", moving.localPosition.x);
            if (moving.localPosition.x > 0.95)
            {
                GetComponent<AudioSource>().PlayOneShot(Sound_LevelFailed);

                UIScript.Instance.PowerPopup.SetActive(false);
                UIScript.Instance.ComeCaughtScreen();
                
                    StopCoroutine("continueprog");
            }      
        }
    }

    /// <summary>
    /// true reopens the popup and resumes the countdown, animating from wherever moving stopped;
    /// false freezes the bar and the watcher.
    /// </summary>
    public void Stop_ResumeCaught(bool b)
    {
        if (b)
        {
            UIScript.Instance.PowerPopup.SetActive(true);
            Animation2D.DoAnimate(moving, Vector3.one, Animation2D.AnimationMode.LocalPosition, false, 0, ac, 4f, Vector3.one);

            StartCoroutine("continueprog");
        }
        else
        {
            Animation2D.StopAndRemoveAllAnimations(moving);
            StopCoroutine("continueprog");
        }
    }

    public Transform moving2;
    public GameObject Progrss2;

    /// <summary>
    /// Copies moving2's x into Progrss2's _Inner every frame until FirstStart or Capture stops it
    /// by name.
    /// </summary>
    IEnumerator SlidingEffect()
    {    
        while (true)
        {
            yield return 0;          
            Progrss2.GetComponent<Renderer>().material.SetFloat("_Inner", moving2.localPosition.x);
        }
    }

    public IEnumerator BounousPowerGenration(float wait)
    {
        yield return new WaitForSeconds(wait);
        // Random.Range with ints excludes the upper bound, so only entries 0 to 3 of BounosPower
        // are ever spawned.
        int No = Random.Range(0, 4);
        // Spawns at a fixed height, with x in −4 to 4 and z in 5.2 to 5.5.
        Vector3 Pos = new Vector3(Random.Range(-4.0f, 4.0f), 4.818986f, Random.Range(5.2f, 5.5f));
        Instantiate(BounosPower[No], Pos, BounosPower[No].transform.localRotation);
    }
    /// <summary>
    /// Immediate version of the coroutine above. It also hides the aim when hiding, always resets
    /// the pose and does not check KiledAllEnmey.
    /// </summary>
    public void ShlingOnOff( bool b)
    {
        
        LeftLine.gameObject.SetActive(b);
        RightLine.gameObject.SetActive(b);
        Ball.gameObject.SetActive(b);
        Shlinghandle[SlingNo].SetActive(b);
        ShlingHand.SetActive(b);
     
        if (!b)
        {
            TargetLine.gameObject.SetActive(b);
            TargetPosition.gameObject.SetActive(b);

        }
        DefaultSlingPosition(); 

    }

    /// <summary>
    /// Loops until StopHelpShow: the hand moves toward Point, 0.2 nearer on z, and after 0.9 s
    /// snaps back to Handtarget to repeat.
    /// </summary>
    public IEnumerator HelpShow()
    {

        HelpShowing = true;
        HelpScreen.SetActive(true);
        while (true )
        {            
               Vector3 handTarget = Point.transform.localPosition;
                handTarget.z -= 0.2f;
                Animation2D.DoAnimate(Hand.transform, handTarget, Animation2D.AnimationMode.LocalPosition, false, 0f, HelpCurve, 0.7f, Vector3.one);
           

            yield return new WaitForSeconds(0.9f);
            Hand.transform.localPosition = Handtarget.transform.localPosition;
             
                yield return null;

          
        }
    }

    /// <summary>
    /// HelpShow is started by name, so it can be stopped by name here. The hand is put back and its
    /// animation removed so the next showing starts clean.
    /// </summary>
    public void StopHelpShow()
    {
        HelpTimer = 0;
        StopCoroutine("HelpShow");
        HelpShowing = false;
        Hand.transform.localPosition = Handtarget.transform.localPosition;
        HelpScreen.SetActive(false);
        Animation2D.StopAndRemoveAllAnimations(Hand.transform);
    }

    /// <summary>
    /// The rest pose shared by release, cancel, hit and transition code: sling straight, ball home,
    /// picker reversed, aim hidden, dummies back to their rest rotations.
    /// </summary>
    void DefaultSlingPosition()
    {
        Shling[SlingNo].localEulerAngles = Vector3.zero;
        Ball.localPosition = BallDefaultpos;
        SlhingPicker[SlingNo].localEulerAngles = new Vector3(0, 180, 0);
        TargetLine.gameObject.SetActive(false);
        TargetPosition.gameObject.SetActive(false);
        DummyRocket.transform.localEulerAngles = new Vector3(0, 0, 180);
        Dummybat.transform.localEulerAngles = Vector3.zero;
    }
   
}
