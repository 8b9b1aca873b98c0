using UnityEngine;

/// <summary>
/// Very simple script that will ensure that the camera's viewport area maps to that of the specified rectangle in world space.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// While the top-left marker is inactive in the hierarchy, this camera is switched off.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
				// Screen y grows upward, so the bottom-right marker gives the rect's lower edge.
				// With an 800x600 screen, tl at (80,540) and br at (400,180), the rect is (0.1,
				// 0.3, 0.4, 0.6).
				Rect rect = new Rect (tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// Scales the orthographic size by the fraction of screen height used. With
				// fullSize 1 and height 0.6, the size is 0.6.
				float size = fullSize * rect.height;
				
				// Assigns only on change, so unchanged frames skip the camera setters.
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				camera.enabled = true;
			}
			else
			{
				camera.enabled = false;
			}
		}
	}
}
