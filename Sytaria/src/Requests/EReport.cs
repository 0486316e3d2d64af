namespace Sytaria.Requests
{
	/// <summary>
	/// Export formats, in the order of the FChooseExportFormatDlg list; the value is the format
	/// number that SDBTableExporter.Export takes.
	/// </summary>
	public enum EReport
	{
		CSV = 0,
		XLS,
		XLSX,
		HTML_SITE,
		HTML_FILE,
		PPTX
	}
}
