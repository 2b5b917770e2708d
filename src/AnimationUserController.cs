/*
 * Offers small public methods that pass a kick to PlayerController, play a sound through
 * SoundManager, set the Animator speed, or fire an Animator trigger by chance.
 */
using UnityEngine;

public class AnimationUserController : MonoBehaviour
{
	public PlayerController playerController;

	public Animation animation;

	public string animationName;

	private Animator animator;

	public float animationSpeed = 1f;

	private void Awake()
	{
		if (null != animation)
		{
			// Applies only to the clip named animationName on the legacy Animation component; the
			// Animator speed is set separately below.
			animation[animationName].speed = animationSpeed;
		}
		animator = GetComponent<Animator>();
	}

	public void KickBall()
	{
		playerController.KickBall();
	}

	public void ChangeAnimation(string param)
	{
		// Expects "probability,trigger", e.g. "0.3,Dodge" fires Dodge 30% of the time; the
		// probability is read with a dot on every device.
		string[] parts = param.Split(',');
		if (Random.Range(0f, 1f) < float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture))
		{
			animator.SetTrigger(parts[1]);
		}
	}

	public void PlaySFX(string sfxName)
	{
		SoundManager.Instance.PlaySFX(sfxName, 0f, false, 0f);
	}

	public void SetAnimationSpeed(float aniSpeed)
	{
		animator.speed = aniSpeed;
	}

	public void ResetAnimationSpeed()
	{
		// 1 is the Animator's normal playback rate, undoing any SetAnimationSpeed call.
		animator.speed = 1f;
	}
}
