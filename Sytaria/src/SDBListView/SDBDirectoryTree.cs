/*
 * Shows the Desktop folder and every logical drive as a folder tree that is filled in lazily. Each
 * node's Tag holds its full path. A node with something to open gets one empty placeholder child
 * so the tree draws an expand button. When a node is about to expand, its children, placeholder
 * included, are replaced by the real listing: directories reached through .lnk shortcuts first,
 * then ordinary subdirectories. Load must be called to fill the roots.
 */
using System;
using System.Windows.Forms;
using System.IO;

using IWshRuntimeLibrary;

namespace SDBListView
{
	/// <summary>
	/// Summary description for SDBDirectoryTree.
	/// </summary>
	public class SDBDirectoryTree : TreeView
	{
		public SDBDirectoryTree() 
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns true for any real subdirectory or any .lnk whose target is an existing
		/// directory; an error reading the directory or a shortcut counts as nothing found.
		/// </summary>
		private bool HasSubdirectories(String directory) 
		{
			try 
			{
				if(Directory.GetDirectories(directory).Length > 0) 
					return true;
			} 
			catch {} 
			// check also for shortcuts
			try 
			{
				WshShell shell = new WshShell();
				DirectoryInfo directoryInfo = new DirectoryInfo(directory);
				FileInfo[] fileInfos = directoryInfo.GetFiles("*.lnk");
				foreach(FileInfo fileInfo in fileInfos) 
				{
					try 
					{
						IWshShortcut shortcut = (IWshShortcut) shell.CreateShortcut(fileInfo.FullName);
						if(Directory.Exists(shortcut.TargetPath))
							return true;
					} 
					catch{}
				}
			} 
			catch {} 
			return false;
		}

		public void Load() 
		{
			Nodes.Clear();
			try 
			{
				string desktopFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				TreeNode node = new TreeNode(System.Environment.SpecialFolder.Desktop.ToString());
				node.Tag = desktopFolder;
				Nodes.Add(node);
				if(HasSubdirectories(desktopFolder))
					node.Nodes.Add("");
			} 
			catch(Exception)
			{
				// Only the Desktop node can be in the tree at this point, so a failure drops it
				// and the drives below are still listed.
				Nodes.Clear();
			}
			string[] drives = Environment.GetLogicalDrives();
			foreach(string drive in drives) 
			{
				TreeNode node = new TreeNode(drive);
				node.Tag = drive;
				Nodes.Add(node);
				if(HasSubdirectories(drive))
					node.Nodes.Add("");
			}
		}

		private void InitializeComponent()
		{
			this.HideSelection = false;
			this.BeforeExpand += new TreeViewCancelEventHandler(SDBDirectoryTree_BeforeExpand);
		}

		private void Expand(TreeNode node) 
		{
			node.Nodes.Clear();
			String parentDirectory = (String)node.Tag;

			// handle shortcuts
			WshShell shell = null;
			foreach(String shortcutName in Directory.GetFiles(parentDirectory, "*.lnk")) 
			{
				if(null==shell)
					shell = new WshShell();

				// Shortcuts that cannot be read, or whose target cannot be listed, are left out.
				try
				{
				IWshShortcut shortcut = (IWshShortcut) shell.CreateShortcut(shortcutName);
				String directoryPath = shortcut.TargetPath;
				if(Directory.Exists(directoryPath)) 
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);
					TreeNode childNode = new TreeNode(directoryInfo.Name);
					childNode.Tag = directoryPath;
					// Here the placeholder depends only on real subdirectories of the target;
					// shortcuts inside it are not looked at.
					if(Directory.GetDirectories(directoryPath).Length > 0)
						childNode.Nodes.Add("");
					node.Nodes.Add(childNode);
				}
				}
				catch(Exception) {}
			}

			foreach(String directory in Directory.GetDirectories(parentDirectory))
			{
				try
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(directory);
					TreeNode childNode = new TreeNode(directoryInfo.Name);
					childNode.Tag = directory;
					if(Directory.GetDirectories(directory).Length > 0)
						childNode.Nodes.Add("");
					node.Nodes.Add(childNode);
				}
				catch(Exception) {}
			}
		}

		private void SDBDirectoryTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			Expand(e.Node);
		}
	}
}
