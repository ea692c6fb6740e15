/*
 * Screen metrics for the UI layout: aspect ratio and inverse width and height are computed on
 * first read and cached, so later resolution changes are not seen. The ideal aspect ratio follows
 * _oriantation. Also renders a camera into a screen-sized texture.
 */
using UnityEngine;

namespace OBTATIA
{
	public static class UIX
	{
		private static float _aspectRatio;
		
		private static float _inverseScreenHeight;
		private static float _inverseScreenWidth;
		
		public static float idealAspectRatio
		{
			get
			{
				// 1 means landscape 4:3 and 0 portrait 3:4; any other value returns
				// _idealAspectRatio, which starts at -1.
				if(_oriantation ==1)
				{
					return 1.3333334f;
				}
				if(_oriantation ==0)
				{
					return 0.75f;
				}
				
				return _idealAspectRatio;
				}
		}
		
		private static float _idealAspectRatio = -1;
		
		public static int _oriantation = 1 ;
		
		
		public static float inverseScreenHeight 
		{
			get{
					// Zero marks a value not yet computed.
					if(_inverseScreenHeight == 0)
					_inverseScreenHeight = 1f/Screen.height;
					
					return _inverseScreenHeight;
				}
		}
		
		public static float inverseScreenWidth
		{
			get{
					if(_inverseScreenWidth == 0)
					_inverseScreenWidth = 1f/Screen.width;
					
					return _inverseScreenWidth;
				}
		}
		
		public static float aspectRatio
		{
			get {
				
				if(_aspectRatio == 0)
					_aspectRatio = (float)Screen.width/Screen.height;
				
				return _aspectRatio;
				}
		}
		
		
		public static bool isLandScape
		{
			get{ 
				return aspectRatio>= 1;
				}
		}
		
		public static float screenHeight 
		{
			get{ 
				return Screen.height ;
				}
		}
		
		public static Vector2 screenSize 
		{
			get {
					return new Vector2(Screen.width, Screen.height);	
				}
		}
		
		public static float screenWidth
		{
			get{ 
					return Screen.width ;
				}
		}
		
		
		public static Texture2D TakeScreenShot(Camera _camera)
		{
		    RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
		    Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		    // Renders one frame into rt, then makes rt active so ReadPixels copies from it rather
		    // than the screen; the caller owns the returned texture.
		    _camera.targetTexture = rt;
		    _camera.Render();
		
		    _camera.targetTexture = null;
		    RenderTexture.active = rt;
	    // Read screen contents into the texture
		    screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		    screenShot.Apply();
		    RenderTexture.active = null; // added to avoid errors
		    GameObject.Destroy(rt);
	    
		    return 	screenShot;
		    
		}
	}
}
