// Stand-in for ControlFreak2's CF2Input (a touch-control rig): reads the engine stand-in's Input
// while the rig (the scene's CF2-Rig) is active; switched off, it gives no input.
using UnityEngine;

namespace ControlFreak2
{
	public static class CF2Input
	{
		public static float GetAxisRaw(string name) { return RigActive() ? Input.GetAxisRaw(name) : 0; }
		public static bool GetButtonDown(string name) { return RigActive() && Input.GetButtonDown(name); }

		static bool RigActive() { return GameObject.Find("CF2-Rig") != null; }
	}
}
