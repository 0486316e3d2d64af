namespace Sytaria.Study
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sytaria.Functions;
	using Sytaria.Utils;
	using Sytaria.Misc;

    /// <summary>
    /// Description résumée de FChooseVariableFunction.
    /// </summary>
    public class FChooseVariableFunction : SDBListView.SDBListViewButtonEditorDlg
	{
        private System.Windows.Forms.Label labelAvailableFunctions;
        private SDBVariable m_variable;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ListView listViewFunctions;
		private System.Windows.Forms.ColumnHeader columnHeaderFunctionsCH1;
		private System.Windows.Forms.ColumnHeader columnHeaderFunctionsCH2;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.Container components;

        public FChooseVariableFunction()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FChooseVariableFunction));
			this.labelAvailableFunctions = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.listViewFunctions = new System.Windows.Forms.ListView();
			this.columnHeaderFunctionsCH1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFunctionsCH2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// labelAvailableFunctions
			// 
			resources.ApplyResources(this.labelAvailableFunctions, "labelAvailableFunctions");
			this.labelAvailableFunctions.Name = "labelAvailableFunctions";
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// listViewFunctions
			// 
			resources.ApplyResources(this.listViewFunctions, "listViewFunctions");
			this.listViewFunctions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeaderFunctionsCH1,
																								this.columnHeaderFunctionsCH2});
			this.listViewFunctions.FullRowSelect = true;
			this.listViewFunctions.MultiSelect = false;
			this.listViewFunctions.Name = "listViewFunctions";
			this.listViewFunctions.UseCompatibleStateImageBehavior = false;
			this.listViewFunctions.View = System.Windows.Forms.View.Details;
			this.listViewFunctions.DoubleClick += new System.EventHandler(this.listViewFunctions_DoubleClick);
			// 
			// columnHeaderFunctionsCH1
			// 
			resources.ApplyResources(this.columnHeaderFunctionsCH1, "columnHeaderFunctionsCH1");
			// 
			// columnHeaderFunctionsCH2
			// 
			resources.ApplyResources(this.columnHeaderFunctionsCH2, "columnHeaderFunctionsCH2");
			// 
			// FChooseVariableFunction
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.listViewFunctions);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelAvailableFunctions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FChooseVariableFunction";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FChooseVariableFunction_Load);
			this.ResumeLayout(false);

		}
        #endregion

		public override DialogResult Display( object v )
		{
			// The caller must pass an SDBListViewItemWrapper whose data is an SDBVariable; any
			// other object fails the cast before the dialog opens.
			m_variable = (SDBVariable)((SDBListView.SDBListViewItemWrapper)v).data;
			return ShowDialog();
		}

		private void FChooseVariableFunction_Load(object sender, System.EventArgs e)
		{
			// Clearing first keeps a second Load from listing the functions twice.
			listViewFunctions.Items.Clear();
		    try
		    {
                string r=null;
                // The catalogue of functions is an XML document kept as the "Data" string of the
                // embedded functions resource; each child of the root is one candidate function.
                System.Resources.ResourceManager m = new System.Resources.ResourceManager("Sytaria.Resources.functions",System.Reflection.Assembly.GetExecutingAssembly());
                if(m!=null) r=m.GetString("Data");
                System.Xml.XmlDocument xdoc=new System.Xml.XmlDocument();
                // If the resource or its "Data" entry is missing, LoadXml fails and the catch
                // below leaves the list empty.
                xdoc.LoadXml(r);
								
                foreach(System.Xml.XmlNode node in xdoc.DocumentElement.ChildNodes)
                {
                    // Each node's "type" is read as an integer and cast to EFunctionType, so the
                    // resource numbers must match the enum values.
                    EFunctionType t = (EFunctionType)SDBXmlReader.GetInt(node,"type");

                    // Import functions are offered only when the study has at least one import
                    // link.
                    if(t==EFunctionType.IMPORT || t==EFunctionType.IMPORTCSV)
                        if(m_variable.study.ImportLinks.Count==0)
                            continue;

                    // Exigence : pas de recodage (gégetext) pour "texte" ou "numérique"
                    if (t == EFunctionType.RECOD)
                    {
                        // For a base variable none of these recoding tests apply, so recoding
                        // stays in the list.
                        if (m_variable.type != EVariableType.BASE)
                        {
                            // A variable with no label set, or a numeric or text variable, never
                            // gets recoding.
                            if (m_variable.labels == "" || m_variable.type == EVariableType.NUMERIC || m_variable.type == EVariableType.TEXT)
                                continue;
                            else
                            {
                                try
                                {
                                    // If the label set cannot be fetched, recoding is left out; a
                                    // label whose values do not parse as an integer does not
                                    // exclude it, since that exception is swallowed.
                                    SDBLabels lar = m_variable.study.GetLabels(m_variable.labels);
                                    foreach (SDBLabel label in lar)
                                    {
                                        try
                                        {
                                            int.Parse(label.values);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    // Each empty statement after an if means "keep"; only the else branch skips
                    // the function. Here arithmetic is kept only for numeric or simple variables.
                    if(t==EFunctionType.ARITHM)
                        if(m_variable.type==EVariableType.NUMERIC || m_variable.type==EVariableType.SIMPLE);
                        else continue;

                    // Exigence : la variable doit être multiple
                    if (t == EFunctionType.LOGIC)
                        if (m_variable.type != EVariableType.MULTIPLE) continue;

                    // Exigence : le nombre de réponses doit être inférieur à 2
                    if (t == EFunctionType.NBRESP)
                        if (m_variable.type != EVariableType.SIMPLE) continue;
                    
                    // A dimension of 1 or less counts as a single variable; 0 also passes these
                    // tests.
                    if (t == EFunctionType.NBVAL)
                        if (m_variable.dimension <= 1 && m_variable.type == EVariableType.SIMPLE) ;
                        else continue;
              
                    // Exigence : le variable doit être de type simple ou numérique ou multiple
                    if (t == EFunctionType.SUMVAL)
                        if (m_variable.dimension <= 1 && (m_variable.type == EVariableType.SIMPLE ||
                            m_variable.type == EVariableType.NUMERIC || m_variable.type == EVariableType.MULTIPLE)) ;
                        else continue;
                 
                    // Exigence : la variable doit exister et être de type multiple avec au moins 2 réponses
                    if (t == EFunctionType.DICHO1)
                        if (m_variable.dimension >= 2 && m_variable.type == EVariableType.SIMPLE) ;
                        else continue;
                 
                    // Exigence : la variable doit exister et être de type simple avec au moins 2 valeurs
                    if (t == EFunctionType.DICHO2)
                        if (m_variable.dimension <= 1 && m_variable.type == EVariableType.MULTIPLE) ;
                        else continue;

                    // Exigence : la question doit exister, être de type simple et le niveau nommé
					if (t == EFunctionType.GETLEV)
						if (m_variable.type == EVariableType.SIMPLE && m_variable.study.hasLevels);
						else continue;
					
                    // Exigence : la question doit exister et
                    // Si la variable est une question à plusieurs variables
                    // - être de type multiple et exister dans un niveau nommé
                    // Si la variable est une question à plusieurs questions
                    // - être de type simple et exister dans un niveau nommé 
                    if (t == EFunctionType.NBLEV)
						if (m_variable.type == EVariableType.SIMPLE && m_variable.study.hasLevels);
						else continue;

                    // Vérifie si la variable peut etre liée à un variable existante (n'importe laquelle)
                    // - chercher s'il y a des variables non vides dont le parent de la question correspond au parent de la variable en cours et soit:
                    // - SOMMLEV: être de type multiple
                    // - SOMMLEV: être de type simple et être dans un niveau nommé
                    // - SOMMLEV: être de type numérique
                    if (t == EFunctionType.SUMLEV)
                        if (m_variable.type == EVariableType.SIMPLE || m_variable.type == EVariableType.NUMERIC || m_variable.type == EVariableType.MULTIPLE) ;
                        else continue;

                    // Exigence : si la variable est simple, il faut des niveaux
                    if (t == EFunctionType.SUMLEV)
                        if (m_variable.study.hasLevels) ;
                        else continue;

                    // Exigence: ne pas permettre le rang si l'hisotgramme via variable
                    if (t == EFunctionType.RANK || t == EFunctionType.RANKNF)
                        if (m_variable.type == EVariableType.SIMPLE) ;
                        else continue;

					// Constants and tables are refused only for base variables.
					if (t == EFunctionType.CONST)
						if (m_variable.type != EVariableType.BASE);
						else continue;

					if (t == EFunctionType.TABLE)
						if (m_variable.type != EVariableType.BASE);
						else continue;
                    
					// Exigence : la variable doit être au moins de dimension 2 et ne doit pas être de type base
					if (t == EFunctionType.CONCAT)
						if (m_variable.dimension >= 2 && m_variable.type != EVariableType.BASE);
						else continue;
                    
					// Exigence : la variable est nde type simple sauf si une variable labelisée est associée à l'étude en cours
					if (t == EFunctionType.MIN || t == EFunctionType.MAX)
						if (m_variable.study.hasLevels)
						{
							// With levels, only the type matters for MIN and MAX; without levels,
							// the variable must also have a dimension of at most 1.
							if (m_variable.type != EVariableType.SIMPLE)
								continue;
						}
						else
						{
							if (m_variable.dimension > 1)
								continue;
							if (m_variable.type != EVariableType.SIMPLE)
								continue;
						}
                    
					// Conversion is kept for every type except multiple and numeric.
					if (t == EFunctionType.CONV)
						if (m_variable.type != EVariableType.MULTIPLE && m_variable.type != EVariableType.NUMERIC);
						else continue;
                    
					if (t == EFunctionType.CURDATE)
						if (m_variable.type == EVariableType.TEXT); 
						else continue;
                    
					if (t == EFunctionType.CURTIME)
						if (m_variable.type == EVariableType.TEXT);
						else continue;
                    
					if (t == EFunctionType.YEAR)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                     
					if (t == EFunctionType.MONTH)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.QUARTER)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.DAYWEEK)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.DAYYEAR)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.WEEK)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.DIFFTIME)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
                    
					if (t == EFunctionType.ADDTIME)
						if (m_variable.type == EVariableType.TEXT);
						else continue;
                    
                    // Exigence : la variable doit être de type texte de dimension 1
                    if (t == EFunctionType.CHAIN)
                        if (m_variable.type == EVariableType.TEXT && m_variable.dimension <= 1) ;
                        else continue;

                    // Exigence : la variable ne doit pas etre de type numérique ou simple
                    if (t == EFunctionType.SUBSTR)
                        if (m_variable.type == EVariableType.TEXT) ;
                        else continue;
                    
					// Exigence : la variable doit être de type simple
					if (t == EFunctionType.POSSTR)
						if (m_variable.type == EVariableType.SIMPLE) ;
						else continue;
                    
					// Exigence : la variable doit être de type simple
					if (t == EFunctionType.TMUTS)
						if (m_variable.type == EVariableType.SIMPLE);
						else continue;
               
                    // After the type and dimension rules, a function must still be in the allowed
                    // set; this check runs last, so it can only remove entries.
                    if (!SDBAllowedFunctions.IsAllowed(t)) continue;

					string name = SDBXmlReader.GetString(node,"name");
					string title = SDBXmlReader.GetString(node,"title");

					// The name goes in the first column and the title in the second; the tag keeps
					// the enum value that OK hands to SetFunction.
					ListViewItem l = listViewFunctions.Items.Add(name);	
					l.SubItems.Add( title );
					l.Tag = t;
				}
			
				// Selecting the first row throws when every function was filtered out; the catch
				// then logs it and the dialog shows an empty list.
				listViewFunctions.Items[0].Selected = true;
		    }
		    catch(Exception ex)
		    {
                Logger.Error(ex.ToString(),"C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Study\\FChooseVariableFunction.cs","FChooseVariableFunction_Load",313);
		    }

		}

		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel rolls back the pending changes on the variable before closing.
			m_variable.Rollback();
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, OK leaves the dialog open and the variable unchanged.
			if(listViewFunctions.SelectedIndices.Count>0)
			{
				ListViewItem lvi = listViewFunctions.SelectedItems[0];				
				m_variable.SetFunction( (EFunctionType)lvi.Tag);
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void listViewFunctions_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click takes the same path as OK, so the selected row becomes the variable's
			// function.
			ButtonOK_Click(sender, e);
		}


	}
}
