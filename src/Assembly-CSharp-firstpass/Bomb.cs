using System;
using UnityEngine;

// Lobs a thrown grenade in an arc of height lobHeight to targetPosition in lobTime seconds; at the end its
// remover (Grenade_Remover) goes off.
[Serializable]
public class Bomb : MonoBehaviour
{
	public Vector3 targetPosition;
	public bool IsTarget;
	public float lobHeight;
	public float lobTime;

	private Vector3 startPosition;
	private float passTime;

	public Bomb()
	{
		lobHeight = 1;
		lobTime = 1;
	}

	public void SetTargetPosition(Vector3 position)
	{
		targetPosition = position;
		IsTarget = true;
	}

	public void SetFlyHeight(float height)
	{
		lobHeight = height;
	}

	public void SetFlyTime(float time)
	{
		lobTime = time;
	}

	public void Start()
	{
		startPosition = transform.position;
	}

	public void Update()
	{
		if (!IsTarget) return;

		passTime += Time.deltaTime;
		float t = (lobTime > 0) ? Mathf.Clamp01(passTime / lobTime) : 1;
		Vector3 position = Vector3.Lerp(startPosition, targetPosition, t);
		position.y += 4 * lobHeight * t * (1 - t);
		transform.position = position;

		if (t >= 1) {
			IsTarget = false;
			RemoverBase remover = GetComponentInChildren(typeof(RemoverBase)) as RemoverBase;
			if (remover) remover.Dead();
		}
	}
}
