using UnityEngine;

// The boss levels and the end of the beta.
public static partial class Scenes
{
	static void Boss(string name)
	{
		Common(name).bossRoom = true;
	}

	static void BetaThankYou()
	{
	}
}
