using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used to override a sprites pixels per unit on a per-sprite basis.
/// </summary>
public class PixelSettings : ScriptableObject
{
	/// <summary>
	/// The default of 1 maps one sprite pixel to one world unit.
	/// </summary>
	public float pixelsPerUnit = 1;
}
