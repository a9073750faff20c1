// Stand-in for the A* Pathfinding package (Seeker, Path, AILerp, AstarPath), plain and with no graph:
// a path is the straight line from start to end, AILerp walks toward its target, and graph scans
// and updates are logged.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class Path
	{
		public bool error;
		public List<Vector3> vectorPath = new List<Vector3>();
	}

	public delegate void OnPathDelegate(Path p);

	public class Seeker : MonoBehaviour
	{
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			Path path = new Path { vectorPath = new List<Vector3> { start, end } };
			callback?.Invoke(path);
			return path;
		}
	}

}

public class AILerp : MonoBehaviour
{
	public Transform target;
	public float speed = 3;

	void Update()
	{
		if (target != null) transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	void Awake() { active = this; }
	public void Scan() { Debug.Log("AstarPath: graph scanned"); }
	public void UpdateGraphs(Bounds bounds) { Debug.Log("AstarPath: graph updated around " + bounds.center); }
}
