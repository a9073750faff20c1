using UnityEngine;
using Pathfinding;

public class AstarAI : MonoBehaviour
{
	//The point to move to
	public Transform target;

	//The speed with which to move the NPC
	public float speed = 2;

	//Cached Seeker component
	private Seeker seeker;

	//The calculated path
	public Path path;

	//The max distance in world space from the NPC to its waypoint to switch waypoint.
	public float nextWaypointDistance = 3;

	//The waypoint we are currently moving towards
	private int currentWaypoint = 0;

	/// <summary>
	/// The path is requested once, to where the player stands at Start. It is not refreshed as the
	/// player moves.
	/// </summary>
	public void Start ()
	{
		//Get a reference to the Seeker component we added earlier
		seeker = GetComponent<Seeker>();
		target = GameObject.FindGameObjectWithTag ("Player").transform;

		//Start a new path to the targetPosition, call the the OnPathComplete function
		//when the path has been calculated (which may take a few frames depending on the complexity)
		seeker.StartPath (transform.position, target.position, OnPathComplete);
	}

	public void OnPathComplete (Path p)
	{
		Debug.Log ("Yay, we got a path back. Did it have an error? "+p.error);
		// A failed path leaves the previous path, or null, in place, so FixedUpdate keeps idling
		// or follows the old route.
		if (!p.error) {
			path = p;
			//Reset the waypoint counter
			currentWaypoint = 0;
		}
	}

	public void FixedUpdate ()
	{
		if (path == null) {
			//We have no path to move after yet
			return;
		}
		// Past the last waypoint the NPC stops and logs on every physics step.
		if (currentWaypoint >= path.vectorPath.Count) {
			Debug.Log ("End Of Path Reached");
			return;
		}

		//Direction to the next waypoint
		Vector3 dir = (path.vectorPath [currentWaypoint]-transform.position).normalized;
		// Moves at constant speed per physics step: speed 2 with a 0.02 s step moves 0.04 units.
		dir *= speed * Time.fixedDeltaTime;
		gameObject.transform.Translate (dir);

		//Check if we are close enough to the next waypoint
		//If we are, proceed to follow the next waypoint
		if (Vector3.Distance (transform.position, path.vectorPath [currentWaypoint]) < nextWaypointDistance) {
			// Within nextWaypointDistance (3 units by default) it takes the next waypoint, at most
			// one per step.
			currentWaypoint++;
			return;
		}
	}
}
