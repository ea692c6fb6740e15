/*
 * Scales the object to the main orthographic camera's visible width, at height 10 and depth 1. For
 * example, size 5 and aspect 1.6 give width 16. This happens on enable, or in the editor when Set
 * is ticked.
 */
using UnityEngine;

public class Size : MonoBehaviour {
	public bool Set;
    void OnEnable()
    {
        float width = Camera.main.aspect * Camera.main.orthographicSize * 2;
		float height = 10;
		float depth = 1;
		
		transform.localScale = new Vector3(width, height, depth);
    }
    void OnDrawGizmos()
    {
        if(Set)
        {
            float width = Camera.main.aspect * Camera.main.orthographicSize * 2;
		    float height = 10;
		    float depth = 1;
		
		    transform.localScale = new Vector3(width, height, depth);
            Set = false;
        }
    }
}
