/*
 * On Awake, gives each listed material a render queue made of an enum value plus an offset, and
 * leaves entries set to DEFAULT unchanged.
 */
using UnityEngine;
using System;
[Serializable]
public struct RenderQueueConfig {
	public RENDER_QUEUE _RenderQueue;
	public int _RenderQueueOffset;
	/// <summary>
	/// Casts the enum to int and adds the offset, which may be negative.
	/// </summary>
	public int GetRenderQueue() {
		return ((int)_RenderQueue) + _RenderQueueOffset;
	}
}
[Serializable]
public class MaterialConfig {
	public Material _Materail;
	public RenderQueueConfig _RenderQueueConfig;
}
public class MaterialsManager : MonoBehaviour {
	public MaterialConfig[] _MaterialConfigs;
	private void Awake() {
		updateMaterials();
	}
	private void updateMaterials() {
		if (_MaterialConfigs == null) return;
		foreach(var config in _MaterialConfigs) {
			if (config._RenderQueueConfig._RenderQueue != RENDER_QUEUE.DEFAULT) {
				config._Materail.renderQueue = config._RenderQueueConfig.GetRenderQueue();
			}
		}
	}
}
