/*
 * On wake, sets this renderer's material render queue to renderQue.
 */
using UnityEngine;

public class SetRenderQueueScript : MonoBehaviour {
	public int renderQue=2000;
	void Awake() {
		renderer.material.renderQueue=renderQue;
    }
}
