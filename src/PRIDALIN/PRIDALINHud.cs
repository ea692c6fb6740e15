/*
 * Keeps one status overlay alive across scenes: a spinner image and a text line that switch
 * between a busy state, a success message and an error message. The first read of Instance builds
 * the overlay from a prefab. ShowProcessingHud spins the image until one of the two HideProcessing
 * methods replaces it with a result. The result stays for three seconds and is then hidden by
 * HideSelf. InputX is switched off whenever the overlay is visible and switched back on only by
 * HideSelf.
 */
using UnityEngine;
using ANMiniJSON;

namespace PRIDALIN {

    public class PRIDALINHud : MonoBehaviour {

        private static PRIDALINHud instance;
        public static PRIDALINHud Instance {
            get {
                if (instance == null) {
                    // The prefab must carry a PRIDALINHud component, or instance stays null and
                    // every later read builds another copy.
                    var hudGO = (GameObject)Instantiate(Resources.Load<GameObject>("PRIDALINData/Textures/Hud/Hud"));
                    DontDestroyOnLoad(hudGO);
                    hudGO.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable;
                    var localScale = hudGO.transform.localScale;
                    // Every axis is multiplied by 1.5, then z is overwritten: a scale of (1,1,1)
                    // becomes (1.5,1.5,0.3).
                    localScale *= 1.5f;
                    localScale.z = 0.3f;
                    hudGO.transform.localScale = localScale;
                    // The overlay is parked at (-10000,-10000,-10000), away from ordinary scene
                    // content.
                    hudGO.transform.position = Vector3.one * -10000;
                    instance = hudGO.GetComponent<PRIDALINHud>();
                }
                return instance;
            }
        }

        private Renderer _StatusImg;
        public Renderer StatusImg {
            get {
                // Unity's overloaded bool check also treats a destroyed component as missing, so
                // it is looked up again.
                if (!_StatusImg) {
                    _StatusImg = transform.FindChild("StatusImg").GetComponent<Renderer>();
                }
                return _StatusImg;
            }
        }
        private TextMesh _StatusTextMesh;
        public TextMesh StatusTextMesh {
            get {
                if (!_StatusTextMesh) {
                    _StatusTextMesh = transform.FindChild("StatusText").GetComponent<TextMesh>();
                    // This shrink runs only on the first lookup, because the result is cached
                    // afterwards.
                    _StatusTextMesh.transform.localScale *= 0.7f;
                }
                return _StatusTextMesh;
            }
        }

        private Shader _AlphaFromR;
        public Shader AlphaFromR {
            get {
                if (_AlphaFromR == null) {
                    _AlphaFromR = Shader.Find("PRIDALIN/Special/Color_AlphaFromR");
                }
                return _AlphaFromR;
            }
        }
        private Shader _AlphaFromG;
        public Shader AlphaFromG {
            get {
                if (_AlphaFromG == null) {
                    _AlphaFromG = Shader.Find("PRIDALIN/Special/Color_AlphaFromG");
                }
                return _AlphaFromG;
            }
        }
        private Shader _AlphaFromB;
        public Shader AlphaFromB {
            get {
                if (_AlphaFromB == null) {
                    _AlphaFromB = Shader.Find("PRIDALIN/Special/Color_AlphaFromB");
                }
                return _AlphaFromB;
            }
        }

        private Transform _myTransform;
        public Transform myTransform {
            get {
                if (!_myTransform) {
                    _myTransform = transform;
                }
                return _myTransform;
            }
        }

        /// <summary>
        /// It starts true, so the image spins from the first frame the overlay is active.
        /// </summary>
        private bool isProcessing = true;

        void Start() {}

        void Update() {
            // It turns 300 degrees per second about z, whatever the frame rate.
            if (isProcessing) StatusImg.transform.Rotate(Vector3.forward * Time.deltaTime * 300);
        }

        public void ShowProcessingHud(string processingText) {
            gameObject.SetActive(true);
            // A hide still pending from an earlier result is dropped, so the busy message stays
            // until a result replaces it.
            CancelInvoke("HideSelf");
            RevertProcessingLoader();
            isProcessing = true;
            InputX.enabled = false;
            // Swapping the shader on the shared material changes every renderer that uses that
            // material, not only this one.
            StatusImg.sharedMaterial.shader = AlphaFromR;
            StatusTextMesh.text = processingText.TranslateIfAvailable();
        }

        public void HideProcessingWithSuccess(string successText) {
            RevertProcessingLoader();
            gameObject.SetActive(true);
            isProcessing = false;
            InputX.enabled = false;
            StatusImg.sharedMaterial.shader = AlphaFromG;
            StatusTextMesh.text = successText.TranslateIfAvailable();
            // A HideSelf call already scheduled is cancelled, so each message shows its full three
            // seconds.
            CancelInvoke("HideSelf");
            Invoke("HideSelf", 3);
        }

        public void HideProcessingWithError(string errorText) {
            RevertProcessingLoader();
            gameObject.SetActive(true);
            isProcessing = false;
            InputX.enabled = false;
            StatusImg.sharedMaterial.shader = AlphaFromB;
            StatusTextMesh.text = errorText.TranslateIfAvailable();
            CancelInvoke("HideSelf");
            Invoke("HideSelf", 3);
        }

        /// <summary>
        /// It is scheduled by name through Invoke and CancelInvoke, so renaming it silently breaks
        /// the auto-hide.
        /// </summary>
        void HideSelf() {
            gameObject.SetActive(false);
            InputX.enabled = true;
        }

        void RevertProcessingLoader() {
            // Scale and rotation are reset to fixed values, so each state starts from the same
            // spinner pose.
            StatusImg.transform.localScale = Vector3.one * 0.5372483f;
            StatusImg.transform.localEulerAngles = Vector3.zero;
        }

    }

}
