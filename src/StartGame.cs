/*
 * The first instance persists across scene loads. The static flag keeps later ones from
 * persisting.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

 public GameObject Prefeb;
 public static bool Created = false;
   
 void Awake(){
      if(!Created){
           DontDestroyOnLoad(gameObject);
           Created = true;
      }
 }
}
