/*
 * A user control that shows one request's table in an editor with a page selector, and prints,
 * previews or exports lists of requests. The displayed table lives in one SDBTableSettings,
 * rebuilt from the request panel's current request whenever the control is refreshed while
 * visible. Choosing a page in the list moves that table to the page and redraws the editor. Print,
 * preview and export build fresh table settings for each request and leave the displayed table
 * untouched. Refreshing reads requestPanel without a null check, while print, preview and export
 * do nothing when it is null.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

using SDBGraphics;


using Sytaria.Requests;
using Sytaria.Models;

using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
    public class SDBRequestViewer : UserControl, IRequestPanelPane
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The table shown in the editor; the same instance is reused across refreshes, and Init is
        /// rerun each time.
        /// </summary>
        private SDBTableSettings m_table = new SDBTableSettings();
        private System.Windows.Forms.Label labelFolderName;
        private System.Windows.Forms.Label labelRequestName;
        private System.Windows.Forms.Label labelFolderNameValue;
        private System.Windows.Forms.Label labelRequestNameValue;
        private System.Windows.Forms.Label labelPage;
        private Sytaria.Presentation.SDBPrintDialog printDialog;
        private Sytaria.Presentation.SDBUCTableEditor sdbucTableEditor;
        private System.Windows.Forms.ComboBox comboBoxPages;


        public SDBRequestViewer()
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: most control properties are read from this type's resources.
        /// Names, the editor's highlight back colour and null table, the page list's drop-down-list
        /// style and its selection handler are set in code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBRequestViewer));
            this.sdbucTableEditor = new Sytaria.Presentation.SDBUCTableEditor();
            this.labelFolderName = new System.Windows.Forms.Label();
            this.labelRequestName = new System.Windows.Forms.Label();
            this.labelFolderNameValue = new System.Windows.Forms.Label();
            this.labelRequestNameValue = new System.Windows.Forms.Label();
            this.labelPage = new System.Windows.Forms.Label();
            this.printDialog = new Sytaria.Presentation.SDBPrintDialog();
            this.comboBoxPages = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // sdbucTableEditor
            // 
            this.sdbucTableEditor.AccessibleDescription = resources.GetString("sdbucTableEditor.AccessibleDescription");
            this.sdbucTableEditor.AccessibleName = resources.GetString("sdbucTableEditor.AccessibleName");
            this.sdbucTableEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbucTableEditor.Anchor")));
            this.sdbucTableEditor.AutoScroll = ((bool)(resources.GetObject("sdbucTableEditor.AutoScroll")));
            this.sdbucTableEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbucTableEditor.AutoScrollMargin")));
            this.sdbucTableEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbucTableEditor.AutoScrollMinSize")));
            this.sdbucTableEditor.BackColor = System.Drawing.SystemColors.Highlight;
            this.sdbucTableEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbucTableEditor.BackgroundImage")));
            this.sdbucTableEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbucTableEditor.Dock")));
            this.sdbucTableEditor.Enabled = ((bool)(resources.GetObject("sdbucTableEditor.Enabled")));
            this.sdbucTableEditor.Font = ((System.Drawing.Font)(resources.GetObject("sdbucTableEditor.Font")));
            this.sdbucTableEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbucTableEditor.ImeMode")));
            this.sdbucTableEditor.Location = ((System.Drawing.Point)(resources.GetObject("sdbucTableEditor.Location")));
            this.sdbucTableEditor.Name = "sdbucTableEditor";
            this.sdbucTableEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbucTableEditor.RightToLeft")));
            this.sdbucTableEditor.Size = ((System.Drawing.Size)(resources.GetObject("sdbucTableEditor.Size")));
            this.sdbucTableEditor.TabIndex = ((int)(resources.GetObject("sdbucTableEditor.TabIndex")));
            this.sdbucTableEditor.table = null;
            this.sdbucTableEditor.Visible = ((bool)(resources.GetObject("sdbucTableEditor.Visible")));
            // 
            // labelFolderName
            // 
            this.labelFolderName.AccessibleDescription = resources.GetString("labelFolderName.AccessibleDescription");
            this.labelFolderName.AccessibleName = resources.GetString("labelFolderName.AccessibleName");
            this.labelFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFolderName.Anchor")));
            this.labelFolderName.AutoSize = ((bool)(resources.GetObject("labelFolderName.AutoSize")));
            this.labelFolderName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFolderName.Dock")));
            this.labelFolderName.Enabled = ((bool)(resources.GetObject("labelFolderName.Enabled")));
            this.labelFolderName.Font = ((System.Drawing.Font)(resources.GetObject("labelFolderName.Font")));
            this.labelFolderName.Image = ((System.Drawing.Image)(resources.GetObject("labelFolderName.Image")));
            this.labelFolderName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFolderName.ImageAlign")));
            this.labelFolderName.ImageIndex = ((int)(resources.GetObject("labelFolderName.ImageIndex")));
            this.labelFolderName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFolderName.ImeMode")));
            this.labelFolderName.Location = ((System.Drawing.Point)(resources.GetObject("labelFolderName.Location")));
            this.labelFolderName.Name = "labelFolderName";
            this.labelFolderName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFolderName.RightToLeft")));
            this.labelFolderName.Size = ((System.Drawing.Size)(resources.GetObject("labelFolderName.Size")));
            this.labelFolderName.TabIndex = ((int)(resources.GetObject("labelFolderName.TabIndex")));
            this.labelFolderName.Text = resources.GetString("labelFolderName.Text");
            this.labelFolderName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFolderName.TextAlign")));
            this.labelFolderName.Visible = ((bool)(resources.GetObject("labelFolderName.Visible")));
            // 
            // labelRequestName
            // 
            this.labelRequestName.AccessibleDescription = resources.GetString("labelRequestName.AccessibleDescription");
            this.labelRequestName.AccessibleName = resources.GetString("labelRequestName.AccessibleName");
            this.labelRequestName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRequestName.Anchor")));
            this.labelRequestName.AutoSize = ((bool)(resources.GetObject("labelRequestName.AutoSize")));
            this.labelRequestName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRequestName.Dock")));
            this.labelRequestName.Enabled = ((bool)(resources.GetObject("labelRequestName.Enabled")));
            this.labelRequestName.Font = ((System.Drawing.Font)(resources.GetObject("labelRequestName.Font")));
            this.labelRequestName.Image = ((System.Drawing.Image)(resources.GetObject("labelRequestName.Image")));
            this.labelRequestName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRequestName.ImageAlign")));
            this.labelRequestName.ImageIndex = ((int)(resources.GetObject("labelRequestName.ImageIndex")));
            this.labelRequestName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRequestName.ImeMode")));
            this.labelRequestName.Location = ((System.Drawing.Point)(resources.GetObject("labelRequestName.Location")));
            this.labelRequestName.Name = "labelRequestName";
            this.labelRequestName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRequestName.RightToLeft")));
            this.labelRequestName.Size = ((System.Drawing.Size)(resources.GetObject("labelRequestName.Size")));
            this.labelRequestName.TabIndex = ((int)(resources.GetObject("labelRequestName.TabIndex")));
            this.labelRequestName.Text = resources.GetString("labelRequestName.Text");
            this.labelRequestName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRequestName.TextAlign")));
            this.labelRequestName.Visible = ((bool)(resources.GetObject("labelRequestName.Visible")));
            // 
            // labelFolderNameValue
            // 
            this.labelFolderNameValue.AccessibleDescription = resources.GetString("labelFolderNameValue.AccessibleDescription");
            this.labelFolderNameValue.AccessibleName = resources.GetString("labelFolderNameValue.AccessibleName");
            this.labelFolderNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFolderNameValue.Anchor")));
            this.labelFolderNameValue.AutoSize = ((bool)(resources.GetObject("labelFolderNameValue.AutoSize")));
            this.labelFolderNameValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFolderNameValue.Dock")));
            this.labelFolderNameValue.Enabled = ((bool)(resources.GetObject("labelFolderNameValue.Enabled")));
            this.labelFolderNameValue.Font = ((System.Drawing.Font)(resources.GetObject("labelFolderNameValue.Font")));
            this.labelFolderNameValue.Image = ((System.Drawing.Image)(resources.GetObject("labelFolderNameValue.Image")));
            this.labelFolderNameValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFolderNameValue.ImageAlign")));
            this.labelFolderNameValue.ImageIndex = ((int)(resources.GetObject("labelFolderNameValue.ImageIndex")));
            this.labelFolderNameValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFolderNameValue.ImeMode")));
            this.labelFolderNameValue.Location = ((System.Drawing.Point)(resources.GetObject("labelFolderNameValue.Location")));
            this.labelFolderNameValue.Name = "labelFolderNameValue";
            this.labelFolderNameValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFolderNameValue.RightToLeft")));
            this.labelFolderNameValue.Size = ((System.Drawing.Size)(resources.GetObject("labelFolderNameValue.Size")));
            this.labelFolderNameValue.TabIndex = ((int)(resources.GetObject("labelFolderNameValue.TabIndex")));
            this.labelFolderNameValue.Text = resources.GetString("labelFolderNameValue.Text");
            this.labelFolderNameValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFolderNameValue.TextAlign")));
            this.labelFolderNameValue.Visible = ((bool)(resources.GetObject("labelFolderNameValue.Visible")));
            // 
            // labelRequestNameValue
            // 
            this.labelRequestNameValue.AccessibleDescription = resources.GetString("labelRequestNameValue.AccessibleDescription");
            this.labelRequestNameValue.AccessibleName = resources.GetString("labelRequestNameValue.AccessibleName");
            this.labelRequestNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRequestNameValue.Anchor")));
            this.labelRequestNameValue.AutoSize = ((bool)(resources.GetObject("labelRequestNameValue.AutoSize")));
            this.labelRequestNameValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRequestNameValue.Dock")));
            this.labelRequestNameValue.Enabled = ((bool)(resources.GetObject("labelRequestNameValue.Enabled")));
            this.labelRequestNameValue.Font = ((System.Drawing.Font)(resources.GetObject("labelRequestNameValue.Font")));
            this.labelRequestNameValue.Image = ((System.Drawing.Image)(resources.GetObject("labelRequestNameValue.Image")));
            this.labelRequestNameValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRequestNameValue.ImageAlign")));
            this.labelRequestNameValue.ImageIndex = ((int)(resources.GetObject("labelRequestNameValue.ImageIndex")));
            this.labelRequestNameValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRequestNameValue.ImeMode")));
            this.labelRequestNameValue.Location = ((System.Drawing.Point)(resources.GetObject("labelRequestNameValue.Location")));
            this.labelRequestNameValue.Name = "labelRequestNameValue";
            this.labelRequestNameValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRequestNameValue.RightToLeft")));
            this.labelRequestNameValue.Size = ((System.Drawing.Size)(resources.GetObject("labelRequestNameValue.Size")));
            this.labelRequestNameValue.TabIndex = ((int)(resources.GetObject("labelRequestNameValue.TabIndex")));
            this.labelRequestNameValue.Text = resources.GetString("labelRequestNameValue.Text");
            this.labelRequestNameValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRequestNameValue.TextAlign")));
            this.labelRequestNameValue.Visible = ((bool)(resources.GetObject("labelRequestNameValue.Visible")));
            // 
            // labelPage
            // 
            this.labelPage.AccessibleDescription = resources.GetString("labelPage.AccessibleDescription");
            this.labelPage.AccessibleName = resources.GetString("labelPage.AccessibleName");
            this.labelPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPage.Anchor")));
            this.labelPage.AutoSize = ((bool)(resources.GetObject("labelPage.AutoSize")));
            this.labelPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPage.Dock")));
            this.labelPage.Enabled = ((bool)(resources.GetObject("labelPage.Enabled")));
            this.labelPage.Font = ((System.Drawing.Font)(resources.GetObject("labelPage.Font")));
            this.labelPage.Image = ((System.Drawing.Image)(resources.GetObject("labelPage.Image")));
            this.labelPage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPage.ImageAlign")));
            this.labelPage.ImageIndex = ((int)(resources.GetObject("labelPage.ImageIndex")));
            this.labelPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPage.ImeMode")));
            this.labelPage.Location = ((System.Drawing.Point)(resources.GetObject("labelPage.Location")));
            this.labelPage.Name = "labelPage";
            this.labelPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPage.RightToLeft")));
            this.labelPage.Size = ((System.Drawing.Size)(resources.GetObject("labelPage.Size")));
            this.labelPage.TabIndex = ((int)(resources.GetObject("labelPage.TabIndex")));
            this.labelPage.Text = resources.GetString("labelPage.Text");
            this.labelPage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPage.TextAlign")));
            this.labelPage.Visible = ((bool)(resources.GetObject("labelPage.Visible")));
            // 
            // comboBoxPages
            // 
            this.comboBoxPages.AccessibleDescription = resources.GetString("comboBoxPages.AccessibleDescription");
            this.comboBoxPages.AccessibleName = resources.GetString("comboBoxPages.AccessibleName");
            this.comboBoxPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPages.Anchor")));
            this.comboBoxPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPages.BackgroundImage")));
            this.comboBoxPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPages.Dock")));
            this.comboBoxPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPages.Enabled = ((bool)(resources.GetObject("comboBoxPages.Enabled")));
            this.comboBoxPages.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPages.Font")));
            this.comboBoxPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPages.ImeMode")));
            this.comboBoxPages.IntegralHeight = ((bool)(resources.GetObject("comboBoxPages.IntegralHeight")));
            this.comboBoxPages.ItemHeight = ((int)(resources.GetObject("comboBoxPages.ItemHeight")));
            this.comboBoxPages.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPages.Location")));
            this.comboBoxPages.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPages.MaxDropDownItems")));
            this.comboBoxPages.MaxLength = ((int)(resources.GetObject("comboBoxPages.MaxLength")));
            this.comboBoxPages.Name = "comboBoxPages";
            this.comboBoxPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPages.RightToLeft")));
            this.comboBoxPages.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPages.Size")));
            this.comboBoxPages.TabIndex = ((int)(resources.GetObject("comboBoxPages.TabIndex")));
            this.comboBoxPages.Text = resources.GetString("comboBoxPages.Text");
            this.comboBoxPages.Visible = ((bool)(resources.GetObject("comboBoxPages.Visible")));
            this.comboBoxPages.SelectedIndexChanged += new System.EventHandler(this.comboBoxPages_SelectedItemChanged);
            // 
            // SDBRequestViewer
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.comboBoxPages);
            this.Controls.Add(this.labelPage);
            this.Controls.Add(this.labelRequestNameValue);
            this.Controls.Add(this.labelFolderNameValue);
            this.Controls.Add(this.labelRequestName);
            this.Controls.Add(this.labelFolderName);
            this.Controls.Add(this.sdbucTableEditor);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SDBRequestViewer";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Reinitialises the shown table from the panel's current request and updates the name
        /// labels. It then rebuilds the page list, keeping the previous selection where it can, and
        /// hands the table to the editor. A label keeps its old text when the folder or request is
        /// null.
        /// </summary>
        private void BuildTableSettings()
        {
            m_table.request = requestPanel.currentRequest;
            m_table.Init();
            
            if(requestPanel.currentFolder!=null)
            {
                labelFolderNameValue.Text = requestPanel.currentFolder.title;
            }
			if(requestPanel.currentRequest!=null)
			{
				labelRequestNameValue.Text = requestPanel.currentRequest.title;
			}
			
			LoadPages(null);
			
			sdbucTableEditor.table = m_table;
			sdbucTableEditor.Refresh();
        }

		public void ReloadPages()
		{
			SDBTableCell tmp = (SDBTableCell)comboBoxPages.SelectedItem;
			LoadPages(tmp);
		}
		
		public void UpdateVHeader()
		{
			m_table.UpdateVHeader();
		}

        /// <summary>
        /// The first request's settings seed the dialog's orientation and printer. On OK, each
        /// request gets its own settings carrying the chosen orientation and printer name, and all
        /// are previewed as one document. An empty list throws on requests[0], and the outer catch
        /// shows the error in a message box.
        /// </summary>
        public void PrintPreview(ArrayList requests)
        {
            try
            {
                if(this.requestPanel != null )
                {
                    SDBTableSettings targetTable = new SDBTableSettings();
                    targetTable.request = requests[0] as SDBRequest;
                    targetTable.Init();

                    SDBPrintDocument document = new SDBPrintDocument(targetTable);
                    document.DefaultPageSettings.Landscape = targetTable.data.landscape;
					String printer = targetTable.data.Printer;
					if(printer != null && printer.Length > 0)
					{
						// An exception while assigning the stored printer name is swallowed, so
						// the dialog still opens.
						try
						{
							document.DefaultPageSettings.PrinterSettings.PrinterName = printer;
						}
						catch(Exception)
						{
						}
					}
                    
                    printDialog.Document = document;
                    if(printDialog.ShowDialog() == DialogResult.OK)
                    {
                        ArrayList tableSettingsList = new ArrayList();

                        foreach(SDBRequest r in requests)
                        {
                            SDBTableSettings table = new SDBTableSettings();
                            table.request = r;
                            table.Init();
                            // Writes the dialog's choices into each request's data, including
                            // requests other than the first.
                            table.data.landscape = document.DefaultPageSettings.Landscape;
							table.data.Printer = document.PrinterSettings.PrinterName;

                            tableSettingsList.Add(table);
                        }

                        document.TableSettings = tableSettingsList;

						PrintPreviewDialog dlg = new PrintPreviewDialog();
                        dlg.Document = document;
                        dlg.ShowDialog();
                    }
                    document.Dispose();                    
                }
                
            }
            catch(Exception e){MessageBox.Show(e.ToString());}
        }

		/// <summary>
		/// Same flow as PrintPreview, except that the document goes straight to the printer after
		/// the dialog.
		/// </summary>
		public void Print(ArrayList requests)
		{
			try
			{
				if(this.requestPanel != null )
				{
					SDBTableSettings targetTable = new SDBTableSettings();
					targetTable.request = requests[0] as SDBRequest;
					targetTable.Init();

					SDBPrintDocument document = new SDBPrintDocument(targetTable);
					document.DefaultPageSettings.Landscape = targetTable.data.landscape;
					String printer = targetTable.data.Printer;
					if(printer != null && printer.Length > 0)
					{
						try
						{
							document.DefaultPageSettings.PrinterSettings.PrinterName = printer;
						}
						catch(Exception)
						{
						}
					}
					printDialog.Document = document;
					if(printDialog.ShowDialog() == DialogResult.OK)
					{
						ArrayList tableSettingsList = new ArrayList();

						foreach(SDBRequest r in requests)
						{
							SDBTableSettings table = new SDBTableSettings();
							table.request = r;
							table.Init();
							table.data.landscape = document.DefaultPageSettings.Landscape;
							table.data.Printer = document.PrinterSettings.PrinterName;

							tableSettingsList.Add(table);
						}

						document.TableSettings = tableSettingsList;

						document.Print();
					}
					document.Dispose();
				}
			}
			catch(Exception e) { MessageBox.Show(e.ToString()); }
		}

		/// <summary>
		/// Builds settings for each request with no dialog and no exception handling, so exporter
		/// failures reach the caller.
		/// </summary>
		public void Export(ArrayList requests, String formatName, int format, SDBDocumentSettings documentSettings)
		{
			if(this.requestPanel != null )
			{
				ArrayList tableSettingsList = new ArrayList();

				foreach(SDBRequest r in requests)
				{
					SDBTableSettings table = new SDBTableSettings();
					table.request = r;
					table.Init();

					tableSettingsList.Add(table);
				}
                
				SDBTableExporter exporter = new SDBTableExporter();
				exporter.Export(tableSettingsList,formatName,format,documentSettings);
			}
		}
		
		/// <summary>
		/// Refills the page list with the visible page-header cells and reselects a page. Without
		/// an argument it keeps the current selection, which is read before the list is cleared.
		/// </summary>
		private void LoadPages(SDBTableCell selectedItem)
		{
			if(selectedItem == null)
			{
				selectedItem = (SDBTableCell)comboBoxPages.SelectedItem;
			}
			
			comboBoxPages.Items.Clear();

			if(m_table.data != null)
			{
				foreach(SDBTableCell cell in m_table.pHeader.allCells)
				{
					// A page is listed when entry 0 of its empty flags is false, or when both
					// headers display empty cells.
					if(cell.visible && (!cell.data.empty[0] || (m_table.data.hHeader.displayEmpty && m_table.data.vHeader.displayEmpty)))
					{
						comboBoxPages.Items.Add(cell);
					}
				}
			}

			if(comboBoxPages.Items.Count > 0)
			{
				comboBoxPages.Enabled = true;

				if(selectedItem != null)
				{
					Boolean found = false;
					foreach(SDBTableCell cell in comboBoxPages.Items)
					{
						// Matches by cellIndex rather than by reference. With no match or no
						// earlier selection, the first page is chosen. Changing the selection
						// raises SelectedIndexChanged, which moves the table to that page.
						if(selectedItem.data.cellIndex == cell.data.cellIndex)
						{
							comboBoxPages.SelectedItem = cell;
							found = true;
							break;
						}
					}
					if(!found)
					{
						comboBoxPages.SelectedIndex = 0;
					}
				}
				else
				{
					comboBoxPages.SelectedIndex = 0;
				}
			}
			else
			{
				// With no pages to list, the selector is blanked and disabled.
				comboBoxPages.Text = "";
				comboBoxPages.Enabled = false;
			}
		}
    
        public SDBRequestPanel requestPanel
        {
            get
            {
                return m_requestPanel;
            }
            set
            {
                m_requestPanel = value;
            }
        }

        protected SDBRequestPanel m_requestPanel = null;        
        /// <summary>
        /// Hiding only hides the control; showing it rebuilds the table and the page list each
        /// time.
        /// </summary>
        public void DoRefreshDisplay(Boolean visible)
        {
            this.Visible = visible;
            if(visible)
            {
                BuildTableSettings();
            }
        }

        private void comboBoxPages_SelectedItemChanged(object sender, System.EventArgs e)
        {
            SDBTableCell selectedItem = (SDBTableCell)comboBoxPages.SelectedItem;
            // A null selection is ignored, and choosing the page that is already current skips
            // SetPage and the redraw.
            if(selectedItem != null && selectedItem.data != m_table.data.currentPage)
            {
                m_table.SetPage(selectedItem);
                sdbucTableEditor.Refresh();
            }
        }

        /// <summary>
        /// Reapplies the current visibility, so a visible viewer is rebuilt.
        /// </summary>
        public void DoRefreshDisplay()
        {
            DoRefreshDisplay(this.Visible);
        }
    }
}
