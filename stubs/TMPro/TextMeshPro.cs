// Stand-in for TextMesh Pro: texts that keep their string and colour; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : Graphic
	{
		public string text = "";
		public float alpha { get => color.a; set => color.a = value; }
	}
	/// <summary>A text on a canvas.</summary>
	public class TextMeshProUGUI : TMP_Text { }
	/// <summary>A text in the world, sorted like a sprite.</summary>
	public class TextMeshPro : TMP_Text
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
}
