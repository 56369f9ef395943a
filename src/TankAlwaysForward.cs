/*
 * Moves the object forward by Speed on every physics step, without scaling by time, and scrolls
 * the trail texture horizontally by TrailSpeed on each step.
 */
using UnityEngine;

public class TankAlwaysForward : MonoBehaviour
{
	public Material TrailMaterial;
	public float Speed;
	public float TrailSpeed;

	private void FixedUpdate()
	{
		transform.position += transform.forward * Speed;
		TrailMaterial.mainTextureOffset = new Vector2(TrailMaterial.mainTextureOffset.x + TrailSpeed, TrailMaterial.mainTextureOffset.y);
	}
}
