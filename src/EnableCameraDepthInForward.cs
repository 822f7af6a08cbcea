using UnityEngine;

// Attach to the camera to start generating depth in the depth texture (when rendering in forward path)
[RequireComponent (typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
	void Start () {
		Set ();
	}

	void Set(){
		// Only sets Depth when no mode is set; an existing mode is kept.
		if ( camera.depthTextureMode == DepthTextureMode.None ) {
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}

}
