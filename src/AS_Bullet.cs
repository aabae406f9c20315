/*
 * Counts, in one static tally kept across scenes, every trigger entry on the bullet.
 */
using UnityEngine;

public class AS_Bullet : MonoBehaviour {
	public static int countKilledStag;

	void OnTriggerEnter (Collider other)
	{
		countKilledStag++;
	}
}
