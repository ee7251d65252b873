// Stand-in for TextMesh Pro: texts that keep their string, colour and size; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : MaskableGraphic
	{
		public string text = "";
		public float fontSize = 36f;
		public float alpha { get => color.a; set => color.a = value; }
		public Color faceColor { get => color; set => color = value; }
		public void SetText(string t) => text = t;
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
