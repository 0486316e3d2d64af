/*
 * Builds a fixed Windows Forms panel of three stacked group boxes (stubs, banners and counts) that
 * hold layout, sorting and test options for SDB output. The constructor runs InitializeComponent,
 * which creates every control, fills the list controls with fixed items and sets starting states.
 * The class wires no event handlers and has no public accessors, so the controls keep the states
 * set here. Dispose only handles the designer container and then defers to the base control.
 */
#nullable disable
using Sytaria.Utils;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Sytaria.Presentation
{
   /// <summary>
   /// User control used to specify custom SDB output options
   /// </summary>
   public class SDBSettingsPanel : System.Windows.Forms.UserControl
   {


      #region Windows Control Items
      private System.Windows.Forms.GroupBox groupBoxStubs;
      /// <summary>
      /// Both sort combos list None, Ascending and Descending in that order, so SelectedIndex 0 to
      /// 2 maps to those items. Neither gets a selection here, so SelectedIndex starts at -1.
      /// </summary>
      private System.Windows.Forms.ComboBox comboBoxSortLines;
      private System.Windows.Forms.Label labelSortLines;
      private System.Windows.Forms.CheckBox checkBoxStubsSecondStageShowLabels;
      private System.Windows.Forms.CheckBox checkBoxStubsFirstStageShowLabels;
      private System.Windows.Forms.CheckBox checkBoxStubsDisplayEmpty;
      private System.Windows.Forms.Label labelStubsCellsSeparator;
      /// <summary>
      /// The four line-style combos each get the string items "0", "1" and "2" and use
      /// OwnerDrawFixed, so SDBComboBoxLineStyle draws their entries.
      /// </summary>
      private SDBComboBoxLineStyle comboBoxStubsCellsSeparator;
      private SDBComboBoxLineStyle comboBoxStubsExternalBorder;
      private System.Windows.Forms.Label labelStubsExternalBorder;
      private System.Windows.Forms.Button buttonStubsSecondStageStyle;
      private System.Windows.Forms.CheckBox checkBoxStubsSecondStageVisible;
      private System.Windows.Forms.CheckBox checkBoxStubsFirstStageVisible;
      private System.Windows.Forms.Button buttonStubsFirstStageStyle;
      private System.Windows.Forms.Label labelStubsSecondStageStyle;
      private System.Windows.Forms.Label labelStubsFirstStageStyle;
      private System.Windows.Forms.NumericUpDown numericUpDownLineIndent;
      private System.Windows.Forms.Label labelLineIndent;
      private System.Windows.Forms.GroupBox groupBoxBanners;
      private System.Windows.Forms.ComboBox comboBoxSortColumns;
      private System.Windows.Forms.Label labelSortColumns;
      private System.Windows.Forms.CheckBox checkBoxBannersSecondStageShowLabels;
      private System.Windows.Forms.CheckBox checkBoxBannersFirstStageShowLabels;
      private System.Windows.Forms.Label label2;
      /// <summary>
      /// The justify combos hold Left, Center, Right (H) and Top, Middle, Bottom (V) and are
      /// owner-drawn the same way.
      /// </summary>
      private SDBComboBoxJustify comboBoxColumnsHJustify;
      private System.Windows.Forms.Label label1;
      private SDBComboBoxJustify comboBoxColumnsVJustify;
      private System.Windows.Forms.Label labelColumnJustify;
      private System.Windows.Forms.CheckBox checkBoxBannersDisplayEmpty;
      private System.Windows.Forms.Label label7;
      private SDBComboBoxLineStyle comboBoxBannersCellsSeparator;
      private SDBComboBoxLineStyle comboBoxBannersExternalBorder;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.Button buttonBannersSecondStageStyle;
      private System.Windows.Forms.CheckBox checkBoxBannersSecondStageVisible;
      private System.Windows.Forms.CheckBox checkBoxBannersFirstStageVisible;
      private System.Windows.Forms.Button buttonBannersFirstStageStyle;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.Label labelBannersFirstStageStyle;
      private System.Windows.Forms.GroupBox groupBox3;
      /// <summary>
      /// All three test radio buttons sit in groupBox3, so checking one clears the others. None
      /// starts checked, and the "Compare to total" box starts disabled.
      /// </summary>
      private System.Windows.Forms.RadioButton radioButtonCountsTestNone;
      private System.Windows.Forms.CheckBox checkBoxCountsTestCompareProportionsToTotal;
      private System.Windows.Forms.RadioButton radioButtonCountsTestProportions;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.RadioButton radioButtonCountsTestChi2;
      /// <summary>
      /// Starts with Cfg set to null and selectedIndex set to -1.
      /// </summary>
      private SDBUCCellContentCfg sdbucCellContentCfgND;
      /// <summary>
      /// Both this button and checkBoxNormalDataVisible start disabled.
      /// </summary>
      private System.Windows.Forms.Button buttonNormalDataStyle;
      private System.Windows.Forms.CheckBox checkBoxNormalDataVisible;
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      #endregion

      #region Initialization and Cleanup
      public SDBSettingsPanel()
      {
         InitializeComponent();
      }

      /// <summary>
      /// InitializeComponent never assigns components, so it stays null and the check skips it. The
      /// child controls are released by base.Dispose.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }
      #endregion

      #region Windows Control Code
      /// <summary>
      /// Layout is suspended on the panel and its three group boxes, and BeginInit is called on the
      /// NumericUpDown, before any property is set. They are resumed only at the end, so the batch
      /// of settings does not relayout or revalidate step by step. The NumericUpDown gets no
      /// Minimum or Maximum, so it keeps the library range of 0 to 100.
      /// </summary>
      private void InitializeComponent()
      {
         this.groupBoxStubs = new System.Windows.Forms.GroupBox();
         this.comboBoxSortLines = new System.Windows.Forms.ComboBox();
         this.labelSortLines = new System.Windows.Forms.Label();
         this.checkBoxStubsSecondStageShowLabels = new System.Windows.Forms.CheckBox();
         this.checkBoxStubsFirstStageShowLabels = new System.Windows.Forms.CheckBox();
         this.checkBoxStubsDisplayEmpty = new System.Windows.Forms.CheckBox();
         this.labelStubsCellsSeparator = new System.Windows.Forms.Label();
         this.comboBoxStubsCellsSeparator = new SDBComboBoxLineStyle();
         this.comboBoxStubsExternalBorder = new SDBComboBoxLineStyle();
         this.labelStubsExternalBorder = new System.Windows.Forms.Label();
         this.buttonStubsSecondStageStyle = new System.Windows.Forms.Button();
         this.checkBoxStubsSecondStageVisible = new System.Windows.Forms.CheckBox();
         this.checkBoxStubsFirstStageVisible = new System.Windows.Forms.CheckBox();
         this.buttonStubsFirstStageStyle = new System.Windows.Forms.Button();
         this.labelStubsSecondStageStyle = new System.Windows.Forms.Label();
         this.labelStubsFirstStageStyle = new System.Windows.Forms.Label();
         this.numericUpDownLineIndent = new System.Windows.Forms.NumericUpDown();
         this.labelLineIndent = new System.Windows.Forms.Label();
         this.groupBoxBanners = new System.Windows.Forms.GroupBox();
         this.comboBoxSortColumns = new System.Windows.Forms.ComboBox();
         this.labelSortColumns = new System.Windows.Forms.Label();
         this.checkBoxBannersSecondStageShowLabels = new System.Windows.Forms.CheckBox();
         this.checkBoxBannersFirstStageShowLabels = new System.Windows.Forms.CheckBox();
         this.label2 = new System.Windows.Forms.Label();
         this.comboBoxColumnsHJustify = new SDBComboBoxJustify();
         this.label1 = new System.Windows.Forms.Label();
         this.comboBoxColumnsVJustify = new SDBComboBoxJustify();
         this.labelColumnJustify = new System.Windows.Forms.Label();
         this.checkBoxBannersDisplayEmpty = new System.Windows.Forms.CheckBox();
         this.label7 = new System.Windows.Forms.Label();
         this.comboBoxBannersCellsSeparator = new SDBComboBoxLineStyle();
         this.comboBoxBannersExternalBorder = new SDBComboBoxLineStyle();
         this.label8 = new System.Windows.Forms.Label();
         this.buttonBannersSecondStageStyle = new System.Windows.Forms.Button();
         this.checkBoxBannersSecondStageVisible = new System.Windows.Forms.CheckBox();
         this.checkBoxBannersFirstStageVisible = new System.Windows.Forms.CheckBox();
         this.buttonBannersFirstStageStyle = new System.Windows.Forms.Button();
         this.label9 = new System.Windows.Forms.Label();
         this.labelBannersFirstStageStyle = new System.Windows.Forms.Label();
         this.groupBox3 = new System.Windows.Forms.GroupBox();
         this.radioButtonCountsTestNone = new System.Windows.Forms.RadioButton();
         this.checkBoxCountsTestCompareProportionsToTotal = new System.Windows.Forms.CheckBox();
         this.radioButtonCountsTestProportions = new System.Windows.Forms.RadioButton();
         this.label3 = new System.Windows.Forms.Label();
         this.radioButtonCountsTestChi2 = new System.Windows.Forms.RadioButton();
         this.sdbucCellContentCfgND = new SDBUCCellContentCfg();
         this.buttonNormalDataStyle = new System.Windows.Forms.Button();
         this.checkBoxNormalDataVisible = new System.Windows.Forms.CheckBox();
         this.groupBoxStubs.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineIndent)).BeginInit();
         this.groupBoxBanners.SuspendLayout();
         this.groupBox3.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBoxStubs
         // 
         this.groupBoxStubs.Controls.Add(this.comboBoxSortLines);
         this.groupBoxStubs.Controls.Add(this.labelSortLines);
         this.groupBoxStubs.Controls.Add(this.checkBoxStubsSecondStageShowLabels);
         this.groupBoxStubs.Controls.Add(this.checkBoxStubsFirstStageShowLabels);
         this.groupBoxStubs.Controls.Add(this.checkBoxStubsDisplayEmpty);
         this.groupBoxStubs.Controls.Add(this.labelStubsCellsSeparator);
         this.groupBoxStubs.Controls.Add(this.comboBoxStubsCellsSeparator);
         this.groupBoxStubs.Controls.Add(this.comboBoxStubsExternalBorder);
         this.groupBoxStubs.Controls.Add(this.labelStubsExternalBorder);
         this.groupBoxStubs.Controls.Add(this.buttonStubsSecondStageStyle);
         this.groupBoxStubs.Controls.Add(this.checkBoxStubsSecondStageVisible);
         this.groupBoxStubs.Controls.Add(this.checkBoxStubsFirstStageVisible);
         this.groupBoxStubs.Controls.Add(this.buttonStubsFirstStageStyle);
         this.groupBoxStubs.Controls.Add(this.labelStubsSecondStageStyle);
         this.groupBoxStubs.Controls.Add(this.labelStubsFirstStageStyle);
         this.groupBoxStubs.Controls.Add(this.numericUpDownLineIndent);
         this.groupBoxStubs.Controls.Add(this.labelLineIndent);
         this.groupBoxStubs.Location = new System.Drawing.Point(0, 0);
         this.groupBoxStubs.Name = "groupBoxStubs";
         this.groupBoxStubs.Size = new System.Drawing.Size(330, 185);
         this.groupBoxStubs.TabIndex = 1;
         this.groupBoxStubs.TabStop = false;
         this.groupBoxStubs.Text = "Stubs";
         // 
         // comboBoxSortLines
         // 
         this.comboBoxSortLines.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxSortLines.ItemHeight = 13;
         this.comboBoxSortLines.Items.AddRange(new object[] {
                                                               "None",
                                                               "Ascending",
                                                               "Descending"});
         this.comboBoxSortLines.Location = new System.Drawing.Point(110, 153);
         this.comboBoxSortLines.Name = "comboBoxSortLines";
         this.comboBoxSortLines.Size = new System.Drawing.Size(212, 21);
         this.comboBoxSortLines.TabIndex = 16;
         // 
         // labelSortLines
         // 
         this.labelSortLines.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelSortLines.Location = new System.Drawing.Point(7, 156);
         this.labelSortLines.Name = "labelSortLines";
         this.labelSortLines.Size = new System.Drawing.Size(68, 15);
         this.labelSortLines.TabIndex = 15;
         this.labelSortLines.Text = "Sort lines :";
         // 
         // checkBoxStubsSecondStageShowLabels
         // 
         this.checkBoxStubsSecondStageShowLabels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxStubsSecondStageShowLabels.Location = new System.Drawing.Point(172, 42);
         this.checkBoxStubsSecondStageShowLabels.Name = "checkBoxStubsSecondStageShowLabels";
         this.checkBoxStubsSecondStageShowLabels.Size = new System.Drawing.Size(86, 19);
         this.checkBoxStubsSecondStageShowLabels.TabIndex = 14;
         this.checkBoxStubsSecondStageShowLabels.Text = "Show labels";
         // 
         // checkBoxStubsFirstStageShowLabels
         // 
         this.checkBoxStubsFirstStageShowLabels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxStubsFirstStageShowLabels.Location = new System.Drawing.Point(172, 17);
         this.checkBoxStubsFirstStageShowLabels.Name = "checkBoxStubsFirstStageShowLabels";
         this.checkBoxStubsFirstStageShowLabels.Size = new System.Drawing.Size(86, 19);
         this.checkBoxStubsFirstStageShowLabels.TabIndex = 13;
         this.checkBoxStubsFirstStageShowLabels.Text = "Show labels";
         // 
         // checkBoxStubsDisplayEmpty
         // 
         this.checkBoxStubsDisplayEmpty.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxStubsDisplayEmpty.Checked = true;
         this.checkBoxStubsDisplayEmpty.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxStubsDisplayEmpty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxStubsDisplayEmpty.Location = new System.Drawing.Point(7, 134);
         this.checkBoxStubsDisplayEmpty.Name = "checkBoxStubsDisplayEmpty";
         this.checkBoxStubsDisplayEmpty.Size = new System.Drawing.Size(314, 19);
         this.checkBoxStubsDisplayEmpty.TabIndex = 12;
         this.checkBoxStubsDisplayEmpty.Text = "Display empty lines";
         // 
         // labelStubsCellsSeparator
         // 
         this.labelStubsCellsSeparator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelStubsCellsSeparator.Location = new System.Drawing.Point(8, 91);
         this.labelStubsCellsSeparator.Name = "labelStubsCellsSeparator";
         this.labelStubsCellsSeparator.Size = new System.Drawing.Size(90, 14);
         this.labelStubsCellsSeparator.TabIndex = 11;
         this.labelStubsCellsSeparator.Text = "Cells separator :";
         // 
         // comboBoxStubsCellsSeparator
         // 
         this.comboBoxStubsCellsSeparator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxStubsCellsSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxStubsCellsSeparator.ItemHeight = 13;
         this.comboBoxStubsCellsSeparator.Items.AddRange(new object[] {
                                                                         "0",
                                                                         "1",
                                                                         "2"});
         this.comboBoxStubsCellsSeparator.Location = new System.Drawing.Point(110, 88);
         this.comboBoxStubsCellsSeparator.Name = "comboBoxStubsCellsSeparator";
         this.comboBoxStubsCellsSeparator.Size = new System.Drawing.Size(212, 19);
         this.comboBoxStubsCellsSeparator.TabIndex = 10;
         // 
         // comboBoxStubsExternalBorder
         // 
         this.comboBoxStubsExternalBorder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxStubsExternalBorder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxStubsExternalBorder.ItemHeight = 13;
         this.comboBoxStubsExternalBorder.Items.AddRange(new object[] {
                                                                         "0",
                                                                         "1",
                                                                         "2"});
         this.comboBoxStubsExternalBorder.Location = new System.Drawing.Point(110, 65);
         this.comboBoxStubsExternalBorder.Name = "comboBoxStubsExternalBorder";
         this.comboBoxStubsExternalBorder.Size = new System.Drawing.Size(213, 19);
         this.comboBoxStubsExternalBorder.TabIndex = 9;
         // 
         // labelStubsExternalBorder
         // 
         this.labelStubsExternalBorder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelStubsExternalBorder.Location = new System.Drawing.Point(8, 68);
         this.labelStubsExternalBorder.Name = "labelStubsExternalBorder";
         this.labelStubsExternalBorder.Size = new System.Drawing.Size(91, 14);
         this.labelStubsExternalBorder.TabIndex = 8;
         this.labelStubsExternalBorder.Text = "External border :";
         // 
         // buttonStubsSecondStageStyle
         // 
         this.buttonStubsSecondStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.buttonStubsSecondStageStyle.Location = new System.Drawing.Point(265, 40);
         this.buttonStubsSecondStageStyle.Name = "buttonStubsSecondStageStyle";
         this.buttonStubsSecondStageStyle.Size = new System.Drawing.Size(57, 22);
         this.buttonStubsSecondStageStyle.TabIndex = 7;
         this.buttonStubsSecondStageStyle.Text = "Style";
         // 
         // checkBoxStubsSecondStageVisible
         // 
         this.checkBoxStubsSecondStageVisible.Checked = true;
         this.checkBoxStubsSecondStageVisible.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxStubsSecondStageVisible.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxStubsSecondStageVisible.Location = new System.Drawing.Point(111, 42);
         this.checkBoxStubsSecondStageVisible.Name = "checkBoxStubsSecondStageVisible";
         this.checkBoxStubsSecondStageVisible.Size = new System.Drawing.Size(63, 19);
         this.checkBoxStubsSecondStageVisible.TabIndex = 6;
         this.checkBoxStubsSecondStageVisible.Text = "Visible";
         // 
         // checkBoxStubsFirstStageVisible
         // 
         this.checkBoxStubsFirstStageVisible.Checked = true;
         this.checkBoxStubsFirstStageVisible.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxStubsFirstStageVisible.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxStubsFirstStageVisible.Location = new System.Drawing.Point(111, 17);
         this.checkBoxStubsFirstStageVisible.Name = "checkBoxStubsFirstStageVisible";
         this.checkBoxStubsFirstStageVisible.Size = new System.Drawing.Size(63, 19);
         this.checkBoxStubsFirstStageVisible.TabIndex = 5;
         this.checkBoxStubsFirstStageVisible.Text = "Visible";
         // 
         // buttonStubsFirstStageStyle
         // 
         this.buttonStubsFirstStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.buttonStubsFirstStageStyle.Location = new System.Drawing.Point(265, 15);
         this.buttonStubsFirstStageStyle.Name = "buttonStubsFirstStageStyle";
         this.buttonStubsFirstStageStyle.Size = new System.Drawing.Size(57, 22);
         this.buttonStubsFirstStageStyle.TabIndex = 4;
         this.buttonStubsFirstStageStyle.Text = "Style";
         // 
         // labelStubsSecondStageStyle
         // 
         this.labelStubsSecondStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelStubsSecondStageStyle.Location = new System.Drawing.Point(8, 44);
         this.labelStubsSecondStageStyle.Name = "labelStubsSecondStageStyle";
         this.labelStubsSecondStageStyle.Size = new System.Drawing.Size(88, 14);
         this.labelStubsSecondStageStyle.TabIndex = 3;
         this.labelStubsSecondStageStyle.Text = "2nd stage style :";
         // 
         // labelStubsFirstStageStyle
         // 
         this.labelStubsFirstStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelStubsFirstStageStyle.Location = new System.Drawing.Point(8, 19);
         this.labelStubsFirstStageStyle.Name = "labelStubsFirstStageStyle";
         this.labelStubsFirstStageStyle.Size = new System.Drawing.Size(83, 14);
         this.labelStubsFirstStageStyle.TabIndex = 2;
         this.labelStubsFirstStageStyle.Text = "1st stage style :";
         // 
         // numericUpDownLineIndent
         // 
         this.numericUpDownLineIndent.Location = new System.Drawing.Point(110, 112);
         this.numericUpDownLineIndent.Name = "numericUpDownLineIndent";
         this.numericUpDownLineIndent.Size = new System.Drawing.Size(54, 20);
         this.numericUpDownLineIndent.TabIndex = 1;
         // 
         // labelLineIndent
         // 
         this.labelLineIndent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelLineIndent.Location = new System.Drawing.Point(8, 115);
         this.labelLineIndent.Name = "labelLineIndent";
         this.labelLineIndent.Size = new System.Drawing.Size(68, 15);
         this.labelLineIndent.TabIndex = 0;
         this.labelLineIndent.Text = "Line indent :";
         // 
         // groupBoxBanners
         // 
         this.groupBoxBanners.Controls.Add(this.comboBoxSortColumns);
         this.groupBoxBanners.Controls.Add(this.labelSortColumns);
         this.groupBoxBanners.Controls.Add(this.checkBoxBannersSecondStageShowLabels);
         this.groupBoxBanners.Controls.Add(this.checkBoxBannersFirstStageShowLabels);
         this.groupBoxBanners.Controls.Add(this.label2);
         this.groupBoxBanners.Controls.Add(this.comboBoxColumnsHJustify);
         this.groupBoxBanners.Controls.Add(this.label1);
         this.groupBoxBanners.Controls.Add(this.comboBoxColumnsVJustify);
         this.groupBoxBanners.Controls.Add(this.labelColumnJustify);
         this.groupBoxBanners.Controls.Add(this.checkBoxBannersDisplayEmpty);
         this.groupBoxBanners.Controls.Add(this.label7);
         this.groupBoxBanners.Controls.Add(this.comboBoxBannersCellsSeparator);
         this.groupBoxBanners.Controls.Add(this.comboBoxBannersExternalBorder);
         this.groupBoxBanners.Controls.Add(this.label8);
         this.groupBoxBanners.Controls.Add(this.buttonBannersSecondStageStyle);
         this.groupBoxBanners.Controls.Add(this.checkBoxBannersSecondStageVisible);
         this.groupBoxBanners.Controls.Add(this.checkBoxBannersFirstStageVisible);
         this.groupBoxBanners.Controls.Add(this.buttonBannersFirstStageStyle);
         this.groupBoxBanners.Controls.Add(this.label9);
         this.groupBoxBanners.Controls.Add(this.labelBannersFirstStageStyle);
         this.groupBoxBanners.Location = new System.Drawing.Point(1, 189);
         this.groupBoxBanners.Name = "groupBoxBanners";
         this.groupBoxBanners.Size = new System.Drawing.Size(330, 184);
         this.groupBoxBanners.TabIndex = 2;
         this.groupBoxBanners.TabStop = false;
         this.groupBoxBanners.Text = "Banners";
         // 
         // comboBoxSortColumns
         // 
         this.comboBoxSortColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxSortColumns.ItemHeight = 13;
         this.comboBoxSortColumns.Items.AddRange(new object[] {
                                                                 "None",
                                                                 "Ascending",
                                                                 "Descending"});
         this.comboBoxSortColumns.Location = new System.Drawing.Point(110, 153);
         this.comboBoxSortColumns.Name = "comboBoxSortColumns";
         this.comboBoxSortColumns.Size = new System.Drawing.Size(212, 21);
         this.comboBoxSortColumns.TabIndex = 32;
         // 
         // labelSortColumns
         // 
         this.labelSortColumns.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelSortColumns.Location = new System.Drawing.Point(8, 156);
         this.labelSortColumns.Name = "labelSortColumns";
         this.labelSortColumns.Size = new System.Drawing.Size(80, 15);
         this.labelSortColumns.TabIndex = 31;
         this.labelSortColumns.Text = "Sort columns :";
         // 
         // checkBoxBannersSecondStageShowLabels
         // 
         this.checkBoxBannersSecondStageShowLabels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxBannersSecondStageShowLabels.Location = new System.Drawing.Point(174, 42);
         this.checkBoxBannersSecondStageShowLabels.Name = "checkBoxBannersSecondStageShowLabels";
         this.checkBoxBannersSecondStageShowLabels.Size = new System.Drawing.Size(86, 19);
         this.checkBoxBannersSecondStageShowLabels.TabIndex = 30;
         this.checkBoxBannersSecondStageShowLabels.Text = "Show labels";
         // 
         // checkBoxBannersFirstStageShowLabels
         // 
         this.checkBoxBannersFirstStageShowLabels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxBannersFirstStageShowLabels.Location = new System.Drawing.Point(174, 17);
         this.checkBoxBannersFirstStageShowLabels.Name = "checkBoxBannersFirstStageShowLabels";
         this.checkBoxBannersFirstStageShowLabels.Size = new System.Drawing.Size(86, 19);
         this.checkBoxBannersFirstStageShowLabels.TabIndex = 29;
         this.checkBoxBannersFirstStageShowLabels.Text = "Show labels";
         // 
         // label2
         // 
         this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label2.Location = new System.Drawing.Point(225, 114);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(18, 15);
         this.label2.TabIndex = 28;
         this.label2.Text = "H :";
         // 
         // comboBoxColumnsHJustify
         // 
         this.comboBoxColumnsHJustify.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxColumnsHJustify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxColumnsHJustify.ItemHeight = 13;
         this.comboBoxColumnsHJustify.Items.AddRange(new object[] {
                                                                     "Left",
                                                                     "Center",
                                                                     "Right"});
         this.comboBoxColumnsHJustify.Location = new System.Drawing.Point(243, 111);
         this.comboBoxColumnsHJustify.Name = "comboBoxColumnsHJustify";
         this.comboBoxColumnsHJustify.Size = new System.Drawing.Size(79, 19);
         this.comboBoxColumnsHJustify.TabIndex = 27;
         // 
         // label1
         // 
         this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label1.Location = new System.Drawing.Point(110, 114);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(18, 15);
         this.label1.TabIndex = 26;
         this.label1.Text = "V :";
         // 
         // comboBoxColumnsVJustify
         // 
         this.comboBoxColumnsVJustify.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxColumnsVJustify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxColumnsVJustify.ItemHeight = 13;
         this.comboBoxColumnsVJustify.Items.AddRange(new object[] {
                                                                     "Top",
                                                                     "Middle",
                                                                     "Bottom"});
         this.comboBoxColumnsVJustify.Location = new System.Drawing.Point(128, 111);
         this.comboBoxColumnsVJustify.Name = "comboBoxColumnsVJustify";
         this.comboBoxColumnsVJustify.Size = new System.Drawing.Size(79, 19);
         this.comboBoxColumnsVJustify.TabIndex = 25;
         // 
         // labelColumnJustify
         // 
         this.labelColumnJustify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelColumnJustify.Location = new System.Drawing.Point(8, 114);
         this.labelColumnJustify.Name = "labelColumnJustify";
         this.labelColumnJustify.Size = new System.Drawing.Size(50, 15);
         this.labelColumnJustify.TabIndex = 24;
         this.labelColumnJustify.Text = "Justify :";
         // 
         // checkBoxBannersDisplayEmpty
         // 
         this.checkBoxBannersDisplayEmpty.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxBannersDisplayEmpty.Checked = true;
         this.checkBoxBannersDisplayEmpty.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxBannersDisplayEmpty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxBannersDisplayEmpty.Location = new System.Drawing.Point(8, 135);
         this.checkBoxBannersDisplayEmpty.Name = "checkBoxBannersDisplayEmpty";
         this.checkBoxBannersDisplayEmpty.Size = new System.Drawing.Size(314, 19);
         this.checkBoxBannersDisplayEmpty.TabIndex = 23;
         this.checkBoxBannersDisplayEmpty.Text = "Display empty columns";
         // 
         // label7
         // 
         this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label7.Location = new System.Drawing.Point(8, 91);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(90, 14);
         this.label7.TabIndex = 22;
         this.label7.Text = "Cells separator :";
         // 
         // comboBoxBannersCellsSeparator
         // 
         this.comboBoxBannersCellsSeparator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxBannersCellsSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxBannersCellsSeparator.ItemHeight = 13;
         this.comboBoxBannersCellsSeparator.Items.AddRange(new object[] {
                                                                           "0",
                                                                           "1",
                                                                           "2"});
         this.comboBoxBannersCellsSeparator.Location = new System.Drawing.Point(110, 88);
         this.comboBoxBannersCellsSeparator.Name = "comboBoxBannersCellsSeparator";
         this.comboBoxBannersCellsSeparator.Size = new System.Drawing.Size(212, 19);
         this.comboBoxBannersCellsSeparator.TabIndex = 21;
         // 
         // comboBoxBannersExternalBorder
         // 
         this.comboBoxBannersExternalBorder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxBannersExternalBorder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxBannersExternalBorder.ItemHeight = 13;
         this.comboBoxBannersExternalBorder.Items.AddRange(new object[] {
                                                                           "0",
                                                                           "1",
                                                                           "2"});
         this.comboBoxBannersExternalBorder.Location = new System.Drawing.Point(110, 65);
         this.comboBoxBannersExternalBorder.Name = "comboBoxBannersExternalBorder";
         this.comboBoxBannersExternalBorder.Size = new System.Drawing.Size(212, 19);
         this.comboBoxBannersExternalBorder.TabIndex = 20;
         // 
         // label8
         // 
         this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label8.Location = new System.Drawing.Point(8, 68);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(91, 14);
         this.label8.TabIndex = 19;
         this.label8.Text = "External border :";
         // 
         // buttonBannersSecondStageStyle
         // 
         this.buttonBannersSecondStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.buttonBannersSecondStageStyle.Location = new System.Drawing.Point(263, 40);
         this.buttonBannersSecondStageStyle.Name = "buttonBannersSecondStageStyle";
         this.buttonBannersSecondStageStyle.Size = new System.Drawing.Size(57, 22);
         this.buttonBannersSecondStageStyle.TabIndex = 18;
         this.buttonBannersSecondStageStyle.Text = "Style";
         // 
         // checkBoxBannersSecondStageVisible
         // 
         this.checkBoxBannersSecondStageVisible.Checked = true;
         this.checkBoxBannersSecondStageVisible.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxBannersSecondStageVisible.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxBannersSecondStageVisible.Location = new System.Drawing.Point(111, 42);
         this.checkBoxBannersSecondStageVisible.Name = "checkBoxBannersSecondStageVisible";
         this.checkBoxBannersSecondStageVisible.Size = new System.Drawing.Size(63, 19);
         this.checkBoxBannersSecondStageVisible.TabIndex = 17;
         this.checkBoxBannersSecondStageVisible.Text = "Visible";
         // 
         // checkBoxBannersFirstStageVisible
         // 
         this.checkBoxBannersFirstStageVisible.Checked = true;
         this.checkBoxBannersFirstStageVisible.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxBannersFirstStageVisible.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxBannersFirstStageVisible.Location = new System.Drawing.Point(111, 17);
         this.checkBoxBannersFirstStageVisible.Name = "checkBoxBannersFirstStageVisible";
         this.checkBoxBannersFirstStageVisible.Size = new System.Drawing.Size(63, 19);
         this.checkBoxBannersFirstStageVisible.TabIndex = 16;
         this.checkBoxBannersFirstStageVisible.Text = "Visible";
         // 
         // buttonBannersFirstStageStyle
         // 
         this.buttonBannersFirstStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.buttonBannersFirstStageStyle.Location = new System.Drawing.Point(263, 15);
         this.buttonBannersFirstStageStyle.Name = "buttonBannersFirstStageStyle";
         this.buttonBannersFirstStageStyle.Size = new System.Drawing.Size(57, 22);
         this.buttonBannersFirstStageStyle.TabIndex = 15;
         this.buttonBannersFirstStageStyle.Text = "Style";
         // 
         // label9
         // 
         this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label9.Location = new System.Drawing.Point(8, 44);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(88, 14);
         this.label9.TabIndex = 14;
         this.label9.Text = "2nd stage style :";
         // 
         // labelBannersFirstStageStyle
         // 
         this.labelBannersFirstStageStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.labelBannersFirstStageStyle.Location = new System.Drawing.Point(8, 19);
         this.labelBannersFirstStageStyle.Name = "labelBannersFirstStageStyle";
         this.labelBannersFirstStageStyle.Size = new System.Drawing.Size(83, 14);
         this.labelBannersFirstStageStyle.TabIndex = 13;
         this.labelBannersFirstStageStyle.Text = "1st stage style :";
         // 
         // groupBox3
         // 
         this.groupBox3.Controls.Add(this.radioButtonCountsTestNone);
         this.groupBox3.Controls.Add(this.checkBoxCountsTestCompareProportionsToTotal);
         this.groupBox3.Controls.Add(this.radioButtonCountsTestProportions);
         this.groupBox3.Controls.Add(this.label3);
         this.groupBox3.Controls.Add(this.radioButtonCountsTestChi2);
         this.groupBox3.Controls.Add(this.sdbucCellContentCfgND);
         this.groupBox3.Controls.Add(this.buttonNormalDataStyle);
         this.groupBox3.Controls.Add(this.checkBoxNormalDataVisible);
         this.groupBox3.Location = new System.Drawing.Point(1, 378);
         this.groupBox3.Name = "groupBox3";
         this.groupBox3.Size = new System.Drawing.Size(330, 218);
         this.groupBox3.TabIndex = 3;
         this.groupBox3.TabStop = false;
         this.groupBox3.Text = "Counts";
         // 
         // radioButtonCountsTestNone
         // 
         this.radioButtonCountsTestNone.Checked = true;
         this.radioButtonCountsTestNone.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.radioButtonCountsTestNone.Location = new System.Drawing.Point(59, 18);
         this.radioButtonCountsTestNone.Name = "radioButtonCountsTestNone";
         this.radioButtonCountsTestNone.Size = new System.Drawing.Size(56, 19);
         this.radioButtonCountsTestNone.TabIndex = 9;
         this.radioButtonCountsTestNone.TabStop = true;
         this.radioButtonCountsTestNone.Text = "None";
         // 
         // checkBoxCountsTestCompareProportionsToTotal
         // 
         this.checkBoxCountsTestCompareProportionsToTotal.Enabled = false;
         this.checkBoxCountsTestCompareProportionsToTotal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxCountsTestCompareProportionsToTotal.Location = new System.Drawing.Point(145, 37);
         this.checkBoxCountsTestCompareProportionsToTotal.Name = "checkBoxCountsTestCompareProportionsToTotal";
         this.checkBoxCountsTestCompareProportionsToTotal.Size = new System.Drawing.Size(109, 19);
         this.checkBoxCountsTestCompareProportionsToTotal.TabIndex = 8;
         this.checkBoxCountsTestCompareProportionsToTotal.Text = "Compare to total";
         // 
         // radioButtonCountsTestProportions
         // 
         this.radioButtonCountsTestProportions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.radioButtonCountsTestProportions.Location = new System.Drawing.Point(59, 37);
         this.radioButtonCountsTestProportions.Name = "radioButtonCountsTestProportions";
         this.radioButtonCountsTestProportions.Size = new System.Drawing.Size(82, 19);
         this.radioButtonCountsTestProportions.TabIndex = 7;
         this.radioButtonCountsTestProportions.Text = "Proportions";
         // 
         // label3
         // 
         this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.label3.Location = new System.Drawing.Point(10, 18);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(41, 19);
         this.label3.TabIndex = 6;
         this.label3.Text = "Tests :";
         // 
         // radioButtonCountsTestChi2
         // 
         this.radioButtonCountsTestChi2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.radioButtonCountsTestChi2.Location = new System.Drawing.Point(196, 18);
         this.radioButtonCountsTestChi2.Name = "radioButtonCountsTestChi2";
         this.radioButtonCountsTestChi2.Size = new System.Drawing.Size(56, 19);
         this.radioButtonCountsTestChi2.TabIndex = 5;
         this.radioButtonCountsTestChi2.Text = "Chi2";
         // 
         // sdbucCellContentCfgND
         // 
         this.sdbucCellContentCfgND.BackColor = System.Drawing.SystemColors.Window;
         this.sdbucCellContentCfgND.Cfg = null;
         this.sdbucCellContentCfgND.Location = new System.Drawing.Point(10, 57);
         this.sdbucCellContentCfgND.Name = "sdbucCellContentCfgND";
         this.sdbucCellContentCfgND.selectedIndex = -1;
         this.sdbucCellContentCfgND.Size = new System.Drawing.Size(310, 125);
         this.sdbucCellContentCfgND.TabIndex = 4;
         // 
         // buttonNormalDataStyle
         // 
         this.buttonNormalDataStyle.Enabled = false;
         this.buttonNormalDataStyle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.buttonNormalDataStyle.Location = new System.Drawing.Point(263, 187);
         this.buttonNormalDataStyle.Name = "buttonNormalDataStyle";
         this.buttonNormalDataStyle.Size = new System.Drawing.Size(57, 22);
         this.buttonNormalDataStyle.TabIndex = 3;
         this.buttonNormalDataStyle.Text = "Style";
         // 
         // checkBoxNormalDataVisible
         // 
         this.checkBoxNormalDataVisible.Enabled = false;
         this.checkBoxNormalDataVisible.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.checkBoxNormalDataVisible.Location = new System.Drawing.Point(10, 189);
         this.checkBoxNormalDataVisible.Name = "checkBoxNormalDataVisible";
         this.checkBoxNormalDataVisible.Size = new System.Drawing.Size(63, 19);
         this.checkBoxNormalDataVisible.TabIndex = 1;
         this.checkBoxNormalDataVisible.Text = "Visible";
         // 
         // SDBSettingsPanel
         // 
         this.Controls.Add(this.groupBoxBanners);
         this.Controls.Add(this.groupBoxStubs);
         this.Controls.Add(this.groupBox3);
         this.Name = "SDBSettingsPanel";
         this.Size = new System.Drawing.Size(336, 600);
         this.groupBoxStubs.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineIndent)).EndInit();
         this.groupBoxBanners.ResumeLayout(false);
         this.groupBox3.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion
   }
}
