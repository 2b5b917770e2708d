/*
 * Each LateUpdate fits this camera's viewport rect to the screen area between two world markers,
 * as seen by a source camera, and scales the orthographic size to match. The camera is disabled
 * while the top-left marker is inactive.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera makes it a viewport camera for NGUI.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		// Falls back to the main camera when no source camera is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
				// Screen y grows upward, so the rect's y comes from the bottom-right marker. On a
				// 1000x1000 screen, markers at (100,500) and (300,200) give (0.1, 0.2, 0.2, 0.3).
				Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height,
					(v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);

				// A full-height viewport gets exactly fullSize.
				float size = fullSize * rect.height;
			
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
