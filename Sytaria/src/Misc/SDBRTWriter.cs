/*
 * Text writer that appends each string, character and line break straight to a RichTextBox's Text,
 * and whose Close empties the box.
 */
using System.Windows.Forms;

namespace Sytaria.Misc
{
	public class SDBRTWriter:System.IO.StringWriter
	{
		private RichTextBox m_rt;

		public SDBRTWriter(RichTextBox RT)
		{
			m_rt=RT;
		}

		public override void Write(string value)
		{
			m_rt.Text+=value;
		}

		public override void Write(char value)
		{
			m_rt.Text+=value;
		}

		public override void WriteLine(string value)
		{
			Write(value);
			WriteLine();
		}

		public override void WriteLine()
		{
			// Always CR LF, whatever the writer's NewLine setting.
			m_rt.Text+="\x000D\x000A";
		}

		public override void Close()
		{
			m_rt.Text="";
		}
	}
}
