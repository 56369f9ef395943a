/*
 * Fires a projectile from the nozzle's position and rotation when Space is pressed.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour
{
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;

	Animation _animation;

	void Awake()
	{
		_animation = GetComponent<Animation>();
	}

	private void Update()
	{
		// A new shot is allowed only when the firing animation is not playing, so the animation's
		// length acts as the cooldown between shots.
		if (!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
		{
			_animation.Play();
			Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
		}
	}
}
