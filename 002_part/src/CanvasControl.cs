/*
 * Creates one instance of the canvas prefab on Show, keeps it alive across scene loads, and
 * destroys it on Hide. Subclasses extend Show, Hide and the level-load hook.
 */
using UnityEngine;
using UnityEngine.EventSystems;


[System.Serializable]
public class CanvasControl  {

	public Canvas canvas {
		get {
			return m_Canvas;
		}
	}

	[SerializeField]
	public Canvas prefab;

	private Canvas m_Canvas;

	public virtual void Show() {

		// Show runs at most once per shown canvas: a missing prefab or an existing instance makes
		// it return early.
		if(null == prefab) {
			return;
		}

		if(null != m_Canvas) {
			return;
		}

		m_Canvas = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		GameObject.DontDestroyOnLoad(m_Canvas.gameObject);
	}

	public virtual void Hide() {

		if(null == m_Canvas) {
			return;
		}

		GameObject.Destroy(m_Canvas.gameObject);
		m_Canvas = null;
	}

	public virtual void OnLevelWasLoaded() {
		
	}
}
