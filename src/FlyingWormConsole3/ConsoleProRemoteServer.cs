using UnityEngine;
using FlyingWormConsole3;

namespace FlyingWormConsole3 {
	/// Network console server (does nothing in a release build)
	public class ConsoleProRemoteServer : MonoBehaviour {
		public bool useNATPunch = false;
		public int port = 51000;
		/// <summary>
		/// Release stub that only logs a notice. The port and NAT fields have no effect in this
		/// class.
		/// </summary>
		public void Awake() {
			Debug.Log ("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it");
		}
	}
}
