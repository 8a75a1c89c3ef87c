/*
 * Extends the A* pathfinding AIPath agent with a turret, truck texture scrolling and path renewal
 * driven by its parent. Movement waits one second after enabling. After that, FixedUpdate asks the
 * parent for a new path when none is set, one is requested, or newPathTime seconds have passed.
 * GetNextPath builds an ABPath to the last node of the given path and hands it to the seeker.
 * getingPath blocks repeated requests until GetNextPath answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

[RequireComponent (typeof (Seeker))]
public class MoveObject : AIPath {

	//Design inspector variables
	[Header("Turret settings")]
	public Transform turret;
	public float timeFire;
	float time;
	float lastFire;
	public Transform projectile;
	public Transform FireStart;
	public Renderer render;
	
	[Header("Other")]
	public bool start = false;
	public LevelDrawlerThreeD parant;
	public Transform objl;

	public ABPath nextPath;

	[Range(10,200000)]
	public int searchLength = 1000;

	public bool pathGenerate;
	public bool pathDone;

	public bool nextPathGenerate;
	public bool GetNewPath;

	public void Complite(Path p)
	{
	}

	public void OnEnable()
	{
		base.OnEnable();
		slowdownDistance = 1f;
		pickNextWaypointDist = 3f;
		forwardLook = 8f;
		endReachedDistance = 0.2f;
		// Replaces the field default of 10, so a path is renewed every 60 seconds unless
		// GetNewPath is set.
		newPathTime = 60f;
		searchLength = 4427;
		nextPath = null;
		GetNewPath = true;
		StartCoroutine(pauseStart());
	}
	public void Setup()
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer meshRenderer in renderers)
		{
			foreach(Material material in meshRenderer.materials)
			{
				// Only materials whose name contains "truck" are scrolled by MoveEffect. Nothing
				// scrolls until Setup has run.
				if(material!=null && material.name.Contains("truck"))
				{
					TruckRenderers.Add(material);
				}
			}
		}
	}
	IEnumerator pauseStart()
	{
		yield return new WaitForSeconds(1f);
		start = true;
	}
	bool getingPath;
	public void GetNextPath(Path path)
	{
		getingPath = false;
		nextPath = ABPath.Construct(transform.position, (Vector3)path.path[path.path.Count - 1].position);
		seeker.StartPath(nextPath);
	}
	protected void MoveEffect(float foce)
	{
		if (TruckRenderers == null)
		{
			return;
		}
		foreach(Material material in TruckRenderers)
		{
			Vector2 offset = material.mainTextureOffset;
			// Pulling the offset back by 10 keeps it small, since it grows on every step.
			if (offset.y > 10)
			{
				offset.y -= 10;
			}
			// The scroll amount is the squared distance to the path end, so the tracks scroll
			// faster far from the target.
			offset.y += foce * TruckSpeedModifier * Time.fixedDeltaTime;
			material.mainTextureOffset = offset;
		}
	}
	public List<Material> TruckRenderers = new List<Material>();
	public float TruckSpeedModifier = 1;
	public float newPathTime = 10f;
	public void FixedUpdate()
	{
		if (!start)
		{
			return;
		}
		if (nextPath == null || GetNewPath || time >newPathTime)
		{
			if(!getingPath)
			{getingPath = true;
				GetNewPath = false;
				time = 0;
				this.parant.NeedNewPath();
			}
		}
		if(nextPath != null)
		{
			if(seeker.GetCurrentPath() == null)
				return;
			var vectorPath = seeker.GetCurrentPath().vectorPath;
			
			if(vectorPath.Count == 0)return;
			var currentDistanceToTarget =Vector3.SqrMagnitude( vectorPath[vectorPath.Count - 1] - transform.position);
			MoveEffect(currentDistanceToTarget);
			// 11 is compared with a squared distance, so the path counts as finished within about
			// 3.3 units.
			if(currentDistanceToTarget <= 11f)
			{
				nextPath = null;
			}
		}
		if (transform.position.y< -5)
		{
			// Respawn
			transform.position = new Vector3(transform.position.x, 4f, transform.position.z);
		}
	}

	
	protected void Update()
	{
		if (!start)
		{
			return;
		}
		base.Update();
		// time only advances while start is true. FixedUpdate resets it whenever it asks for a new
		// path.
		time += Time.deltaTime;

		nextPathGenerate = nextPath != null;
	}

	public void Start()
	{
		base.Start();
		nextPath = null;
	}
}
