/*
 * Plays a sprite-sheet animation on a material by setting its main texture scale to one cell and
 * moving the offset through a _uvTieX by _uvTieY grid at _fps frames per second, timed from level
 * load. When no material is assigned, Start takes one from a UITexture or a MeshRenderer. It
 * disables the component if neither supplies one.
 */
using UnityEngine;

public class AnimatedTextureUVs : MonoBehaviour
{
	private Vector2 _size;

	public Material _material;

	public int _uvTieX = 1;

	public int _uvTieY = 1;

	public int _fps = 10;

	private int _lastIndex = -1;

	private void Start()
	{
		_size = new Vector2(1f / _uvTieX, 1f / _uvTieY);
		if (null == _material)
		{
			if ((bool)GetComponent<UITexture>())
			{
				_material = GetComponent<UITexture>().material;
			}
			if (null == _material && null != GetComponent<MeshRenderer>())
			{
				_material = GetComponent<MeshRenderer>().material;
			}
		}
		if (_material == null)
		{
			base.enabled = false;
		}
	}

	private void Update()
	{
		// Example: in a 4x2 grid at 10 fps, 1.25 s after load gives 12 % 8 = frame 4.
		int frameIndex = (int)(Time.timeSinceLevelLoad * _fps) % (_uvTieX * _uvTieY);
		// The material is only touched when the frame index changes.
		if (frameIndex != _lastIndex)
		{
			int column = frameIndex % _uvTieX;
			int row = frameIndex / _uvTieX;
			// Rows run down from the top because texture V starts at the bottom; frame 4 in a 4x2
			// grid is column 0, row 1, giving offset (0, 1 - 0.5 - 0.5) = (0, 0).
			Vector2 offset = new Vector2(column * _size.x, 1f - _size.y - row * _size.y);
			_material.SetTextureOffset("_MainTex", offset);
			_material.SetTextureScale("_MainTex", _size);
			_lastIndex = frameIndex;
		}
	}
}
