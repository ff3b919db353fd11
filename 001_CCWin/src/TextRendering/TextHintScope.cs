namespace TextRendering
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;

	/// <summary>
	/// Sets a Graphics object's text rendering hint for the length of a using block, and puts the
	/// old hint back on Dispose.
	/// </summary>
	internal class TextHintScope : System.IDisposable
	{
		private object graphics;
		private TextRenderingHint previousHint;
		
		public TextHintScope(Graphics graphics) : this(graphics, TextRenderingHint.AntiAlias)
		{
		}
		
		public TextHintScope(Graphics graphics, TextRenderingHint hint)
		{
			this.graphics = graphics;
			// The old hint is read before the new one is set, so Dispose can restore it.
			previousHint = GetTextHint(graphics);
			SetTextHint(this.graphics, hint);
		}
		
		public void Dispose()
		{
			SetTextHint(graphics, previousHint);
		}
		
		internal static TextRenderingHint GetTextHint(object graphics)
		{
			return ((Graphics)graphics).TextRenderingHint;
		}
		
		internal static void SetTextHint(object graphics, TextRenderingHint hint)
		{
			((Graphics)graphics).TextRenderingHint = hint;
		}
	}
}
