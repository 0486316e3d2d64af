/*
 * Delete version of the shared open/delete study dialog: it reapplies resource text and tree nodes
 * to the inherited controls and, on OK, collects the string tags of the selected studies.
 */
namespace Sytaria.Study
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FDeleteStudyDlg.
	/// </summary>
	public class FDeleteStudyDlg : FOpenDeleteStudyDlg
	{
		public FDeleteStudyDlg()
		{
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(	typeof(Sytaria.Study.FDeleteStudyDlg) );
            this.SuspendLayout();

            this.treeViewDirectory.Name = "treeViewDirectory";
            this.treeViewDirectory.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((TreeNode)(resources.GetObject("treeViewDirectory.Nodes"))),
            ((TreeNode)(resources.GetObject("treeViewDirectory.Nodes1"))),
            ((TreeNode)(resources.GetObject("treeViewDirectory.Nodes2"))),
            ((TreeNode)(resources.GetObject("treeViewDirectory.Nodes3")))});
            this.listViewStudies.Name = "listViewStudies";
            this.buttonOK.Name = "buttonOK";
            this.buttonCancel.Name = "buttonCancel";
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FDeleteStudyDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }

        protected override bool OnOK()
        {
		    // Emptied first, so a false return leaves no paths behind.
		    m_paths.Clear();
		    if( listViewStudies.SelectedIndices.Count > 0 )
		    {
		        foreach( ListViewItem item in listViewStudies.SelectedItems )
		        {
		            m_paths.Add( (string)item.Tag );			
		        }
		    
		        return true;
		    }
		
		    return false;
		}
	}
}
