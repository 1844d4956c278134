// Stand-in for Unity UI (UnityEngine.UI: Text, Image) and Unity UI Extensions'
// HorizontalScrollSnap: no drawing; the host reads the texts and sets the snap's page.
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
