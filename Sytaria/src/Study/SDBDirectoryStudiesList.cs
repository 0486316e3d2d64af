/*
 * Shows the study files of one directory in a details list with number, title and last
 * modification time, each row keeping the file path in its Tag. Load fills the rows from shortcut
 * targets and from study files in the directory, and SelectItem passes a row's path to a models
 * list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using System.Text.RegularExpressions;

using Sytaria.Models;
using Dravara;

namespace Sytaria.Study
{
	public class SDBDirectoryStudiesList: ListView
	{
		private ColumnHeader DirectoryStudiesCH1;
		private ColumnHeader DirectoryStudiesCH2;
		private ColumnHeader DirectoryStudiesCH3;

		#region Constructors

		private void InitializeComponent()
		{
			this.DirectoryStudiesCH1=new ColumnHeader();
			this.DirectoryStudiesCH2=new ColumnHeader();
			this.DirectoryStudiesCH3=new ColumnHeader();
			this.DirectoryStudiesCH1.Text="Number";
			this.DirectoryStudiesCH2.Text="Title";
			this.DirectoryStudiesCH2.Width=400;
			this.DirectoryStudiesCH3.Text="Last modification";
			this.DirectoryStudiesCH3.Width=120;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
					{this.DirectoryStudiesCH1, this.DirectoryStudiesCH2, this.DirectoryStudiesCH3});
			this.FullRowSelect=true;
			this.View=System.Windows.Forms.View.Details;
		}

		public SDBDirectoryStudiesList()
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Shortcuts come first, kept only when the target exists and its name matches the study
		/// pattern, then E_*.sdb files found directly. Files whose title cannot be read are left
		/// out, and any exception ends loading silently, keeping rows already added.
		/// </summary>
		public void Load(string directory)
		{
			this.Items.Clear();
			try
			{
				WshShell host=new WshShell();
				foreach (string file in Directory.GetFiles(directory,"*.lnk"))
				{          
					IWshShortcut oShortcut=(IWshShortcut)host.CreateShortcut(file);
					string strFileName=oShortcut.TargetPath;
					string filename=Path.GetFileName(strFileName);
					if (File.Exists(strFileName) && Regex.IsMatch(filename,@"E_[0-9][0-9][0-9].sdb"))
					{
						int nstudy=0; string title="";
						if (SDBStudy.GetStudyTitle(strFileName,ref nstudy,ref title))
						{
							ListViewItem addedItem = this.Items.Add(nstudy.ToString("000"));
							addedItem.SubItems.Add(title);
							DirectoryInfo di=new DirectoryInfo(strFileName);
							addedItem.SubItems.Add(di.LastWriteTime.ToString());
							addedItem.Tag=strFileName;
						}
					}
				}
				foreach (string file in Directory.GetFiles(directory,"E_*.sdb"))
				{
					int nstudy=0; string title="";
					if (SDBStudy.GetStudyTitle(file,ref nstudy,ref title))
					{
						ListViewItem addedItem = this.Items.Add(nstudy.ToString("000"));
						addedItem.SubItems.Add(title);
						DirectoryInfo di=new DirectoryInfo(file);
						addedItem.SubItems.Add(di.LastWriteTime.ToString());
						addedItem.Tag=file;
					}
				}
			} catch(Exception) {}
		}

		/// <summary>
		/// item is an index into Items; the path stored in its Tag is loaded into modelsList.
		/// </summary>
		public void SelectItem(int item, SDBModelsInFileList modelsList)
		{
		  string sFileName=(string)Items[item].Tag;
		  modelsList.Load(sFileName);
		}
 
		#endregion Public Methods

	}
}
