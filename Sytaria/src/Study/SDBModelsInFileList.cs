using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Models;

namespace Sytaria.Study
{
	/// <summary>
	/// Lists the models stored in a study file, with number and name; the default model is shown
	/// in bold and Tag holds the model.
	/// </summary>
	public class SDBModelsInFileList : ListView
	{
		private ColumnHeader ModelsInFileCH1;
		private ColumnHeader ModelsInFileCH2;

		private void InitializeComponent()
		{
			this.ModelsInFileCH1 = new ColumnHeader();
			this.ModelsInFileCH2 = new ColumnHeader();
			this.ModelsInFileCH1.Text = "N°";
			this.ModelsInFileCH1.Width = 60;
			this.ModelsInFileCH2.Text = "Title";
			this.ModelsInFileCH2.Width = 335;
			this.Columns.AddRange(new ColumnHeader[] { this.ModelsInFileCH1, this.ModelsInFileCH2 });
			this.FullRowSelect = true;
			this.View = View.Details;
		}

		public SDBModelsInFileList()
		{
			InitializeComponent();
		}

		public void Load(string fileName)
		{
			this.Items.Clear();
			ArrayList models = new ArrayList();
			SDBStudy.GetStudyModels(fileName, models);
			foreach (SDBModel model in models)
			{
				ListViewItem item = this.Items.Add(model.number.ToString("000"));
				if (model.isDefault)
				{
					item.Font = new Font(item.Font.FontFamily, item.Font.Size, FontStyle.Bold);
				}
				item.SubItems.Add(model.name);
				item.Tag = model;
			}
		}
	}
}
