// Stand-in for ControlFreak2's CF2Input (a touch-control rig): reads the engine stand-in's Input.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static float GetAxisRaw(string name) { return Input.GetAxisRaw(name); }
		public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
	}
}
