/*
 * Links one physics node to the nodes in linkedNodes, giving each link a joint object and a
 * stretched segment sprite. Start builds both for every linked node. FixedUpdate then keeps the
 * node within maxDistOffset of where it started and redraws each segment from this node to its
 * target, while Update caps the node's velocity. Poseer and Liberar mark one segment index whose
 * sprite DrawSprite leaves alone, so DrawFixed can aim that segment elsewhere. SetStop freezes the
 * node, and Restart, run as a coroutine, puts it back and resumes it after 0.1 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public enum rigidez{rigido,elastico,bisagra};
[System.Serializable]
public class LinkedNodes : MonoBehaviour {

	public Transform[] linkedNodes;
	
	GameObject[] tramoSprite;
	public GameObject tipoTramo;
	public GameObject tipoEbraElastica;
	public GameObject tipoEbraRigida;
	public GameObject tipoEbraBisagra;
	
	public bool esJuego;
	/// <summary>
	/// Holds the value esJuego had in Start, so SetStop can restore it.
	/// </summary>
	bool eraJuego;
	
	bool poseido;
	/// <summary>
	/// Index into tramoSprite of the segment drawn by DrawFixed instead of DrawSprite; it stays 0
	/// until Poseer sets it.
	/// </summary>
	int tramoAPoseer;
	
	float maxDistOffset; 
	Vector3 startingPosition;
	
	public rigidez tipoUnion;
	
	bool stopped;
	float yScale; 
	
	float intensity;
	
	
	/// <summary>
	/// Sets the defaults: the node may drift at most 20 units from its start, and segment sprites
	/// are 1.5 high.
	/// </summary>
	public LinkedNodes ()
	{
		maxDistOffset = 20f;
		yScale = 1.5f;
		intensity = 250f;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		eraJuego = esJuego;
		startingPosition = transform.position;
		// Removes the node's own renderer, so only the segment sprites show.
		Destroy (gameObject.renderer);
		// One sprite slot per linked node, matched to it by index.
		tramoSprite = new GameObject[linkedNodes.Length];
		for (int i = 0; i < linkedNodes.Length; i++) {
			tramoSprite [i] = Instantiate (tipoTramo);
			var scale = tramoSprite [i].transform.localScale;
			scale.y = 3f;
			tramoSprite [i].transform.localScale = scale;
			SetEbraElastica (transform.position, linkedNodes [i].position, i);
		}
	}

	public virtual void SetEbraElastica (Vector3 _initialPosition, Vector3 _finalPosition, int i)
	{
		GameObject go = null;
		switch (tipoUnion) {
		case rigidez.rigido:
			go = Instantiate (tipoEbraRigida);
			// The joint prefab carries two joints of the chosen type: index 1 is attached to this
			// node's body and index 0 to the linked node's body, the same in every case.
			DistanceJoint2D[] djList = go.GetComponents<DistanceJoint2D> ();
			djList [1].connectedBody = GetComponent<Rigidbody2D> ();
			djList [0].connectedBody = linkedNodes [i].gameObject.GetComponent<Rigidbody2D> ();
			break;
		case rigidez.elastico:
			go = Instantiate (tipoEbraElastica);
			SpringJoint2D[] spList = go.GetComponents<SpringJoint2D> ();
			spList [1].connectedBody = GetComponent<Rigidbody2D> ();
			spList [0].connectedBody = linkedNodes [i].gameObject.GetComponent<Rigidbody2D> ();
			break;
		case rigidez.bisagra:
			go = Instantiate (tipoEbraBisagra);
			HingeJoint2D[] hgList = go.GetComponents<HingeJoint2D> ();
			hgList [1].connectedBody = GetComponent<Rigidbody2D> ();
			hgList [0].connectedBody = linkedNodes [i].gameObject.GetComponent<Rigidbody2D> ();
			// Only hinge links also pass the joint object and both node positions to the linked
			// node's tramoNormal component.
			linkedNodes [i].gameObject.GetComponent<tramoNormal> ().AddJointList (go, transform.position, linkedNodes [i].gameObject.transform.position);
			break;
		}
		var middlePosition = (_initialPosition + _finalPosition) / 2;
		go.transform.position = middlePosition;
		var direction = _finalPosition - _initialPosition;
		direction = Vector3.Normalize (direction);
		go.transform.right = direction;
		var scale = new Vector3 (0.1f, 1f, 0.1f);
		// The joint object sits at the link's midpoint with its local x axis along the link, and
		// its y scale is the link length over 2.2, so nodes 11 units apart give a y scale of 5.
		scale.y = Vector3.Distance (_initialPosition, _finalPosition) / 2.2f;
		go.transform.localScale = scale;
	}

	
	public virtual void Update ()
	{
		if (stopped)
			return;
		// Each velocity axis is clamped to the range -2 to 2 every frame, so a velocity of (5, -1)
		// becomes (2, -1).
		var velocity = (Vector3)rigidbody2D.velocity;
		velocity.x = Mathf.Clamp (velocity.x, -2f, 2f);
		velocity.y = Mathf.Clamp (velocity.y, -2f, 2f);
		rigidbody2D.velocity = velocity;
	}
	
	
	
	public virtual void FixedUpdate ()
	{
		if (stopped)
			return;
		Vector3 segment = transform.position - startingPosition;
		// Pulls the node back onto the circle of radius maxDistOffset around startingPosition and
		// halts it: with a start at the origin, a position of (30, 40) is 50 away and is moved to
		// (12, 16).
		if (segment.magnitude > maxDistOffset) {
			transform.position = startingPosition + maxDistOffset * segment.normalized;
			rigidbody2D.velocity = new Vector3 (0, 0, 0);
		}
		int j = 0;
		foreach (Transform linkedNode in linkedNodes) {
			if (linkedNode != null) {
				DrawSprite (transform.position, linkedNode.position, j);
				j++;
			}
		}
	}

	public virtual void DrawSprite (Vector3 _initialPosition, Vector3 _finalPosition, int i)
	{
		// The held segment is skipped while in play mode or while possessed, which leaves its
		// placement to DrawFixed.
		if ((esJuego && i == tramoAPoseer) || (poseido && i == tramoAPoseer))
			return;
		var tramo = tramoSprite [i];
		if (tramo != null) {
			var middlePosition = (_initialPosition + _finalPosition) / 2;
			tramo.transform.position = middlePosition;
			var direction = _finalPosition - _initialPosition;
			direction = Vector3.Normalize (direction);
			tramo.transform.right = direction;
			var rotation = tramo.transform.rotation;
			// Zeroes the y component of the quaternion itself, not an Euler angle.
			rotation.y = 0;
			tramo.transform.rotation = rotation;
			var scale = new Vector3 (1, yScale, 1);
			// The sprite spans the full distance on x: from (0, 0) to (4, 3) it is centred at (2,
			// 1.5) with an x scale of 5.
			scale.x = Vector3.Distance (_initialPosition, _finalPosition);
			tramo.transform.localScale = scale;
		}
	}

	public virtual void Poseer (int _tramo)
	{
		tramoAPoseer = _tramo;
		poseido = true;
	}

	public virtual void Liberar ()
	{
		poseido = false;
	}

	/// <summary>
	/// Stretches the held segment from this node to any given point, placed the same way as in
	/// DrawSprite.
	/// </summary>
	public virtual void DrawFixed (Vector3 _finalPosition)
	{
		var initialPosition = transform.position;
		var tramo = tramoSprite [tramoAPoseer];
		var middlePosition = (initialPosition + _finalPosition) / 2;
		tramo.transform.position = middlePosition;
		var direction = _finalPosition - initialPosition;
		direction = Vector3.Normalize (direction);
		tramo.transform.right = direction;
		var rotation = tramo.transform.rotation;
		rotation.y = 0;
		tramo.transform.rotation = rotation;
		var scale = new Vector3 (1, yScale, 1);
		scale.x = Vector3.Distance (initialPosition, _finalPosition);
		tramo.transform.localScale = scale;
	}

	public virtual void DoShake (Vector3 _to)
	{
		if (stopped)
			return;
		// Restarts the one-second countdown after which StopShaking zeroes the velocity, so each
		// new call pushes the stop back.
		CancelInvoke ("StopShaking");
		Invoke ("StopShaking", 1f);
	}
	
	public virtual void ShakeLinked (Vector3 _to)
	{
		if (stopped)
			return;
		CancelInvoke ("StopShaking");
		Invoke ("StopShaking", 1f);
		for (int i = 0; i < linkedNodes.Length; i++) {
			// Each linked node gets DoShake through SendMessage, which restarts that node's own
			// countdown.
			linkedNodes [i].gameObject.SendMessage ("DoShake", _to);
		}
	}



	public virtual void StopShaking ()
	{
		print ("stop Shaking " + gameObject.name);
		rigidbody2D.velocity = new Vector3 (0, 0, 0);
	}

	public virtual void SetStop ()
	{
		this.esJuego = this.eraJuego;
		CancelInvoke ("StopShaking");
		CancelInvoke ("DoShake");
		stopped = true;
		Liberar ();
		// esJuego has just been restored, so the held segment is flattened to zero height only on
		// nodes that started in play mode.
		if (esJuego) {
			var scale = tramoSprite [tramoAPoseer].transform.localScale;
			scale.y = 0;
			tramoSprite [tramoAPoseer].transform.localScale = scale;
		}
		GetComponent<Rigidbody2D> ().Sleep ();
	}

	public virtual IEnumerator Restart ()
	{
		transform.position = startingPosition;
		yield return new WaitForSeconds (0.1f);
		// stopped stays true through the wait, so Update and FixedUpdate do nothing until this
		// point.
		stopped = false;
		GetComponent<Rigidbody2D> ().WakeUp ();
	}
	
}
