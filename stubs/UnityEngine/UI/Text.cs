// Engine stand-in for Text: a UI label; its preferred width is estimated from the characters and font size.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;

		/// <summary>Width of the longest line: about 0.55 em a Latin character, 1 em a wide (CJK) one.</summary>
		public float preferredWidth
		{
			get
			{
				float widest = 0f, line = 0f;
				foreach (char c in text ?? "")
				{
					if (c == '\n')
						line = 0f;
					else
						line += (c >= '\u2E80' ? 1f : 0.55f) * fontSize;
					widest = Mathf.Max(widest, line);
				}
				return widest;
			}
		}
	}
}
