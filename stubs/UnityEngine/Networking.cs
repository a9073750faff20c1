// Stand-in for the Unity engine's networking (UnityEngine.Networking): one machine, so every
// NetworkBehaviour is the local player.
namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour
	{
		public bool isLocalPlayer { get { return true; } }
	}
}
