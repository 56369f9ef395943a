/*
 * Steps the tank sideways by TranslateDistance on each press of A or D.
 */
using UnityEngine;

public class TankTranslator : MonoBehaviour
{
	public float TranslateDistance;
	public bool TrailTranslationEnabled;

	private void Update()
	{
		Vector3 moveValue = Vector3.zero;

		// A moves along +right and D along -right. If both are pressed in the same frame, A wins.
		if (Input.GetKeyDown(KeyCode.A))
		{
			moveValue = transform.right * TranslateDistance;
		}
		else if (Input.GetKeyDown(KeyCode.D))
		{
			moveValue = -transform.right * TranslateDistance;
		}

		if (moveValue != Vector3.zero)
		{
			transform.Translate(moveValue, Space.World);

			// Every child trail renderer is shifted by the same world vector as the tank.
			if (TrailTranslationEnabled)
			{
				foreach (var tr in GetComponentsInChildren<PigeonCoopToolkit.Effects.Trails.TrailRenderer_Base>())
				{
					tr.Translate(moveValue);
				}
			}
		}
	}
}
