namespace TextRendering
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;

	/// <summary>
	/// Use in a using block so the previous text hint is restored even if drawing throws.
	/// </summary>
	internal class TextHintScope : System.IDisposable
	{
		private object graphics;
		private TextRenderingHint previousHint;
		
		/// <summary>
		/// Defaults to anti-aliased text.
		/// </summary>
		public TextHintScope(Graphics graphics) : this(graphics, TextRenderingHint.AntiAlias)
		{
		}
		
		public TextHintScope(Graphics graphics, TextRenderingHint hint)
		{
		#region Methods
			this.graphics = graphics;
			// The hint must be read before it is changed, or Dispose would restore the new mode
			// instead of the caller's.
			previousHint = GetTextHint(graphics);
			SetTextHint(this.graphics, hint);
		#endregion
		}
		
		public void Dispose()
		{
		#region Methods
			SetTextHint(graphics, previousHint);
		#endregion
		}
		
		internal static TextRenderingHint GetTextHint(object graphics)
		{
		#region Methods
			return ((Graphics)graphics).TextRenderingHint;
		#endregion
		}
		
		internal static void SetTextHint(object graphics, TextRenderingHint hint)
		{
		#region Methods
			((Graphics)graphics).TextRenderingHint = hint;
		#endregion
		}
	}
}
