// Stand-in for the Unity engine's UI package (UnityEngine.UI): the widgets keep their values and
// draw nothing.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public void Select() { }
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		float current;
		public float minValue, maxValue = 1;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}
