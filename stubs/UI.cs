// Stand-in for Unity UI (UnityEngine.UI: Text, Image), the immediate-mode GUI's Label and Unity UI
// Extensions' HorizontalScrollSnap: no drawing; the host reads the texts and labels and sets the
// snap's page.
namespace UnityEngine
{
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public static class GUI
	{
		/// <summary>Kept in Engine.Labels, the labels drawn in the last frame's OnGUI calls.</summary>
		public static void Label(Rect position, string text) { Engine.Labels.Add(text); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}
}

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		/// <summary>The page the snap shows; the host's swipe sets it.</summary>
		public int _currentPage;
		public int CurrentPage { get { return _currentPage; } }
	}
}
