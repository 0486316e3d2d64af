/*
 * Looks up user-facing text by key in the executing assembly's 'Sytaria.resources.messages'
 * resources, optionally fills {0}-style placeholders from a string array, and shows the result in
 * a message box. Each Display method also treats its title as a key, falling back to the literal
 * title when the lookup is null or empty.
 */
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace Sytaria.Misc
{
	public class SDBMessages
	{
		private static ResourceManager m_messages = new ResourceManager("Sytaria.resources.messages", Assembly.GetExecutingAssembly());  


		public static DialogResult DisplayYesNoCancel(string title,string key,string[] values)
		{
			string message=GetMessage(key);
			string t=null;
			t=GetMessage(title);
			// A title with no resource entry is shown as given, so callers may pass either a key
			// or plain text.
			if((t!="")&&(t!=null))
				title=t;
			if(values==null)
				return MessageBox.Show(message,title,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
			// The string array is passed as string.Format's argument array, so values[0] fills {0}
			// and values[1] fills {1}.
			return MessageBox.Show(string.Format(message,values),title,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);
		}

		/// <summary>
		/// With params, a call giving no values passes an empty array, not null, so formatting
		/// still runs and a text containing placeholders throws FormatException.
		/// </summary>
		public static void DisplayError(string title,string key,params string[] values)
		{
			string message=GetMessage(key);
			string t=null;
			t=GetMessage(title);
			if((t!="")&&(t!=null))
				title=t;
			if(values==null)
				MessageBox.Show(message,title,MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
				MessageBox.Show(string.Format(message,values),title,MessageBoxButtons.OK,MessageBoxIcon.Error);
			return;
		}

		public static DialogResult DisplayWarning(string title,string key,string[] values)
		{
			string message=GetMessage(key);
			string t=null;
			t=GetMessage(title);
			if((t!="")&&(t!=null))
				title=t;
			if(values==null)
				return MessageBox.Show(message,title,MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			return MessageBox.Show(string.Format(message,values),title,MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
		}

		public static void DisplayWarningOk(string title,string key,params string[] values)
		{
			string message=GetMessage(key);
			string t=null;
			t=GetMessage(title);
			if((t!="")&&(t!=null))
				title=t;
			if(values==null)
				MessageBox.Show(message,title,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			else
				MessageBox.Show(string.Format(message,values),title,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return;
		}

		/// <summary>
		/// Calls giving only a key bind to this overload; ResourceManager.GetString returns null
		/// for a key the resources lack.
		/// </summary>
		public static string GetMessage(string key)
		{
			return m_messages.GetString(key);    
		}

		public static string GetMessage(string key,params string[] values)
		{
			string message="";
			message=m_messages.GetString(key);
			if(values!=null)
				message=string.Format(message,values);
			return message;
		}

	}
}
