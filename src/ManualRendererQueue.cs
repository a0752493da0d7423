/*
 * At start, sets the shared material's render queue to the chosen queue plus offset, unless
 * DEFAULT is chosen.
 */
using UnityEngine;

public class ManualRendererQueue : MonoBehaviour {
	public RENDER_QUEUE _RenderQueue;
	public int _RenderQueueOffset;

	void Start() {
		if (_RenderQueue!=RENDER_QUEUE.DEFAULT) {
			SetRenderer();
		}
	}
	public void SetRenderer() {
		var renderer = GetComponent<Renderer>();
		renderer.sharedMaterial.renderQueue = ((int)_RenderQueue)+ _RenderQueueOffset;
	}
}
