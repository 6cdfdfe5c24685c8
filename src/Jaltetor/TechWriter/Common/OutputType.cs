namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// The kinds of output a project can be published to.
	/// </summary>
	public enum OutputType
	{
		/// <summary>A compiled HTML Help 1 (.chm) file.</summary>
		Help1,
		/// <summary>A PDF document.</summary>
		Pdf,
		/// <summary>A rich text document.</summary>
		Rtf,
		/// <summary>A folder of web pages.</summary>
		Web,
		/// <summary>The DocBook book itself.</summary>
		DocBook,
	}
}
