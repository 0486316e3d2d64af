using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;
using Logger = Sytaria.Utils.Logger;


namespace Sytaria.Export
{
	using String = System.String;


	/// <summary> Une requête d'export. Gère les imports ( en mode texte uniquement).
	/// <remarks>Utilise un pattern Command pour la gestion des exports.</remarks></summary>
	public class SDBExportRequest : SDBCollection, IRunningThread
	{
		#region Membres

		SDBStudy					m_study;
		DateTime					m_date = DateTime.Now;
		string						m_title = "";
		ArrayList					m_universe = new ArrayList();
		/// <summary>
		/// A new request targets the default data kind until a target is loaded or set.
		/// </summary>
		SDBExportTargetData			m_targetData = new SDBExportSytaRiaData();
		ArrayList					m_variables = new ArrayList();

		string						m_copyTitle;
		ArrayList					m_copyUniverse = new ArrayList();
		ArrayList					m_copyVariables = new ArrayList();

		ArrayList					m_dataFile = new ArrayList();
		int							m_processed;
		int							m_iteration = -1;
		ArrayList					m_writers = new ArrayList();

		bool						m_started;
		bool						m_running;
		bool						m_canceled;

		SDBVariable[]				m_base;
		#endregion

		#region Propriétés

		public SDBStudy study
		{
			get
			{
				return m_study;
			}
		}

		public DateTime date
		{
			get
			{
				return m_date;
			}
			set
			{
				m_date = value;
			}
		}

		public string title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		public ArrayList universe
		{
			get
			{
				return m_universe;
			}
		}

		public SDBExportTargetData targetData
		{
			get
			{
				return m_targetData;
			}
			set
			{
				m_targetData = value;
			}
		}

		public ArrayList variables
		{
			get
			{
				return m_variables;
			}
		}
		#endregion

		#region Constructeurs

		/// <summary> Constructeur par défaut. </summary>
		public SDBExportRequest( SDBStudy study) : base()
		{
			m_study = study;
			m_date = DateTime.Now;
		}
		#endregion

		#region Overrides d'éléments SDBCollection

		/// <summary> Le nb d'éléments dans la collection. </summary> 
		protected override int GetCount()
		{
			// Two columns carry data: 0 is the date as a short string, 1 the title; others read as
			// null, and only the title is writable.
			return 3;
		}

		/// <summary> La valeur par index... </summary>
		protected override object GetValue( int index)
		{
			switch( index)
			{
				case 0:
					return m_date.ToShortDateString();
				case 1:
					return m_title;
					default:
					return null;
			}
		}

		/// <summary> La valeur par index... </summary>
		protected override void SetValue( int index, object value)
		{
			switch( index)
			{
				case 1:
					m_title = (string) value;
					break;
			}
		}

		public override void StartTransaction()
		{
			if( ! inTransaction)
			{
				// Nested calls are ignored so the first snapshot stays the rollback point.
				m_copyTitle = m_title;
				m_copyUniverse.Clear();
				m_copyUniverse.InsertRange( 0, m_universe);

				if( m_targetData != null)
					m_targetData.StartTransaction();

				m_copyVariables.Clear();
				// The list snapshot holds the same variable objects, each snapshotting its own
				// state for rollback.
				foreach( SDBExportRequestVariable var in m_variables)
				{
					var.StartTransaction();
					m_copyVariables.Add( var);
				}

				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if( inTransaction)
			{
				// Universe and title copies are left as they are; they are overwritten at the next
				// transaction start.
				m_copyVariables.Clear();
				if( m_targetData != null)
					m_targetData.Commit();
				inTransaction = false;
			}

		}

		public override void Rollback()
		{
			if( inTransaction)
			{
				m_title = m_copyTitle;
				m_universe.Clear();
				m_universe.InsertRange( 0, m_copyUniverse);
				if( m_targetData != null)
					m_targetData.Rollback();

				// The list order and membership are restored, and each variable restores its own
				// fields.
				m_variables.Clear();
				foreach( SDBExportRequestVariable	var in m_copyVariables)
				{
					var.Rollback();
					m_variables.Add( var);
				}

				inTransaction = false;
			}
		}
		#endregion

		/// <summary> Clone la requête et la target. </summary>
		public SDBExportRequest Clone()
		{
			SDBExportRequest	clone = new SDBExportRequest( m_study);

			clone.title = m_title;

			foreach( String oneUniverse in m_universe)
				clone.universe.Add( oneUniverse);

			if( m_targetData != null)
				clone.targetData = m_targetData.Clone();

			foreach( SDBExportRequestVariable var in m_variables)
				clone.variables.Add( var.Clone( clone));

			return clone;
		}

		#region SDBSerializable

		/// <summary> Ecrit en XML. </summary>
		public void ToXML( XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement( "exportRequest");

			xmlWriter.WriteAttributeString( "date", m_date.ToShortDateString());
			xmlWriter.WriteAttributeString( "title", m_title);
			xmlWriter.WriteStartElement( "universes");
			foreach( String universe in m_universe)
			{
				xmlWriter.WriteStartElement( "universe");
				xmlWriter.WriteAttributeString( "universe", universe);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			if( m_targetData != null)
				m_targetData.ToXML( xmlWriter);

			xmlWriter.WriteStartElement( "exportVariables");
			foreach( SDBExportRequestVariable v in m_variables)
				v.ToXML( xmlWriter);
			xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
		}

		/// <summary> Charge depuis un noeud xml. </summary>
		public void Load( XmlNode xmlExportRequest)
		{
			// The date is saved as a short date string, so any time part is lost on reload.
			m_date = SDBXmlReader.GetShortDate( xmlExportRequest, "date");
			m_title = SDBXmlReader.GetString( xmlExportRequest, "title");

			foreach( XmlNode xmlChild in xmlExportRequest.ChildNodes)
			{
				switch( xmlChild.Name)
				{
				case "exportVariables":
					// Loaded variables are appended, so loading into a non-empty request keeps the
					// earlier ones.
					LoadExportVariables( xmlChild);
					break;

				case "universes":
					LoadUniverses( xmlChild);
					break;

				case "target":
					LoadTarget( xmlChild);
					break;
				}
			}
		}

		/// <summary> Charge les variables d'export depuis un noeud xml. </summary>
		protected void LoadExportVariables( XmlNode xmlExportVariables)
		{
			foreach( XmlNode xmlVar in xmlExportVariables.ChildNodes)
			{
				SDBExportRequestVariable variable = new SDBExportRequestVariable( this, null);
				variable.Load( xmlVar);
				m_variables.Add( variable);
			}
		}

		/// <summary> Charge les univers du fichier xml. </summary>
		protected void LoadUniverses(XmlNode xmlUniverses)
		{
			m_universe.Clear();
			foreach( XmlNode subNode in xmlUniverses)
			{
					m_universe.Add( SDBXmlReader.GetString( subNode, "universe"));
			}
		}

		protected void LoadTarget( XmlNode xmlTarget)
		{
			// The target is replaced by whatever kind the node describes.
			m_targetData = SDBExportTargetData.Load( xmlTarget);
		}
		#endregion

		#region Gestion des variables

		/// <summary> Ajoute une variable à la requête d'export. </summary>
		public SDBExportRequestVariable AddVariable( int index, string name, int occurence)
		{
			SDBExportRequestVariable variable = new SDBExportRequestVariable( this, null);

			variable.name = name;
			variable.occurence = occurence;
			m_variables.Insert( index, variable);

			return variable;
		}

		/// <summary> Supprime une variable. </summary>  
		public bool RemoveVariable( SDBExportRequestVariable variable)
		{
			m_variables.Remove( variable);

			return true;
		}

		/// <summary> Insère un tableau de variables à la position indiquée. </summary>
		public void InsertVariables( int index, ArrayList variables)
		{
			try
			{
				for( int i = 0; i < variables.Count; i++)
				{
					SDBVariable v = (SDBVariable)variables[i];
					// The first variable overwrites the entry already at index; the rest are
					// inserted after it, keeping the order.
					if( i == 0)
					{
						SDBExportRequestVariable	var = (SDBExportRequestVariable)m_variables[index];
						var.name = v.name;
						var.occurence = v.occurence;
					}
					else
						AddVariable( index + i, v.name, v.occurence);
				}
			}
			catch( System.Exception ex)
			{
				// Errors, such as an index out of range, are logged and the insert stops partway
				// with earlier items kept.
				Logger.Error( ex.ToString());
			}
		}
		#endregion

		/// <summary> Indique si l'on doit affiche ou pas le niveau indiqué.
		/// Cette méthode est utile pour l'export des niveaux hauts d'une étude.
		/// </summary>
		public bool Display( int level)
		{
			// Levels are 1-based while the base array is 0-based; Check must run first to build
			// m_base.
			SDBVariable		var = m_base[ level - 1];

			// Records whose level base is answered NA are skipped; a missing or non-base universe
			// shows all.
			if( var != null && var.NA)
				return false;
			return true;
		}

		/// <summary> Vérifie la requête. </summary>
		public bool Check( bool checkStudy)
		{
			if( checkStudy)
			{
				m_study.CheckVariables( true);
				if( m_study.errors.Count > 0)
				{
					SDBMessages.DisplayError( m_study.title, "Study.Errors.HasErrors", null);
					return false;
				}
			}

				// vérifie si les variables existent...
			foreach( SDBExportRequestVariable var in variables)
			{
				if( var.variable == null)
				{
					SDBMessages.DisplayError( m_study.title, "ExportRequest.VariableNotFound",
						var.name);
					return false;
				}
			}

			// on rajoute des bases vides s'il manque des niveaux.
			for( int i = m_universe.Count - 1; i < m_study.levels; i++)
				m_universe.Add( "");

			// base active.
			m_base = new SDBVariable[ m_universe.Count];

			for( int i = 0; i < m_universe.Count; i++)
			{
				m_base[ i] = m_study.GetVariable( (string)m_universe[ i]);
				// Only BASE-type variables act as level filters; any other name is ignored.
				if( m_base[ i] != null && m_base[ i].type != EVariableType.BASE)
					m_base[ i] = null;
			}

			return true;
		}

		/// <summary> Crée le ou les fichier(s) temporaire(s) de la requête et l'affiche à l'aide
		/// de l'afficheur intégré. </summary>
		public void Execute(ArrayList dataFile)
		{
			// liste des lignes.
			m_dataFile = dataFile;

			m_canceled = false;
			m_started = false;
			m_running = false;
			m_processed = 0;
			FRequestExecutionDlg	dlg = new FRequestExecutionDlg( this, "");
			// exécute la requête
			dlg.ShowDialog();
		}

		/// <summary> Echange deux variables dans la collection m_variables. </summary>
		public int Swap( int i, int j)
		{
			// Out-of-range indices leave the list unchanged and return the first index as the
			// current position.
			if( i < 0 || i >= variables.Count || j < 0 || j >= variables.Count)
				return i;

			SDBExportRequestVariable first, second;
			first = variables[i] as SDBExportRequestVariable;
			second = variables[j] as SDBExportRequestVariable;
			variables[j] = first;
			variables[i] = second;

			return j;
		}

		/// <summary> IRunningThread, indique l'itération en cours. </summary>
		public int Iteration()
		{
			return m_iteration;
		}

		/// <summary> IRunningThread, indique le nb d'enregistrements traités. </summary>
		public int Processed()
		{
			return m_processed;
		}

		/// <summary> IRunningThread, indique si l'export a été annulé. </summary>
		public bool IsCanceled()
		{
			return m_canceled;
		}
		/// <summary> IRunningThread, indique si l'export a commencé. </summary>
		public bool Started()
		{
			return m_started;
		}
		/// <summary> IRunningThread, indique si l'export est en cours. </summary>
		public bool Running()
		{
			return m_running;
		}
		/// <summary> IRunningThread, annule l'export. </summary>
		public void Canceled()
		{
			m_canceled = true;
		}

		/// <summary> Affiche les lignes de la requête. </summary>
		public void Execute( IList<SDBLevelsTreeNode> lines, TextWriter outputWriter)
		{
			try
			{
				SDBExportWriter writer = SDBExportWriterFactory.newWriter( this);

				writer.Open(outputWriter);
				foreach( SDBLevelsTreeNode lineData in lines)
				{
					// Variables are restored and NQ set before Write, since writers read values
					// and level from the study.
					lineData.RestoreVariables();
					m_study.NQ = lineData.level;
					writer.Write();
				}
			}
			catch( Exception ex)
			{
				SDBMessages.DisplayError( m_title, "ExportRequest.Failed", ex.ToString());
			}
		}

		/// <summary> Affiche les lignes de la requête. </summary>
		public void Execute()
		{
			try
			{
				m_running = true;
				m_started = true;

				// A failed check clears the running flag; the started flag stays set.
				if( ! Check( true))
				{
					m_running = false;
					return;
				}

				SDBExportWriter writer = SDBExportWriterFactory.newWriter( this);

				if( writer.Open())
				{
					// s'assure que le prg est bien dans l'état initial.
					m_study.ResetScripts();
					m_study.RunBeginScripts();

					// ouvre les liens pour l'export (ouvre les fichiers qui en ont besoin).
					m_study.OpenUsedLinks();

					foreach( String dataFileName in study.dataFiles)
					{
						SDBDataReader	m_data = null;
						
						try
						{
							m_data = SDBDataReader.GetStream( study, dataFileName, true);
							m_data.buildKeys = true;

						// remplit l'objet données en lisant le fichier
							if( m_data != null)
							{
								// Cancellation is checked after each read, so it stops within one
								// record and the file still closes.
								while( m_data.Read() && ! m_canceled)
								{
									m_processed++;
									if( Display( m_study.NQ))
										writer.Write();
								}
							}
						}
						catch( Exception)
						{
							// A failing data file is reported and the export goes on with the next
							// file.
							SDBMessages.DisplayError( m_title, "ExportRequest.Failed", dataFileName);
						}
						finally 
						{
							if( m_data != null)
								m_data.Close();
						}

						if( m_data != null)
							m_data.Close();
					}
					
					// ferme les liens utilisés qui n'ont pas d'enregistrements correspondant.
					study.CloseUsedLinks();
					
					writer.Close();
				}
				m_running = false;
			}
			catch( Exception ex)
			{
				SDBMessages.DisplayError( m_title, "ExportRequest.Failed", ex.ToString());
				m_running = false;
			}
		}
	}
}
