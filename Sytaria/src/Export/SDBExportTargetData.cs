using System.Xml;

namespace Sytaria.Export
{
	/// <summary>
	/// Define a generic class to store targets.
	/// </summary>
	public class SDBExportTargetData
	{
		/// <summary>
		/// True when the Code values must be replace by their respective labels
		/// </summary>
		bool				m_codeToLabel;
		/// <summary>
		/// Save point for the codeToLabel property
		/// </summary>
		bool				m_copyCodeToLabel;

		/// <summary>
		/// True while a transaction is open
		/// </summary>
		protected bool		m_inTransaction = false;
		protected EExportTarget	m_target;

		/// <summary>
		/// Return Export Target
		/// </summary>
		public EExportTarget target { get { return m_target; } }
		
		/// <summary>
		/// Get/Set true when thecodes must be replace by their respective labels 
		/// </summary>
		public bool codeToLabel 
		{ 
			get { return m_codeToLabel; }
			set { m_codeToLabel = value; }
		}

		/// <summary>
		/// Cosntructor
		/// </summary>
		public SDBExportTargetData()
		{
		}
		
		/// <summary>
		/// Read the XML Node which defines the target
		/// </summary>
		/// <param name="xmlTarget"></param>
		public virtual void _Load( XmlNode xmlTarget )
		{
		}

		/// <summary>
		/// Return back an instance of SDBExportTargetData according to the XmlNode "target"
		/// </summary>
		/// <param name="xmlTarget"></param>
		/// <returns></returns>
		static public SDBExportTargetData Load( XmlNode xmlTarget )
		{
			// The attribute is read as an int and narrowed to short before the enum cast, matching
			// how ToXML writes it.
			EExportTarget target = (EExportTarget) (short) Utils.SDBXmlReader.GetInt( xmlTarget, "target" );
			SDBExportTargetData targetData = null;
			switch( target )
			{
				case EExportTarget.SYTARIA:
					targetData = new SDBExportSytaRiaData();
					break;
				case EExportTarget.SPSS:
					targetData = new SDBExportSPSSData();
					break;
				case EExportTarget.COSI:
					targetData = new SDBExportCosiData();
					break;
				case EExportTarget.SPAD:
					targetData = new SDBExportSPADData();
					break;
			}
			// An unknown target number gives null and reads no other attributes.
			if ( targetData != null )
			{
				targetData.codeToLabel = Utils.SDBXmlReader.GetBool( xmlTarget, "codeToLabel" ); 
				// The common flag is read first, then the subclass reads its own attributes from
				// the same node.
				targetData._Load(xmlTarget);
			}
			return targetData;
		}

		/// <summary>
		/// Write the subset in the XML Node
		/// </summary>
		/// <param name="xmlWriter"></param>
		public virtual void _ToXML( XmlWriter xmlWriter )
		{
		}

		/// <summary>
		/// Write the subset in the XML Node
		/// </summary>
		/// <param name="writer"></param>
		public void ToXML( XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement( "target" );
			// Written as the short numeric value so Load can map it back.
			xmlWriter.WriteAttributeString ( "target", ((short) this.m_target).ToString());
			xmlWriter.WriteAttributeString ( "codeToLabel", this.m_codeToLabel ? "1" : "0");
			this._ToXML( xmlWriter );
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Virtual initialize of the (internal) transaction system. Called after data has been copied
		/// </summary>
		protected virtual void _StartTransaction()
		{
		}
		/// <summary>
		/// Initialize the transaction systeM
		/// </summary>
		public void StartTransaction()
		{
			// Nested starts are ignored, so the save point stays from the first start until commit
			// or rollback.
			if ( !m_inTransaction )
			{
				m_copyCodeToLabel = m_codeToLabel;
				_StartTransaction();
				m_inTransaction = true;
			}
		}


		/// <summary>
		/// Virtual commit of the transaction system
		/// </summary>
		protected virtual void _Commit()
		{					 
		}       
		/// <summary>
		/// Commit the modifications
		/// </summary>
		public void Commit()
		{					 
			// Commit keeps the current values and only closes the transaction; outside a
			// transaction it does nothing.
			if ( m_inTransaction )
			{			
				this._Commit();
				m_inTransaction=false;
			}
		}
		
		/// <summary>
		/// Virtual rollback of the transaction system
		/// </summary>
		public virtual void _Rollback()
		{
		}
		/// <summary>
		/// Cancel the modfications
		/// </summary>
		public void Rollback()
		{
			if ( m_inTransaction )
			{
				// Restores the common flag before the subclass restores its own fields.
				m_codeToLabel = m_copyCodeToLabel;
				_Rollback();
				m_inTransaction = false;
			}
		}

		/// <summary>
		/// The base returns null; subclasses must override to copy.
		/// </summary>
		public virtual SDBExportTargetData Clone() { return null; }
	}
}
