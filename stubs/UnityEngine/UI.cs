// Stand-in for Unity's UI package (UnityEngine.UI): the values the scripts set and read on texts,
// sliders, buttons, images and toggles. UnityEngine.SceneManagement is imported by the scripts and
// holds nothing they call.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		float current;

		/// <summary>Held within the slider's 0..1 range.</summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class Scenes
	{
	}
}
