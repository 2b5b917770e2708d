/*
 * After startDelay runs out, it moves every material's main texture offset up by a quarter each
 * time speed seconds pass. The offset wraps at 1, so it cycles through four positions.
 */
using UnityEngine;

public class AniSpriteController : MonoBehaviour
{
	public float startDelay = 0.1f;

	public float speed = 0.2f;

	private float lastAniTime;

	public Material[] materials;

	private void Awake()
	{
		materials = GetComponent<MeshRenderer>().materials;
	}

	private void Update()
	{
		if (startDelay <= 0f && lastAniTime + speed <= Time.time)
		{
			for (int i = 0; i < materials.Length; i++)
			{
				Vector2 textureOffset = materials[i].GetTextureOffset("_MainTex");
				// Wraps at 1, so successive offsets are 0, 0.25, 0.5, 0.75, then 0 again.
				textureOffset.y = (textureOffset.y + 0.25f) % 1f;
				materials[i].SetTextureOffset("_MainTex", textureOffset);
			}
			lastAniTime = Time.time;
		}
		else
		{
			startDelay -= Time.deltaTime;
		}
	}
}
