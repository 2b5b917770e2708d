/*
 * Makes a UI Image react to clicks only where its sprite is visibly opaque. The raycast filter
 * maps the pointer into the sprite's texture and passes only when that pixel's alpha is above 0.1.
 * Start checks once whether the texture can be read.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
	protected Image _image;

	public void Start()
	{
		_image = GetComponent<Image>();
		Texture2D texture = _image.sprite.texture;
		bool isUnreadable = false;
		if (texture != null)
		{
			try
			{
				// Used only as a probe: GetPixels32 throws a UnityException when the texture is
				// not marked readable, and its result is discarded.
				texture.GetPixels32();
			}
			catch (UnityException ex)
			{
				UnityEngine.Debug.LogError(ex.Message);
				isUnreadable = true;
			}
		}
		else
		{
			isUnreadable = true;
		}
		if (isUnreadable)
		{
			UnityEngine.Debug.LogError("This script need an Image with a readbale Texture2D to work.");
		}
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out var localPoint);
		Vector2 pivot = _image.rectTransform.pivot;
		// The local point is measured from the pivot. Dividing by the rect size and adding the
		// pivot gives 0..1 across the rect; for example, with pivot 0.5, x -50 in a 200-wide rect
		// gives 0.25.
		Vector2 normalizedPoint = new Vector2(pivot.x + localPoint.x / _image.rectTransform.rect.width, pivot.y + localPoint.y / _image.rectTransform.rect.height);
		Rect rect = _image.sprite.rect;
		Vector2 uv = new Vector2(rect.x + normalizedPoint.x * _image.sprite.rect.width, _image.sprite.rect.y + normalizedPoint.y * _image.sprite.rect.height);
		// Sprite rect is in texel units; bilinear sampling needs 0..1 texture coordinates, hence
		// the division by texture size.
		uv.x /= _image.sprite.texture.width;
		uv.y /= _image.sprite.texture.height;
		return _image.sprite.texture.GetPixelBilinear(uv.x, uv.y).a > 0.1f;
	}
}
