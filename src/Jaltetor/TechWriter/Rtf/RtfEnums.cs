namespace Jaltetor.TechWriter.Rtf
{
	/// <summary>
	/// The page formats of an RtfDocument.
	/// </summary>
	public enum RtfDocumentFormat
	{
		/// <summary>US Letter, 8.5 by 11 inches.</summary>
		Letter_8_5x11
	}

	/// <summary>
	/// The horizontal alignments of paragraphs in an RtfDocument.
	/// </summary>
	public enum RtfTextAlignment
	{
		/// <summary>Aligned to the left margin.</summary>
		Left,
		/// <summary>Aligned to the right margin.</summary>
		Right
	}
}
