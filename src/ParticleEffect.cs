/*
 * Sets the particle renderer's sorting layer and order, optionally destroys the effect after it
 * plays, and parents loose effects under the "Slots" object.
 */
using UnityEngine;
using System.Collections;

public class ParticleEffect : MonoBehaviour
{
	ParticleSystem ps;
	public string sortingLayer;
	public int sortingOrder;

	public bool killAfterLifetime = true;

	void Start()
	{
		ps = GetComponent<ParticleSystem>();
		ps.GetComponent<Renderer>().sortingLayerName = sortingLayer;
		ps.GetComponent<Renderer>().sortingOrder = sortingOrder;
		if(killAfterLifetime)
			StartCoroutine("Kill");
		if(transform.parent == null)
			transform.parent = GameObject.Find("Slots").transform;
	}
	IEnumerator Kill()
	{
		// Waiting for duration plus start lifetime lets the last particle emitted finish before
		// the object goes.
		yield return new WaitForSeconds(ps.duration + ps.startLifetime);
		Destroy(gameObject);
	}
}
