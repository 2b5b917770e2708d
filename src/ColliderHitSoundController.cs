/*
 * Plays the configured sound effect when an object on layer 19 enters this trigger or hits this
 * collider faster than playVelocity. That object must carry a Rigidbody.
 */
using UnityEngine;

public class ColliderHitSoundController : MonoBehaviour
{
	public float playVelocity;
	public string sfxName;

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.layer == 19)
		{
			if (collider.gameObject.GetComponent<Rigidbody>().velocity.magnitude > playVelocity)
			{
				SoundManager.Instance.PlaySFX(sfxName, 0.0f, false, 1.0f);
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer == 19)
		{
			if (collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude > playVelocity)
			{
				SoundManager.Instance.PlaySFX(sfxName, 0.0f, false, 1.0f);
			}
		}
	}
}
