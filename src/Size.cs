using UnityEngine;

public class Size : MonoBehaviour {
	public bool Set;
    void OnEnable()
    {
        // The x scale equals the camera's visible width in world units, e.g. aspect 1.5 and size 5
        // gives 15. Requires a camera tagged MainCamera.
        float height = Camera.main.aspect * Camera.main.orthographicSize * 2;
		float width = 10;
		float depth = 1;
		
		transform.localScale = new Vector3(height, width, depth);
    }
    void OnDrawGizmos()
    {
        if(Set)
        {
            float height = Camera.main.aspect * Camera.main.orthographicSize * 2;
		    float width = 10;
		    float depth = 1;
		
		    transform.localScale = new Vector3(height, width, depth);
            Set = false;
        }
    }
}
