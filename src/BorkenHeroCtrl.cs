using UnityEngine;
using System.Collections;

/// <summary>
/// Breaks the hero cube into eight small cubes from the pool, which fly apart and drop to the
/// ground.
/// </summary>
public class BorkenHeroCtrl : MonoBehaviour
{
	const float Gravity = 9.8f;

	public void StartBroken()
	{
		// The pieces take the model's look, then the model itself is hidden.
		Material material = GetComponent<HeroModelCtrl>().GetMaterial();
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}

		for (int i = 0; i < 8; i++)
		{
			// Each piece is one octant of the cube, e.g. i = 0 is the left, bottom, near one.
			Vector3 local = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f) * 0.5f;
			GameObject piece = PoolCtrl.Instance.GetObject(EntityType.BrokenHeroCube);
			piece.transform.position = transform.TransformPoint(local);
			piece.transform.rotation = transform.rotation;
			piece.transform.localScale = transform.localScale * 0.5f;
			piece.GetComponent<Renderer>().sharedMaterial = material;

			Vector3 velocity = (piece.transform.position - transform.position).normalized * Random.Range(1.0f, 3.0f)
				+ Vector3.up * Random.Range(2.0f, 4.0f);
			StartCoroutine(StartFly(piece.transform, velocity));
		}
	}

	IEnumerator StartFly(Transform piece, Vector3 velocity)
	{
		// Each piece tumbles about the axis across its flight and stops when it lies on the ground.
		Vector3 axis = Vector3.Cross(Vector3.up, velocity);
		float ground = piece.localScale.y / 2;
		while (piece.position.y > ground || velocity.y > 0)
		{
			velocity.y -= Gravity * Time.deltaTime;
			piece.position += velocity * Time.deltaTime;
			piece.RotateAround(piece.position, axis, 360 * Time.deltaTime);
			yield return null;
		}
		piece.position = new Vector3(piece.position.x, ground, piece.position.z);
	}
}
