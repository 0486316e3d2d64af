using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Sytaria.Export;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Reports;
using Sytaria.Requests;
using Sytaria.Rectification;
using Sytaria.Rescut;
using Sytaria.Utils;

using Sytaria.Study;
using Sytaria.Topics;

namespace Sytaria.Study
{
    /// <summary>
    /// Class SDBStudy
    /// </summary>
	public class SDBStudy
	{
        // How a study is made (the mode FMain gives FNewStudyDlg): a new run or an import.
        public const int NEW_RUN = 0;
        public const int IMPORT_COSI = 1;
        public const int IMPORT_CONVERSOFT = 2;
        public const int IMPORT_SPSS = 3;
        public const int IMPORT_QUANCEPT = 4;
        public const int IMPORT_TRIPLES_XML_V11 = 5;
        public const int IMPORT_TRIPLES_TXT = 6;
        public const int IMPORT_EXCEL = 7;

        private bool m_isImage = false;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is image.
        /// </summary>
        /// <value><c>true</c> if this instance is image; otherwise, <c>false</c>.</value>
        public bool IsImage
        {
            get { return m_isImage; }
            set { m_isImage = value; }
        }

        /// <summary>
        /// The m_separator
        /// </summary>
        private string m_separator = ";";
        /// <summary>
        /// The m_delimitor
        /// </summary>
        private string m_delimitor = "";
        /// <summary>
        /// The m_escape
        /// </summary>
        private string m_escape = "\\";
        /// <summary>
        /// The m_number
        /// </summary>
        private int m_number;
        /// <summary>
        /// The m_repository
        /// </summary>
        private string m_repository;
        /// <summary>
        /// The m_last save repository
        /// </summary>
        private string m_lastSaveRepository;
        /// <summary>
        /// The m_title
        /// </summary>
        private string m_title;
        /// <summary>
        /// The m_data file type
        /// </summary>
        private EDataFileType m_dataFileType;
        /// <summary>
        /// The m_open for read only
        /// </summary>
        private bool m_openForReadOnly;
        /// <summary>
        /// The m_file lock
        /// </summary>
        private SDBFileLock m_fileLock;
        /// <summary>
        /// The m_data files
        /// </summary>
        private ArrayList m_dataFiles = new ArrayList();
        /// <summary>
        /// Used by GetPreviewLine when the given data file is empty or missing.
        /// </summary>
        private string m_defaultDataFile;
        /// <summary>
        /// The m_has levels
        /// </summary>
        private bool m_hasLevels;
        /// <summary>
        /// The m_levels
        /// </summary>
        private int m_levels;
        /// <summary>
        /// The m_na
        /// </summary>
        private string m_na;
        /// <summary>
        /// The m_total
        /// </summary>
        private string m_total;
        /// <summary>
        /// The m_preview line
        /// </summary>
        private int m_previewLine = -1;
        /// <summary>
        /// The m_variables
        /// </summary>
        private ArrayList m_variables = new ArrayList();
        /// <summary>
        /// The m_variables h t
        /// </summary>
        private Hashtable m_variablesHT = new Hashtable();
        /// <summary>
        /// The m_NQ
        /// </summary>
        private int m_NQ;
        /// <summary>
        /// The m_current line
        /// </summary>
        private int m_currentLine;
        /// <summary>
        /// The m_rank n f
        /// </summary>
        private int m_rankNF;
        /// <summary>
        /// The m_rank
        /// </summary>
        private int m_rank;
        /// <summary>
        /// Initializes a new instance of the <see cref="SDBStudy"/> class.
        /// </summary>
        public SDBStudy()
        {
            m_levels = 0;
            m_na = "";
            m_total = "";
            m_lastLinkNumber = 0;
            // Both constructors create the record-type and file-structure lists for this study.
            // Only the path constructor opens the study read-only and loads it at once.
            m_recordTypes = new SDBRecordTypesList(this);
            m_fileStructureItems = new SDBFileStructureItemsList(this);
            m_openForReadOnly = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SDBStudy"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public SDBStudy(string path)
        {
            m_levels = 0;
            m_na = "";
            m_total = "";
            m_lastLinkNumber = 0;
            m_recordTypes = new SDBRecordTypesList(this);
            m_fileStructureItems = new SDBFileStructureItemsList(this);
            m_openForReadOnly = true;
            Load(path);
        }

        /// <summary>
        /// The m_keys
        /// </summary>
        private ArrayList m_keys;
        /// <summary>
        /// The m_models
        /// </summary>
        private ArrayList m_models = new ArrayList();
        /// <summary>
        /// The m_models h t
        /// </summary>
        private Hashtable m_modelsHT = new Hashtable();
        /// <summary>
        /// The m_folders
        /// </summary>
        private ArrayList m_folders = new ArrayList();
        /// <summary>
        /// The m_labels h t
        /// </summary>
        private Hashtable m_labelsHT = new Hashtable();
        /// <summary>
        /// The m_errors
        /// </summary>
        private ArrayList m_errors = new ArrayList();
        /// <summary>
        /// The m_default model
        /// </summary>
        private SDBModel m_defaultModel;
        /// <summary>
        /// The m_record types
        /// </summary>
        private SDBRecordTypesList m_recordTypes;
        /// <summary>
        /// The m_file structure items
        /// </summary>
        private SDBFileStructureItemsList m_fileStructureItems;

        /// <summary>
        /// Gets or sets the repository.
        /// </summary>
        /// <value>The repository.</value>
        public string repository
        {
            get { return m_repository; }
            set { m_repository = value; }
        }
        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        public int number
        {
            get { return m_number; }
            set { m_number = value; }
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string title
        {
            get { return m_title; }
            set { m_title = value; }
        }
        /// <summary>
        /// Gets or sets the separator.
        /// </summary>
        /// <value>The separator.</value>
        public string separator
        {
            get { return m_separator; }
            set { m_separator = value; }
        }
        /// <summary>
        /// Gets or sets the delimitor.
        /// </summary>
        /// <value>The delimitor.</value>
        public string delimitor
        {
            get { return m_delimitor; }
            set { m_delimitor = value; }
        }
        /// <summary>
        /// Gets or sets the escape.
        /// </summary>
        /// <value>The escape.</value>
        public string escape
        {
            get { return m_escape; }
            set { m_escape = value; }
        }
        /// <summary>
        /// Gets or sets the type of the data file.
        /// </summary>
        /// <value>The type of the data file.</value>
        public EDataFileType dataFileType
        {
            get { return m_dataFileType; }
            set { m_dataFileType = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [has levels].
        /// </summary>
        /// <value><c>true</c> if [has levels]; otherwise, <c>false</c>.</value>
        public bool hasLevels
        {
            get { return m_hasLevels; }
            set { m_hasLevels = value; }
        }
        /// <summary>
        /// Gets or sets the levels.
        /// </summary>
        /// <value>The levels.</value>
        public int levels
        {
            get { return m_levels; }
            set { m_levels = value; }
        }
        /// <summary>
        /// Gets or sets the data files.
        /// </summary>
        /// <value>The data files.</value>
        public ArrayList dataFiles
        {
            get { return m_dataFiles; }
            set { m_dataFiles = value; }
        }
        /// <summary>
        /// Gets or sets the na.
        /// </summary>
        /// <value>The na.</value>
        public string NA
        {
            get { return m_na; }
            set { m_na = value; }
        }
        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>The total.</value>
        public string total
        {
            get { return m_total; }
            set { m_total = value; }
        }
        /// <summary>
        /// Gets the variables.
        /// </summary>
        /// <value>The variables.</value>
        public ArrayList variables
        {
            get { return m_variables; }
        }
        /// <summary>
        /// Gets or sets the keys.
        /// </summary>
        /// <value>The keys.</value>
        public ArrayList keys
        {
            get { return m_keys; }
            set { m_keys = value; }
        }
        /// <summary>
        /// Gets the variables h t.
        /// </summary>
        /// <value>The variables h t.</value>
        public Hashtable variablesHT
        {
            get { return m_variablesHT; }
        }
        /// <summary>
        /// Gets the models.
        /// </summary>
        /// <value>The models.</value>
        public ArrayList models
        {
            get { return m_models; }
        }
        /// <summary>
        /// Gets the labels.
        /// </summary>
        /// <value>The labels.</value>
        public Hashtable labels
        {
            get { return m_labelsHT; }
        }
        /// <summary>
        /// Gets the folders.
        /// </summary>
        /// <value>The folders.</value>
        public ArrayList folders
        {
            get { return m_folders; }
        }
        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <value>The errors.</value>
        public ArrayList errors
        {
            get { return m_errors; }
        }


        /// <summary>
        /// Gets or sets the default model.
        /// </summary>
        /// <value>The default model.</value>
        public SDBModel defaultModel
        {
            get { return m_defaultModel; }
            set { m_defaultModel = value; }
        }

        /// <summary>
        /// Gets the record types.
        /// </summary>
        /// <value>The record types.</value>
        public SDBRecordTypesList RecordTypes
        {
            get { return m_recordTypes; }
        }

        /// <summary>
        /// Gets the file structure items.
        /// </summary>
        /// <value>The file structure items.</value>
        public SDBFileStructureItemsList FileStructureItems
        {
            get { return m_fileStructureItems; }
        }

        /// <summary>
        /// The m_import links
        /// </summary>
        private ArrayList m_importLinks = new ArrayList();
        /// <summary>
        /// Gets or sets the import links.
        /// </summary>
        /// <value>The import links.</value>
        public ArrayList ImportLinks
        {
            get { return m_importLinks; }
            set { m_importLinks = value; }
        }
        /// <summary>
        /// The m_export requests
        /// </summary>
        private SDBExportRequests m_exportRequests = new SDBExportRequests();
        /// <summary>
        /// Gets the export requests.
        /// </summary>
        /// <value>The export requests.</value>
        public Sytaria.Export.SDBExportRequests ExportRequests
        {
            get { return m_exportRequests; }
        }

        /// <summary>
        /// The m_export study image requests
        /// </summary>
        private SDBExportStudyImageRequests m_exportStudyImageRequests = new SDBExportStudyImageRequests();
        /// <summary>
        /// Gets the export study image requests.
        /// </summary>
        /// <value>The export study image requests.</value>
        public SDBExportStudyImageRequests ExportStudyImageRequests
        {
            get { return m_exportStudyImageRequests; }
        }

        /// <summary>
        /// The m_rectification requests
        /// </summary>
        private SDBRectificationRequests m_rectificationRequests = new SDBRectificationRequests();
        /// <summary>
        /// Gets the rectification requests.
        /// </summary>
        /// <value>The rectification requests.</value>
        public Sytaria.Rectification.SDBRectificationRequests RectificationRequests
        {
            get { return m_rectificationRequests; }
        }

        /// <summary>
        /// The m_rescut model building requests
        /// </summary>
        private SDBRescutModelBuildingRequests m_rescutModelBuildingRequests = new SDBRescutModelBuildingRequests();
        /// <summary>
        /// Gets the rescut model building requests.
        /// </summary>
        /// <value>The rescut model building requests.</value>
        public Sytaria.Rescut.SDBRescutModelRequests RescutModelBuildingRequests
        {
            get { return m_rescutModelBuildingRequests; }
        }

        /// <summary>
        /// The m_rescut model using requests
        /// </summary>
        private SDBRescutModelUsingRequests m_rescutModelUsingRequests = new SDBRescutModelUsingRequests();
        /// <summary>
        /// Gets the rescut model using requests.
        /// </summary>
        /// <value>The rescut model using requests.</value>
        public Sytaria.Rescut.SDBRescutModelRequests RescutModelUsingRequests
        {
            get { return m_rescutModelUsingRequests; }
        }

        /// <summary>
        /// The m_rescut model simulation requests
        /// </summary>
        private SDBRescutModelSimulationRequests m_rescutModelSimulationRequests = new SDBRescutModelSimulationRequests();
        /// <summary>
        /// Gets the rescut model simulation requests.
        /// </summary>
        /// <value>The rescut model simulation requests.</value>
        public Sytaria.Rescut.SDBRescutModelRequests RescutModelSimulationRequests
        {
            get { return m_rescutModelSimulationRequests; }
        }

        /// <summary>
        /// The m_last link number
        /// </summary>
        private int m_lastLinkNumber;
        /// <summary>
        /// Gets or sets the last link number.
        /// </summary>
        /// <value>The last link number.</value>
        public int LastLinkNumber
        {
            get { return m_lastLinkNumber; }
            set { m_lastLinkNumber = value; }
        }

        /// <summary>
        /// Gets or sets the preview line.
        /// </summary>
        /// <value>The preview line.</value>
        public int previewLine
        {
            get { return m_previewLine; }
            set { m_previewLine = value; }
        }

        /// <summary>
        /// Gets the file writer factory.
        /// </summary>
        /// <value>The file writer factory.</value>
        public CPLLib.CPLFileWriterFactory FileWriterFactory
        {
            get { return m_fileWriterFactory; }
        }

        /// <summary>
        /// The m_file writer factory
        /// </summary>
        private CPLLib.CPLFileWriterFactory m_fileWriterFactory = new CPLLib.CPLFileWriterFactory();

        /// <summary>
        /// Imports from cosi.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="encoding">The encoding.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromCosi(string script, System.Text.Encoding encoding)
        {
            bool retValue = true;

            SDBCosiParser parser = new SDBCosiParser(this);
            try
            {
                // Parse errors are shown to the user, but the method still returns true.
                parser.Parse(script, encoding);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Imports from conversoft.
        /// </summary>
        /// <param name="sxd">The SXD.</param>
        /// <param name="sco">The sco.</param>
        /// <param name="importMultipleByRank">if set to <c>true</c> [import multiple by rank].</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromConversoft(string sxd, string sco, bool importMultipleByRank, System.Text.Encoding encoding)
        {
            bool retValue = true;

            SDBConversoftParser parser = new SDBConversoftParser(this);
            // Unlike the other imports, parse exceptions here go to the caller.
            parser.Parse(sxd, sco, importMultipleByRank, encoding);

            return retValue;
        }

        /// <summary>
        /// Imports from SPSS.
        /// </summary>
        /// <param name="sav">The sav.</param>
        /// <param name="dataFile">The data file.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromSPSS(string sav, string dataFile)
        {
            bool retValue = true;

            SDBSPSSParser parser = new SDBSPSSParser(this);
            try
            {
                parser.Parse(sav, dataFile);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return retValue;
        }

        /// <summary>
        /// Imports from quancept.
        /// </summary>
        /// <param name="qdi">The qdi.</param>
        /// <param name="col">The col.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromQuancept(string qdi, string col, System.Text.Encoding encoding)
        {
            bool retValue = true;

            SDBQuanceptParser parser = new SDBQuanceptParser(this);
            try
            {
                parser.Parse(qdi, col, encoding);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return retValue;
        }

        /// <summary>
        /// Imports from triple S XMLV 11.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="dataFileFormat">The data file format.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromTripleSXMLV11(string file, string dataFileFormat, System.Text.Encoding encoding)
        {
            bool retValue = true;

            SDBTripleSXMLV11Parser xmlParser = new SDBTripleSXMLV11Parser(this, dataFileFormat);
            try
            {
                xmlParser.Parse(file, encoding);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return retValue;
        }

        /// <summary>
        /// Imports from triple STXT.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromTripleSTXT(string file, System.Text.Encoding encoding)
        {
            bool retValue = true;

            SDBTripleSTXTParser txtParser = new SDBTripleSTXTParser(this);
            try
            {
                txtParser.Parse(file, encoding);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Imports from excel file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="worksheetNum">The worksheet number.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ImportFromExcelFile(string file, int worksheetNum)
        {
            bool retValue = true;

            SDBExcelParser excelParser = new SDBExcelParser(this);
            try
            {
                excelParser.Parse(file, worksheetNum);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Adds the variable.
        /// </summary>
        /// <param name="v">The v.</param>
        public void AddVariable(SDBVariable v)
        {
            // A variable with a name already in use is ignored without notice, and its study is
            // not set.
            if (!m_variablesHT.Contains(v.name))
            {
                m_variables.Add(v);
                m_variablesHT.Add(v.name, v);
                v.study = this;
            }
        }

        /// <summary>
        /// Adds the model.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="name">The name.</param>
        /// <returns>SDBModel.</returns>
        public SDBModel AddModel(int number, string name)
        {
            // Returns null when the number is taken. The list is sorted again after each add, so
            // models stay in comparer order.
            if (!m_modelsHT.Contains(number))
            {
                SDBModel model = new SDBModel(this, number, name);
                m_models.Add(model);
                m_models.Sort(new SDBModelComparer());
                m_modelsHT.Add(number, model);
                return model;
            }
            return null;
        }

        /// <summary>
        /// Adds the model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>SDBModel.</returns>
        public SDBModel AddModel(SDBModel model)
        {
            if (!m_modelsHT.Contains(model.number))
            {
                m_models.Add(model);
                m_models.Sort(new SDBModelComparer());
                m_modelsHT.Add(model.number, model);
                model.study = this;
                return model;
            }
            return null;
        }

        /// <summary>
        /// Duplicates the variable.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable DuplicateVariable(int index)
        {
            SDBVariable instance = null;

            // The copy is stored under the empty name, so only one unnamed copy can exist at a
            // time. Until it is renamed, a second call returns null.
            if (!m_variablesHT.Contains(""))
            {
                SDBVariable v = (SDBVariable)m_variables[index];
                // The copy goes straight after the source variable.
                index++;
                instance = v.Clone();
                instance.type = v.type;
                // study is cleared before the name is set and set again afterwards. This may keep
                // the variable from reaching the study during the rename.
                instance.study = null;
                instance.name = "";
                instance.study = this;

                // The cloned function is pointed back at the copy, so it stops referring to the
                // source variable.
                if (instance.run != null)
                {
                    instance.run.variable = instance;
                }
                m_variablesHT.Add(instance.name, instance);
                m_variables.Insert(index, instance);
            }

            return instance;
        }

        /// <summary>
        /// Gets the last variable.
        /// </summary>
        /// <value>The last variable.</value>
        public SDBVariable LastVariable
        {
            get
            {
                if (m_variables.Count > 0)
                {
                    return m_variables[m_variables.Count - 1] as SDBVariable;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds the labels.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="labels">The labels.</param>
        /// <returns>SDBLabels.</returns>
        public SDBLabels AddLabels(string key, SDBLabels labels)
        {
            // The key is taken from the argument, not from the label set, so the stored key and
            // labels.key can differ.
            if (!m_labelsHT.ContainsKey(key))
            {
                m_labelsHT.Add(key, labels);
                return labels;
            }
            return null;
        }

        /// <summary>
        /// Adds the labels.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>SDBLabels.</returns>
        public SDBLabels AddLabels(string key)
        {
            if (!m_labelsHT.ContainsKey(key))
            {
                SDBLabels labels = new SDBLabels(key);
                m_labelsHT.Add(key, labels);
                return labels;
            }
            return null;
        }

        /// <summary>
        /// Clones the labels.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="from">From.</param>
        /// <returns>SDBLabels.</returns>
        public SDBLabels CloneLabels(string key, string from)
        {
            if (!m_labelsHT.ContainsKey(key))
            {
                // If from is missing, the cast gives null and Clone throws.
                SDBLabels newLabelSet = ((SDBLabels)m_labelsHT[from]).Clone(key);
                m_labelsHT.Add(key, newLabelSet);
                return newLabelSet;
            }
            return null;
        }

        /// <summary>
        /// Removes the labels.
        /// </summary>
        /// <param name="key">The key.</param>
        public void RemoveLabels(string key)
        {
            m_labelsHT.Remove(key);
        }

        /// <summary>
        /// Gets the labels.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>SDBLabels.</returns>
        public SDBLabels GetLabels(string key)
        {
            return (SDBLabels)m_labelsHT[key];
        }

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable GetVariable(string key)
        {
            // Accepts array syntax. The part parsed into index picks an occurrence, counting from
            // 1, of a variable whose dimension is above 1. An index of 0, or no index at all,
            // returns the array variable itself.
            if (key != null)
            {
                string name = "";
                int occurence = -1;
                int index = -1;
                SDBVariable.ParseArraySyntax(key, ref name, ref occurence, ref index);

                SDBVariable result = (SDBVariable)m_variablesHT[name];

                if (result != null && result.dimension > 1)
                {
                    // An index outside 1..occurences.Count returns null rather than the array
                    // variable.
                    if (index > 0 && index <= result.occurences.Count)
                    {
                        return (SDBVariable)result.occurences[index - 1];
                    }
                    else if (index == -1 || index == 0)
                    {
                        return result;
                    }
                    else
                    {
                        return null;
                    }
                }
                // A variable with dimension 1 is returned whatever index was given.
                return result;
            }
            return null;
        }

        /// <summary>
        /// Gets the variable by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable GetVariableByKey(string key)
        {
            if (key != null)
            {
                // Unlike GetVariable, the key is looked up exactly as given, with no array syntax
                // parsed.
                return (SDBVariable)m_variablesHT[key];
            }
            return null;
        }

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="occurence">The occurence.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable GetVariable(string key, int occurence)
        {
            SDBVariable variable = GetVariableByKey(key);
            // An occurence of -1 means the variable itself.
            if (variable != null && occurence != -1)
            {
                variable = variable.GetOccurence(occurence);
            }
            return variable;
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>SDBModel.</returns>
        public SDBModel GetModel(int index)
        {
            try
            {
                // Numbers of 0 or below return the default model, which may be null.
                if (index > 0)
                {
                    return (SDBModel)m_modelsHT[index];
                }
                return m_defaultModel;
            }
            catch (Exception e)
            {
                Sytaria.Utils.Logger.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Renames the variable.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RenameVariable(string oldName, string newName)
        {
            // Only the lookup key is moved. The variable keeps its place in the list. Renaming to
            // a name already in use, or to the same name, returns false.
            if (!oldName.Equals(newName))
            {
                if (!m_variablesHT.Contains(newName))
                {
                    // If oldName is not present, a null entry is stored under newName.
                    SDBVariable variable = (SDBVariable)m_variablesHT[oldName];
                    m_variablesHT.Remove(oldName);
                    m_variablesHT.Add(newName, variable);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Renames the model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="number">The number.</param>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RenameModel(SDBModel model, int number, string name)
        {
            // The only conflict checked is with another model's number. Keeping the number and
            // changing only the name always succeeds.
            if (number != model.number)
            {
                if (m_modelsHT.Contains(number))
                {
                    return false;
                }
            }
            m_modelsHT.Remove(model.number);
            model.number = number;
            model.name = name;
            m_modelsHT.Add(number, model);
            // The list is sorted again so that it stays in model order after the number changes.
            m_models.Sort(new SDBModelComparer());

            return true;
        }

        /// <summary>
        /// Removes the variable.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveVariable(string key)
        {
            try
            {
                // A missing key returns true and changes nothing, because Remove on a Hashtable
                // and an ArrayList ignores absent entries.
                SDBVariable variable = (SDBVariable)m_variablesHT[key];
                m_variablesHT.Remove(key);
                m_variables.Remove(variable);
                return true;
            }
            catch (Exception e)
            {
                Sytaria.Utils.Logger.Error(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Removes the model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveModel(SDBModel model)
        {
            m_models.Remove(model);
            m_modelsHT.Remove(model.number);
            return true;
        }
        public bool RemoveModel(int modelNumber)
        {
            SDBModel model = (SDBModel)m_modelsHT[modelNumber];
            if (model != null)
            {
                return RemoveModel(model);
            }
            return false;
        }

        /// <summary>
        /// Inserts the variable.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="v">The v.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable InsertVariable(int index, SDBVariable v)
        {
            // Returns null on a duplicate name. An index at or past the end appends the variable.
            if (m_variablesHT.Contains(v.name))
            {
                return null;
            }
            v.study = this;
            m_variablesHT.Add(v.name, v);
            if (index >= m_variables.Count)
            {
                m_variables.Add(v);
            }
            else
            {
                m_variables.Insert(index, v);
            }
            return v;
        }

        /// <summary>
        /// Inserts the variable.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>SDBVariable.</returns>
        public SDBVariable InsertVariable(int index)
        {
            SDBVariable v = new SDBVariable(this);
            return InsertVariable(index, v);
        }

        /// <summary>
        /// Swaps the variables.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="j">The j.</param>
        public void SwapVariables(int i, int j)
        {
            SDBVariable v1 = (SDBVariable)m_variables[i];
            SDBVariable v2 = (SDBVariable)m_variables[j];
            m_variables[j] = v1;
            m_variables[i] = v2;
        }

        /// <summary>
        /// Swaps the folders.
        /// </summary>
        /// <param name="i">The index i.</param>
        /// <param name="j">The j.</param>
        /// <returns>System.Int32.</returns>
        public int SwapFolders(int i, int j)
        {
            SDBRequestFolder f1 = (SDBRequestFolder)m_folders[i];
            SDBRequestFolder f2 = (SDBRequestFolder)m_folders[j];
            m_folders[j] = f1;
            m_folders[i] = f2;
            // Returns j, the new position of the folder that was at i, so a caller can keep it
            // selected.
            return j;
        }

        /// <summary>
        /// Saves the content of the study as.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <param name="title">The title.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool SaveAs(string repository, int number, string title)
        {
            // The target folder is created when it is missing. An existing study file with the
            // same number in it is overwritten.
            if (!Directory.Exists(repository))
            {
                Directory.CreateDirectory(repository);
            }
            // Repository, number and title are changed only for the write and are always restored
            // afterwards. The open study keeps its own location even after a successful SaveAs.
            string oldRepository = m_repository;
            int oldNumber = m_number;
            string oldTitle = m_title;
            m_repository = repository;
            m_number = number;
            m_title = title;
            bool retValue = Save();
            m_repository = oldRepository;
            m_number = oldNumber;
            m_title = oldTitle;
            return retValue;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <returns>System.String.</returns>
        public string FileName()
        {
            return FileName(m_repository, m_number);
        }
        /// <summary>
        /// Gets the name of the image data file.
        /// </summary>
        /// <returns>System.String.</returns>
        public string ImageDataFileName()
        {
            return ImageDataFileName(m_repository, m_number);
        }

        /// <summary>
        /// Files the name.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <returns>System.String.</returns>
        public static string FileName(string repository, int number)
        {
            // With repository "C:\r" and number 7, this gives "C:\r\E_007.sdb". Numbers with more
            // than three digits keep all their digits, so 1234 gives E_1234.sdb.
            return string.Format("{0}{1}E_{2:000}.sdb", repository, "\\", number);
        }

        /// <summary>
        /// Data files the name.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public static string DataFileName(string repository, int number)
        {
            return string.Format("{0}{1}E_{2:000}.asc", repository, "\\", number);
        }

        /// <summary>
        /// Images the data file name.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public static string ImageDataFileName(string repository, int number)
        {
            // Gives a bare file name with no folder, such as E_007.data. The repository argument
            // is not used.
            return string.Format("E_{0:000}.data", number);
        }

        /// <summary>
        /// Csvs the data name of file.
        /// </summary>
        /// <returns></returns>
        public string CsvDataFileName()
        {
            // Uses the study's own number and gives a bare name, such as E_007.csv.
            return string.Format("E_{0:000}.csv", number);
        }

        /// <summary>
        /// Maps the name of the file.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public static string MapFileName(string repository, int number)
        {
            return string.Format("{0}{1}E_{2:000}.map", repository, "\\", number);
        }

        /// <summary>
        /// Guesses the number of the study.
        /// </summary>
        /// <param name="repository">The repository.</param>
        /// <param name="number">The number.</param>
        /// <returns>System.Int32.</returns>
        public static int GuessStudyNumber(string repository, int number)
        {
            // Returns the lowest number from 1 to 998 that has no .sdb file in repository, or 0
            // when all of them are taken. The number argument is not used.
            for (int i = 1; i < 999; i++)
            {
                string fileName = SDBStudy.FileName(repository, i);
                if (!File.Exists(fileName))
                {
                    return i;
                }
            }
            return 0;
        }


        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool Save()
        {
            bool retValue = true;
            XmlTextWriter writer = null;
            try
            {
                // Collects the label keys that variables refer to. Only those label sets are
                // written, so unused sets are lost on the next save and load.
                Hashtable usedLabelSets = new Hashtable();
                // The writer uses UTF-16 and replaces any existing file. The file name comes from
                // the current repository and number, which SaveAs changes for the length of the
                // call.
                writer = new XmlTextWriter(this.FileName(), new System.Text.UnicodeEncoding());
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartElement("study");

                writer.WriteAttributeString("repository", m_repository);
                writer.WriteAttributeString("number", m_number.ToString());
                writer.WriteAttributeString("title", m_title);
                writer.WriteAttributeString("separator", m_separator);
                writer.WriteAttributeString("delimitor", m_delimitor);
                writer.WriteAttributeString("escape", m_escape);
                writer.WriteAttributeString("dataFileType", ((short)m_dataFileType).ToString());
                writer.WriteAttributeString("levels", m_levels.ToString());
                writer.WriteAttributeString("na", m_na);
                writer.WriteAttributeString("total", m_total);
                writer.WriteAttributeString("hasLevels", m_hasLevels ? "1" : "0");
                writer.WriteAttributeString("lastLinkNumber", ((short)m_lastLinkNumber).ToString());
                writer.WriteAttributeString("useCacheWhenPossible", m_useCacheWhenPossible ? "1" : "0");
                writer.WriteAttributeString("isImage", m_isImage ? "1" : "0");

                writer.WriteStartElement("dataFiles");
                {
                    foreach (string file in m_dataFiles)
                    {
                        writer.WriteStartElement("dataFile");
                        writer.WriteAttributeString("dataFile", file);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();

                m_topics.ToXML(writer);

                writer.WriteStartElement("variables");
                {
                    for (int i = 0; i < m_variables.Count; i++)
                    {
                        SDBVariable variable = (SDBVariable)m_variables[i];
                        if (variable.labels != null && variable.labels.Length > 0 && !usedLabelSets.ContainsKey(variable.labels))
                        {
                            usedLabelSets.Add(variable.labels, variable.labels);
                        }
                        // A variable that fails to write stops the variable loop. The rest of the
                        // document is still written, but Save returns false.
                        retValue = variable.ToXML(writer);
                        if (!retValue)
                        {
                            break;
                        }
                    }
                }

                writer.WriteEndElement();
                writer.WriteStartElement("labels");
                {
                    foreach (string key in m_labelsHT.Keys)
                    {
                        // Sets are written in hash table order, so their order in the file is not
                        // fixed.
                        if (usedLabelSets.ContainsKey(key))
                        {
                            ((SDBLabels)m_labelsHT[key]).ToXML(writer);
                        }
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("models");
                {
                    foreach (SDBModel model in m_models)
                    {
                        model.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("folders");
                {
                    foreach (SDBRequestFolder folder in m_folders)
                    {
                        folder.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                m_recordTypes.ToXML(writer);
                m_fileStructureItems.ToXML(writer);

                writer.WriteStartElement("importLinks");
                {
                    for (int i = 0; i < m_importLinks.Count; i++)
                    {
                        if (!((SDBImportLink)m_importLinks[i]).ToXML(writer))
                        {
                            retValue = false;
                            break;
                        }
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("exportRequests");
                {
                    foreach (Sytaria.Export.SDBExportRequest exportRequest in m_exportRequests)
                    {
                        exportRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("exportStudyImageRequests");
                {
                    foreach (SDBExportStudyImage exportRequest in m_exportStudyImageRequests)
                    {
                        exportRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("rectificationRequests");
                {
                    foreach (SDBRectificationRequest rectificationRequest in m_rectificationRequests)
                    {
                        rectificationRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("rescutModelBuildingRequests");
                {
                    foreach (SDBRescutModelRequest rescutModelRequest in m_rescutModelBuildingRequests)
                    {
                        rescutModelRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("rescutModelUsingRequests");
                {
                    foreach (SDBRescutModelRequest rescutModelRequest in m_rescutModelUsingRequests)
                    {
                        rescutModelRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("rescutModelSimulationRequests");
                {
                    foreach (SDBRescutModelRequest rescutModelRequest in m_rescutModelSimulationRequests)
                    {
                        rescutModelRequest.ToXML(writer);
                    }
                }
                writer.WriteEndElement();

                writer.WriteStartElement("reports");
                {
                    foreach (SDBReportModel reportModel in m_reportModels)
                    {
                        reportModel.ToXML(writer);
                    }
                }
                writer.WriteEndElement();
                
                writer.WriteEndElement();
            }
            catch (Exception e)
            {
                Sytaria.Utils.Logger.Error(e.ToString());
                retValue = false;
            }
            finally
            {
                // The writer is closed on every path, even after an exception, so the file handle
                // is always released.
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Loads the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool Load(string fileName)
        {
            // The lock is taken only for a study that can be edited. The path constructor sets
            // read-only first, so opening with it never takes the lock.
            if (!m_openForReadOnly)
            {
                m_fileLock = SDBFileLock.LockFile(fileName);
                if (m_fileLock == null)
                {
                    SDBMessages.DisplayError(fileName, "Study.UnableToLockFile");
                    return false;
                }
            }
            // A study that cannot load gives up the lock it took above. Image studies are not
            // added to the recent-study history.
            if (LoadContent(fileName))
            {
                if (!IsImage)
                {
                    Sytaria.Misc.SDBStudyHistory.Register(fileName);
                }
                return true;
            }
            else
            {
                Unload();
                return false;
            }
            
        }

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        public void Unload()
        {
            if (m_fileLock != null)
            {
                m_fileLock.Unlock();
            }
        }

        public bool LoadContent(string fileName)
        {
            bool retValue = true;
            // The repository is always the folder of the loaded file, and is set before the
            // children are read. AdjustFileLocation compares it with the repository recorded in
            // the file.
            m_repository = Directory.GetParent(fileName).FullName;
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external entities or DTDs while it
            // loads.
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
                XmlElement xmlStudy = doc.DocumentElement;
                // Unknown child elements are ignored. A failed header ends the load with no
                // message, unlike a parse exception, which is shown.
                if (!LoadStudy(xmlStudy))
                {
                    return false;
                }

                // Children are handled in the order they appear in the file. Save writes variables
                // before labels and models, but nothing here needs that order.
                foreach (XmlNode node in xmlStudy.ChildNodes)
                {
                    if (node.Name.Equals("variables"))
                    {
                        LoadVariables(node);
                    }
                    else if (node.Name.Equals("dataFiles"))
                    {
                        LoadDataFiles(node);
                    }
                    else if (node.Name.Equals("labels"))
                    {
                        LoadLabels(node);
                    }
                    else if (node.Name.Equals("models"))
                    {
                        LoadModels(node);
                    }
                    else if (node.Name.Equals("folders"))
                    {
                        LoadFolders(node);
                    }
                    else if (node.Name.Equals("importLinks"))
                    {
                        LoadImportLinks(node);
                    }
                    else if (node.Name.Equals("recordtypes"))
                    {
                        LoadRecordTypes(node);
                    }
                    else if (node.Name.Equals("filestructure"))
                    {
                        LoadFileStructure(node);
                    }
                    else if (node.Name.Equals("exportRequests"))
                    {
                        LoadExportRequests(node);
                    }
                    else if (node.Name.Equals("exportStudyImageRequests"))
                    {
                        LoadExportStudyImageRequests(node);
                    }
                    else if (node.Name.Equals("rectificationRequests"))
                    {
                        LoadRectificationRequests(node);
                    }
                    else if (node.Name.Equals("rescutModelBuildingRequests"))
                    {
                        LoadRescutModelBuildingRequests(node);
                    }
                    else if (node.Name.Equals("rescutModelUsingRequests"))
                    {
                        LoadRescutModelUsingRequests(node);
                    }
                    else if (node.Name.Equals("rescutModelSimulationRequests"))
                    {
                        LoadRescutModelSimulationRequests(node);
                    }
                    else if (node.Name.Equals("topics"))
                    {
                        LoadTopics(node);
                    }
                    else if (node.Name.Equals("reports"))
                    {
                        LoadReports(node);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Loads the study.
        /// </summary>
        /// <param name="xmlStudy">The XML study.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        protected bool LoadStudy(XmlNode xmlStudy)
        {
            try
            {
                m_number = SDBXmlReader.GetInt(xmlStudy, "number");
                m_title = SDBXmlReader.GetString(xmlStudy, "title");

                // The saved repository is kept apart from m_repository. It is used only to move
                // file paths when the study has been copied to another folder.
                m_lastSaveRepository = SDBXmlReader.GetString(xmlStudy, "repository");

                m_separator = SDBXmlReader.GetString(xmlStudy, "separator");
                m_delimitor = SDBXmlReader.GetString(xmlStudy, "delimitor");
                m_escape = SDBXmlReader.GetString(xmlStudy, "escape");
                m_dataFileType = (EDataFileType)(short)SDBXmlReader.GetInt(xmlStudy, "dataFileType");
                m_levels = SDBXmlReader.GetInt(xmlStudy, "levels");
                m_na = SDBXmlReader.GetString(xmlStudy, "na");
                m_total = SDBXmlReader.GetString(xmlStudy, "total");
                m_hasLevels = SDBXmlReader.GetBool(xmlStudy, "hasLevels");
                m_lastLinkNumber = SDBXmlReader.GetInt(xmlStudy, "lastLinkNumber");
                m_useCacheWhenPossible = SDBXmlReader.GetBool(xmlStudy, "useCacheWhenPossible");
                m_isImage = SDBXmlReader.GetBool(xmlStudy, "isImage");

                // A study with levels is refused when the license does not allow levels. Image
                // studies are exempt.
                if (m_hasLevels && !Dravara.SDBSytariaLicense.AllowLevels)
                {
                    if (!m_isImage)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Sytaria.Utils.Logger.Error(e.ToString());
            }

            // Any failure while reading an attribute makes the header invalid.
            return false;
        }

        /// <summary>
        /// Loads the data files.
        /// </summary>
        /// <param name="xmlFiles">The XML files.</param>
        protected void LoadDataFiles(XmlNode xmlFiles)
        {
            // The list is cleared first, so loading into a study that already has data files
            // replaces them rather than adding to them.
            m_dataFiles.Clear();
            foreach (XmlNode node in xmlFiles.ChildNodes)
            {
                LoadDataFile(node);
            }
        }

        /// <summary>
        /// Loads the data file.
        /// </summary>
        /// <param name="xmlFile">The XML file.</param>

        protected void LoadDataFile(XmlNode xmlFile)
        {
            string dataFile = SDBXmlReader.GetString(xmlFile, "dataFile");
            m_dataFiles.Add(AdjustFileLocation(dataFile));
        }

        /// <summary>
        /// Loads the variables.
        /// </summary>
        /// <param name="xmlVariables">The XML variables.</param>
        protected void LoadVariables(XmlNode xmlVariables)
        {
            foreach (XmlNode node in xmlVariables.ChildNodes)
            {
                LoadVariable(node);
            }
        }

        /// <summary>
        /// Loads the variable.
        /// </summary>
        /// <param name="xmlVariable">The XML variable.</param>
        /// <returns>SDBVariable.</returns>
        protected SDBVariable LoadVariable(XmlNode xmlVariable)
        {
            SDBVariable v = new SDBVariable(this);
            v.Load(xmlVariable);
            AddVariable(v);
            return v;
        }

        /// <summary>
        /// Loads the labels.
        /// </summary>
        /// <param name="xmlLabels">The XML labels.</param>
        protected void LoadLabels(XmlNode xmlLabels)
        {
            foreach (XmlNode node in xmlLabels)
            {
                LoadLabelSet(node);
            }
        }

        /// <summary>
        /// Loads the label set.
        /// </summary>
        /// <param name="xmlLabelSet">The XML label set.</param>
        /// <returns>SDBLabels.</returns>
        protected SDBLabels LoadLabelSet(XmlNode xmlLabelSet)
        {
            SDBLabels labelSet = new SDBLabels("");
            labelSet.Load(xmlLabelSet);
            // A duplicate label-set key in the file makes Add throw. That aborts the whole load
            // through the catch in LoadContent.
            m_labelsHT.Add(labelSet.key, labelSet);
            return labelSet;
        }

        /// <summary>
        /// Loads the models.
        /// </summary>
        /// <param name="xmlModels">The XML models.</param>
        protected void LoadModels(XmlNode xmlModels)
        {
            foreach (XmlNode node in xmlModels.ChildNodes)
            {
                LoadModel(node);
            }
        }

        /// <summary>
        /// Loads the model.
        /// </summary>
        /// <param name="xmlModel">The XML model.</param>
        /// <returns>SDBModel.</returns>
        protected SDBModel LoadModel(XmlNode xmlModel)
        {
            SDBModel sdbModel = new SDBModel(this, xmlModel);
            // A model whose number is already taken is dropped silently, because AddModel returns
            // null.
            return AddModel(sdbModel);
        }

        /// <summary>
        /// Loads the folders.
        /// </summary>
        /// <param name="xmlFolders">The XML folders.</param>
        protected void LoadFolders(XmlNode xmlFolders)
        {
            foreach (XmlNode node in xmlFolders.ChildNodes)
            {
                LoadFolder(node);
            }
        }

        /// <summary>
        /// Loads the folder.
        /// </summary>
        /// <param name="xmlFolder">The XML folder.</param>
        /// <returns>SDBRequestFolder.</returns>
        protected SDBRequestFolder LoadFolder(XmlNode xmlFolder)
        {
            SDBRequestFolder folder = new SDBRequestFolder(xmlFolder, this);
            m_folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Loads the import links.
        /// </summary>
        /// <param name="xmlImportLinks">The XML import links.</param>
        protected void LoadImportLinks(XmlNode xmlImportLinks)
        {
            foreach (XmlNode node in xmlImportLinks.ChildNodes)
            {
                LoadImportLink(node);
            }
        }

        /// <summary>
        /// Loads the import link.
        /// </summary>
        /// <param name="xmlImportLink">The XML import link.</param>
        /// <returns>SDBImportLink.</returns>
        protected SDBImportLink LoadImportLink(XmlNode xmlImportLink)
        {
            SDBImportLink importLink = new SDBImportLink(this, xmlImportLink);
            importLink.File = AdjustFileLocation(importLink.File);

            m_importLinks.Add(importLink);
            return importLink;
        }

        /// <summary>
        /// Adjusts the file location.
        /// </summary>
        /// <param name="fileLocation">The file location.</param>
        /// <returns>System.String.</returns>
        protected string AdjustFileLocation(string fileLocation)
        {
            // Moves a path that no longer exists from the repository it was saved in to the
            // current one, and keeps the rest of the path. If the old repository is "D:\old" and
            // the current one is "E:\new", then "D:\old\data\a.asc" becomes "E:\new\data\a.asc".
            string original = fileLocation;
            if (!String.IsNullOrEmpty(fileLocation) && !File.Exists(fileLocation))
            {
                if (!String.IsNullOrEmpty(m_lastSaveRepository) && !String.Equals(m_repository, m_lastSaveRepository))
                {
                    // The + 1 skips the path separator after the old repository. This only works
                    // when the saved path has the repository followed by one separator.
                    if (fileLocation.StartsWith(m_lastSaveRepository))
                    {
                        fileLocation = Path.Combine(m_repository, fileLocation.Substring(m_lastSaveRepository.Length + 1));

                        // The moved path is used only if the file is really there. Otherwise the
                        // original path is returned unchanged, so the missing file still shows its
                        // old name.
                        if (File.Exists(fileLocation))
                        {
                            return fileLocation;
                        }
                    }
                }
            }

            return original;
        }

        /// <summary>
        /// Loads the record types.
        /// </summary>
        /// <param name="xmlRecordTypes">The XML record types.</param>
        protected void LoadRecordTypes(XmlNode xmlRecordTypes)
        {
            m_recordTypes.Load(xmlRecordTypes);
        }

        /// <summary>
        /// Loads the file structure.
        /// </summary>
        /// <param name="xmlFileStructure">The XML file structure.</param>
        protected void LoadFileStructure(XmlNode xmlFileStructure)
        {
            m_fileStructureItems.Load(xmlFileStructure);
        }

        /// <summary>
        /// Loads the export requests.
        /// </summary>
        /// <param name="xmlExportRequests">The XML export requests.</param>
        protected void LoadExportRequests(XmlNode xmlExportRequests)
        {
            foreach (XmlNode node in xmlExportRequests.ChildNodes)
            {
                Sytaria.Export.SDBExportRequest exportRequest = new Sytaria.Export.SDBExportRequest(this);
                exportRequest.Load(node);
                m_exportRequests.Add(exportRequest);
            }
        }

        protected void LoadExportStudyImageRequests(XmlNode xmlExportStudyImageRequests)
        {
            foreach (XmlNode node in xmlExportStudyImageRequests.ChildNodes)
            {
                SDBExportStudyImage exportRequest = new SDBExportStudyImage(this);
                exportRequest.Load(node);
                m_exportStudyImageRequests.Add(exportRequest);
            }
        }

        /// <summary>
        /// Loads the rectification requests.
        /// </summary>
        /// <param name="xmlRectificationRequests">The XML rectification requests.</param>
        protected void LoadRectificationRequests(XmlNode xmlRectificationRequests)
        {
            foreach (XmlNode node in xmlRectificationRequests.ChildNodes)
            {
                Sytaria.Rectification.SDBRectificationRequest rectificationRequest = new Sytaria.Rectification.SDBRectificationRequest(this);
                rectificationRequest.Load(node);
                m_rectificationRequests.Add(rectificationRequest);
            }
        }

        /// <summary>
        /// Loads the rescut model requests.
        /// </summary>
        /// <param name="xmlRescutModelRequests">The XML rescut model requests.</param>
        protected void LoadRescutModelBuildingRequests(XmlNode xmlRescutModelRequests)
        {
            foreach (XmlNode node in xmlRescutModelRequests)
            {
                Sytaria.Rescut.SDBRescutModelBuildingRequest rescutModelRequest = new Sytaria.Rescut.SDBRescutModelBuildingRequest(this);
                rescutModelRequest.Load(node);
                m_rescutModelBuildingRequests.Add(rescutModelRequest);
            }
        }

        /// <summary>
        /// Loads the rescut model requests.
        /// </summary>
        /// <param name="xmlRescutModelRequests">The XML rescut model requests.</param>
        protected void LoadRescutModelUsingRequests(XmlNode xmlRescutModelRequests)
        {
            foreach (XmlNode node in xmlRescutModelRequests)
            {
                Sytaria.Rescut.SDBRescutModelUsingRequest rescutModelRequest = new Sytaria.Rescut.SDBRescutModelUsingRequest(this);
                rescutModelRequest.Load(node);
                m_rescutModelUsingRequests.Add(rescutModelRequest);
            }
        }

        /// <summary>
        /// Loads the rescut model requests.
        /// </summary>
        /// <param name="xmlRescutModelRequests">The XML rescut model requests.</param>
        protected void LoadRescutModelSimulationRequests(XmlNode xmlRescutModelRequests)
        {
            foreach (XmlNode node in xmlRescutModelRequests)
            {
                Sytaria.Rescut.SDBRescutModelSimulationRequest rescutModelRequest = new Sytaria.Rescut.SDBRescutModelSimulationRequest(this);
                rescutModelRequest.Load(node);
                m_rescutModelSimulationRequests.Add(rescutModelRequest);
            }
        }

        /// <summary>
        /// Loads the topics.
        /// </summary>
        /// <param name="xmlTopics">The XML topics.</param>
        protected void LoadTopics(XmlNode xmlTopics)
        {
            m_topics.Load(xmlTopics);
        }

        /// <summary>
        /// Loads the reports.
        /// </summary>
        /// <param name="xmlReports">The XML reports.</param>
        protected void LoadReports(XmlNode xmlReports)
        {
            foreach (XmlNode node in xmlReports.ChildNodes)
            {
                SDBReportModel reportModel = new SDBReportModel(node, this);
                m_reportModels.Add(reportModel);
            }
        }

        /// <summary>
        /// Gets the preview line.
        /// </summary>
        /// <param name="dataFile">The data file.</param>
        /// <param name="position">The position.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool GetPreviewLine(string dataFile, int position)
        {
            // Variables are checked again before every preview. Preview stops on any definition
            // error, because reading lines would run variables that cannot be built.
            m_errors.Clear();
            CheckVariables(false);
            if (m_errors.Count > 0)
            {
                MessageBox.Show(SDBMessages.GetMessage("Study.Errors.HasErrors"));
                return false;
            }

            // get data file
            if (string.IsNullOrEmpty(dataFile) || !File.Exists(dataFile))
            {
                dataFile = m_defaultDataFile;
                if (string.IsNullOrEmpty(dataFile) || !File.Exists(dataFile))
                {
                    return false;
                }
            }

            // The cache is turned off so that the preview reads the real data lines. The old
            // setting is put back on every exit below.
            bool previousUseCache = m_useCacheWhenPossible;
            m_useCacheWhenPossible = false;
            
            SDBDataReader streamReader = SDBDataReader.GetStream(this, dataFile, true);
            if (streamReader == null)
            {
                m_useCacheWhenPossible = previousUseCache;
                return false;
            }
            // Linked tables are opened before reading, because import variables look up their
            // values during Read, and they are closed again afterwards.
            OpenUsedLinks();
            RunBeginScripts();
            int index = 0;
            try
            {
                // Reads from the start of the file up to record number position, counting from
                // zero, so the variables are left holding that record. Each step to the next
                // record therefore reads the file again from the beginning.
                while (index++ <= position && streamReader.Read())
                {
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The line number shown is m_currentLine + 1, so the user sees a 1-based line.
                SDBMessages.DisplayError(m_title, "Study.Preview.Failed", new string[] { (m_currentLine + 1).ToString() });
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }

            CloseUsedLinks();

            m_useCacheWhenPossible = previousUseCache;

            // A read of record position leaves index at position + 2; an end of file stops it lower.
            return (streamReader != null && (index == position + 2));
        }

        /// <summary>
        /// Inits the formats.
        /// </summary>
        public void InitFormats()
        {
            m_errors.Clear();
            CheckVariables(false);
            if (m_errors.Count == 0)
            {
                FRequestExecutionDlg dlg = new FRequestExecutionDlg(new SDBFormatGenerator(this), "");
                dlg.ShowDialog();
            }
        }

        public void InitFormats(IList<SDBVariable> variables)
        {
            m_errors.Clear();
            CheckVariables(false);
            if (m_errors.Count == 0)
            {
                FRequestExecutionDlg dlg = new FRequestExecutionDlg(new SDBFormatGenerator(this, variables), "");
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Starts the preview.
        /// </summary>
        /// <param name="dataFile">The data file.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool StartPreview(string dataFile)
        {
            // A preview always starts at the first record. PreviewNext then moves forward one
            // record at a time from here.
            m_previewLine = 0;
            m_errors.Clear();
            CheckVariables(false);
            if (m_errors.Count == 0)
            {
                RunBeginScripts();
                return GetPreviewLine(dataFile, 0);
            }
            else
            {
                MessageBox.Show(SDBMessages.GetMessage("Study.Errors.HasErrors"));
                return false;
            }
        }


        /// <summary>
        /// Ends the preview.
        /// </summary>
        public void EndPreview()
        {
            // -1 marks that no preview is active, which is also the value at construction.
            m_previewLine = -1;
        }

        /// <summary>
        /// Previews the next.
        /// </summary>
        /// <param name="dataFile">The data file.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool PreviewNext(string dataFile)
        {
            m_errors.Clear();
            CheckVariables(false);
            if (m_errors.Count == 0)
            {
                // The counter is moved only after the check has passed, so a failed check leaves
                // the preview on the same record.
                m_previewLine++;
                return GetPreviewLine(dataFile, m_previewLine);
            }
            return false;
        }

        /// <summary>
        /// Reads the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        public void Read(string line)
        {
            // NQ is set back to 0 before each line is read. The second overload reads only the
            // variables it is given.
            m_NQ = 0;
            foreach (SDBVariable v in m_variables)
            {
                v.Read(line);
            }
        }

        /// <summary>
        /// Reads the specified line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="referencedVariables">The referenced variables.</param>
        public void Read(string line, ArrayList referencedVariables)
        {
            m_NQ = 0;
            foreach (SDBVariable v in referencedVariables)
            {
                v.Read(line);
            }
        }

        /// <summary>
        /// Gets the study models.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="models">The models.</param>
        public static void GetStudyModels(string fileName, ArrayList models)
        {
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(fileName);
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals("model"))
                    {
                        // Models are read with no study attached, only so that they can be listed.
                        // This scans the whole file for model elements.
                        models.Add(new SDBModel(null, reader));
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Gets the study title.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="number">The number.</param>
        /// <param name="title">The title.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public static bool GetStudyTitle(string fileName, ref int number, ref string title)
        {
            bool retValue = true;
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(fileName);
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals("study"))
                    {
                        // If there are several study elements, the values of the last one are
                        // kept.
                        number = Convert.ToInt32(reader["number"]);
                        title = reader["title"];
                    }
                }
            }
            catch (Exception e)
            {
                Sytaria.Utils.Logger.Error(e.ToString());
                retValue = false;
            }
            finally
            {
                reader.Close();
            }
            return retValue;
        }

        /// <summary>
        /// Models the exists.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool ModelExists(int number)
        {
            return m_modelsHT.Contains(number);
        }

        /// <summary>
        /// Variables the exists.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool VariableExists(string name)
        {
            if (name != null)
            {
                return m_variablesHT.Contains(name);
            }
            return false;
        }

        /// <summary>
        /// Sets the default model.
        /// </summary>
        /// <param name="modelIndex">Index of the model.</param>
        public void SetDefaultModel(int modelIndex)
        {
            // An unknown number leaves the default model null and keeps the isDefault flags as
            // they were. A known number makes that model the only default.
            m_defaultModel = (SDBModel)m_modelsHT[modelIndex];
            if (m_defaultModel != null)
            {
                foreach (SDBModel model in m_models)
                {
                    model.isDefault = false;
                }
                m_defaultModel.isDefault = true;
            }
        }

        /// <summary>
        /// Adds the folder.
        /// </summary>
        /// <returns>SDBRequestFolder.</returns>
        public SDBRequestFolder AddFolder()
        {
            SDBRequestFolder folder = new SDBRequestFolder(this);
            m_folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Adds the folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns>SDBRequestFolder.</returns>
        public SDBRequestFolder AddFolder(SDBRequestFolder folder)
        {
            folder.study = this;
            m_folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Gets the folder.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <returns>SDBRequestFolder.</returns>
        public SDBRequestFolder GetFolder(string folderName)
        {
            foreach (SDBRequestFolder folder in m_folders)
            {
                // Returns the first folder whose title matches exactly, because titles are not
                // kept unique.
                if (folder.title.Equals(folderName))
                {
                    return folder;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the folder.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveFolder(SDBRequestFolder folder)
        {
            m_folders.Remove(folder);
            return true;
        }

        /// <summary>
        /// Adds the request.
        /// </summary>
        /// <param name="folder">The folder.</param>
        /// <returns>SDBRequest.</returns>
        public SDBRequest AddRequest(SDBRequestFolder folder)
        {
            return folder.AddRequest();
        }

        /// <summary>
        /// Determines whether [is valid study number] [the specified number].
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns><c>true</c> if [is valid study number] [the specified number]; otherwise, <c>false</c>.</returns>
        public static bool IsValidStudyNumber(int number)
        {
            // Valid numbers run from 1 to 999, which keeps the three-digit form of the file names.
            return (number > 0 && number < 1000);
        }

        /// <summary>
        /// Guesses the model number.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int GuessModelNumber()
        {
            // Returns the lowest model number from 1 upward that is not in use, so gaps left by
            // removed models are filled first.
            int i = 1;
            while (true)
            {
                if (!m_modelsHT.ContainsKey(i))
                {
                    break;
                }
                i++;
            }
            return i;
        }

        /// <summary>
        /// Inserts the folder.
        /// </summary>
        /// <param name="fo">The fo.</param>
        /// <param name="fc">The fc.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool InsertFolder(SDBRequestFolder fo, SDBRequestFolder fc)
        {
            int index = m_folders.IndexOf(fo);
            if (index >= 0)
            {
                // The new folder goes right after fo. If fo is not in the list, nothing is
                // inserted.
                m_folders.Insert(index + 1, fc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks this instance.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool Check()
        {
            // Clears the errors once, then collects the errors from variables, models and
            // requests, in that order.
            m_errors.Clear();
            CheckVariables(false);
            CheckModels(false);
            CheckRequests();
            return (m_errors.Count == 0);
        }

        private void ResetImportLinks()
        {
            foreach (SDBImportLink link in m_importLinks)
            {
                link.Used = 0;
            }
        }

        /// <summary>
        /// Checks the variables.
        /// </summary>
        /// <param name="clear">if set to <c>true</c> [clear].</param>
        public void CheckVariables(bool clear)
        {
            if (clear)
            {
                m_errors.Clear();
            }

            // Link use counts are cleared before the variables are built, because building a
            // variable may mark the links it uses again. IndexExternalTables then indexes only the
            // links marked here.
            ResetImportLinks();
            CheckLabels();
            CheckFileStructure();

            // m_levels is worked out again as the highest level of any variable, so a level
            // deleted from the definitions stops counting.
            m_levels = 0;
            foreach (SDBVariable v in m_variables)
            {
                if (v.level > m_levels)
                {
                    m_levels = v.level;
                }

                if (!v.Build())
                {
                    // A function is built only after its variable builds correctly, so a broken
                    // variable reports one error and not two.
                    m_errors.Add(new SDBError(m_errors.Count + 1, 0, 0, v, "Study.Errors.InvalidVariableDefinition"));
                }
                else if (v.run != null)
                {
                    if (!v.run.Build())
                    {
                        m_errors.Add(new SDBError(m_errors.Count + 1, 0, 0, v, "Study.Errors.InvalidVariableFunction", new string[]{v.run.GetBuildError()}));
                    }
                }
            }
            // Keys are checked before the tables are indexed. Indexing then skips the invalid
            // keys.
            CheckExternalTables();
            IndexExternalTables();
        }

        /// <summary>
        /// Checks the external tables.
        /// </summary>
        public void CheckExternalTables()
        {
            foreach (SDBImportLink link in m_importLinks)
            {
                // Gathers every unknown key variable of a link into a single comma-separated
                // error, such as "A, B".
                string invalidKeys = "";
                foreach (SDBExternalKey key in link.ExternalKeys)
                {
                    if (!VariableExists(key.Variable))
                    {
                        if (invalidKeys != "")
                        {
                            invalidKeys += ", ";
                        }
                        invalidKeys += key.Variable;
                    }
                }
                if (invalidKeys != "")
                {
                    string[] p = new string[] { link.Name, invalidKeys };
                    m_errors.Add(new SDBError(m_errors.Count + 1, "Study.Errors.InvalidLinkKeys", p));
                }
            }
        }

        /// <summary>
        /// Checks the labels.
        /// </summary>
        public void CheckLabels()
        {
            // Problems are gathered over all label sets first and then added as errors. A set that
            // throws is logged and left out.
            IList<string[]> params_list = new List<string[]>();
            foreach (string key in m_labelsHT.Keys)
            {
                try
                {
                    ((SDBLabels)m_labelsHT[key]).Check(params_list);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            foreach (string[] param in params_list)
            {
                m_errors.Add(new SDBError(m_errors.Count + 1, "SDBLabels.Error.DuplicateValue.Title", "SDBLabels.Error.DuplicateValue.Message", param));
            }
        }

        /// <summary>
        /// Checks the file structure.
        /// </summary>
        public void CheckFileStructure()
        {
            // A study with no record types gets one default record type and a default file
            // structure item before checking.
            if (m_recordTypes.Count == 0)
            {
                InitToDefaultFileStructure();
            }

            foreach (SDBRecordType recordType in m_recordTypes)
            {
                // The item lists of the record types are cleared before each item's Check runs.
                recordType.fileStructureItems.Clear();
            }
            foreach (SDBFileStructureItem item in m_fileStructureItems)
            {
                item.Check(this);
            }

            // An item that another item uses as parent is marked non-terminal. This runs after
            // every item has been checked, so each parent link is already set.
            foreach (SDBFileStructureItem item in m_fileStructureItems)
            {
                if (item.parentFS != null)
                {
                    item.parentFS.terminal = false;
                }
            }
        }

        /// <summary>
        /// Checks the models.
        /// </summary>
        /// <param name="clear">if set to <c>true</c> [clear].</param>
        public void CheckModels(bool clear)
        {
            if (clear)
            {
                m_errors.Clear();
            }

            bool hasDefaultModel = false;
            foreach (SDBModel m in m_models)
            {
                m.Check();
                if (m.isDefault)
                {
                    hasDefaultModel = true;
                }
            }
            // A study needs one model marked as default. With no models at all this always adds an
            // error.
            if (!hasDefaultModel)
            {
                AddError(0, 0, "Study.Errors.NoDefaultModel");
            }
        }

        /// <summary>
        /// Checks the requests.
        /// </summary>
        public void CheckRequests()
        {
            foreach (SDBRequestFolder folder in m_folders)
            {
                folder.Check();
            }
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="key">The key.</param>
        public void AddError(string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="values">The values.</param>
        public void AddError(string key, params string[] values)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, key, values));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="key">The key.</param>
        public void AddError(int line, int column, string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        public void AddError(int line, int column, SDBVariable on, string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="type">The type.</param>
        /// <param name="key">The key.</param>
        public void AddError(int line, int column, SDBRequest on, EErrorType type, string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, type, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        public void AddError(int line, int column, SDBModelItem on, string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        public void AddError(int line, int column, SDBRequestItem on, string key)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        /// <param name="values">The values.</param>
        public void AddError(int line, int column, SDBVariable on, string key, string[] values)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key, values));
        }

        public void AddError(int line, int column, SDBRequest on, EErrorType type, string key, string[] values)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, type, key, values));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        /// <param name="values">The values.</param>
        public void AddError(int line, int column, SDBModelItem on, string key, string[] values)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key, values));
        }

        /// <summary>
        /// Adds the error.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="column">The column.</param>
        /// <param name="on">On.</param>
        /// <param name="key">The key.</param>
        /// <param name="values">The values.</param>
        public void AddError(int line, int column, SDBRequestItem on, string key, string[] values)
        {
            m_errors.Add(new SDBError(m_errors.Count + 1, line, column, on, key, values));
        }

        /// <summary>
        /// Executes the request.
        /// </summary>
        /// <param name="request">The request.</param>
        public void ExecuteRequest(SDBRequest request)
        {
            // Nothing runs while any check error remains. Scripts are reset first, so each run
            // starts from their initial state.
            Check();
            if (m_errors.Count == 0)
            {
                request.study.ResetScripts();
                request.Execute(m_dataFiles, "");
            }
        }

        /// <summary>
        /// Resets the variables.
        /// </summary>
        public void ResetVariables()
        {
            foreach (SDBVariable v in m_variables)
            {
                v.Reset();
            }
        }

        /// <summary>
        /// Resets the variables.
        /// </summary>
        /// <param name="level">The level.</param>
        public void ResetVariables(int level)
        {
            foreach (SDBVariable v in m_variables)
            {
                // Resets only variables at the given level or deeper, so outer-level values carry
                // over to nested records.
                if (v.level >= level)
                {
                    v.Reset();
                }
            }
        }

        /// <summary>
        /// Indexes the external tables.
        /// </summary>
        public void IndexExternalTables()
        {
            // Builds, for each link in use, a lookup from key text to record position. Fixed-width
            // links store the record ordinal and CSV links store a character offset. Only the
            // first line seen for a given key is indexed, and later duplicates are ignored.
            foreach (SDBImportLink link in m_importLinks)
            {
                if (link.IsUsed())
                {
                    link.Build();

                    long i = 0;
                    long position = 0;
                    ArrayList indexers = new ArrayList();
                    ArrayList csvIndexers = new ArrayList();
                    bool mustIndexCsv = false;

                    // Keys that name unknown variables are skipped here. CheckExternalTables has
                    // already reported them as errors.
                    foreach (SDBExternalKey key in link.ExternalKeys)
                    {
                        string varName = key.Variable;
                        if (m_variablesHT.Contains(varName))
                        {
                            SDBVariable v = (SDBVariable)m_variablesHT[varName];
                            // The key kind is chosen by the runtime type name. A renamed or new
                            // key class falls through this switch and adds no column to the key.
                            switch (key.GetType().Name)
                            {
                                case "SDBExternalStdKey":
                                    SDBExternalStdKey stdKey = (SDBExternalStdKey)key;
                                    ArrayList indexer = new ArrayList();
                                    indexer.Add(stdKey.From);
                                    indexer.Add(stdKey.To);
                                    indexers.Add(indexer);
                                    break;
                                case "SDBExternalCsvKey":
                                    SDBExternalCsvKey csvKey = (SDBExternalCsvKey)key;
                                    csvIndexers.Add(csvKey.Field);
                                    // One CSV key is enough to index the whole link as CSV. Any
                                    // fixed-width keys on the same link are then left out of the
                                    // key.
                                    mustIndexCsv = true;
                                    break;
                            }
                        }
                    }

                    try
                    {
                        using (SDBStreamReader streamReader = new SDBStreamReader(link.File))
                        {
                            // retain encoding of data file
                            link.CurrentEncoding = streamReader.CurrentEncoding;
                            // The file's own byte-order mark (if its first bytes are the
                            // encoding's preamble) and line break ("\r\n" or "\n") fix the offsets.
                            int lineBreak;
                            using (FileStream bytes = File.OpenRead(link.File))
                            {
                                byte[] preamble = link.CurrentEncoding.GetPreamble(), head = new byte[preamble.Length];
                                bytes.Read(head, 0, head.Length);
                                link.MarkLength = System.Linq.Enumerable.SequenceEqual(head, preamble) ? head.Length : 0;
                                bytes.Position = position = link.MarkLength;
                                int b, last = 0;
                                while ((b = bytes.ReadByte()) != -1 && b != '\n') last = b;
                                lineBreak = last == '\r' ? 2 : 1;
                            }

                            string line = null;
                            while ((line = streamReader.ReadLine()) != null)
                            {
                                string key = "";
                                if (!mustIndexCsv)
                                {
                                    for (int col = 0; col < indexers.Count; col++)
                                    {
                                        ArrayList index = new ArrayList();
                                        index = (ArrayList)indexers[col];
                                        int from = (int)index[0];
                                        int to = (int)index[1];
                                        // From and To are 1-based and inclusive. With From=3 and
                                        // To=5, the line "abcdefg" gives "cde". Each part ends
                                        // with SDBImportLink.separator, so that "ab"+"c" and
                                        // "a"+"bc" do not build the same key.
                                        key += line.Substring(from - 1, to - from + 1).Trim() + SDBImportLink.separator;
                                    }

                                    if (!link.IndexHT.ContainsKey(key))
                                    {
                                        link.IndexHT.Add(key, i);
                                        // The record length includes the line break.
                                        // Each later record must have the same length, because
                                        // this index stores record numbers rather than offsets.
                                        if (i == 0)
                                        {
                                            link.RecordLength = line.Length + lineBreak;
                                        }
                                        else if (link.RecordLength != (line.Length + lineBreak))
                                        {
                                            SDBMessages.DisplayError(link.File, "Study.Errors.ImportInvalidRecordLength", new string[] { (i + 1).ToString() });
                                        }
                                    }
                                    // i counts every line, even lines with duplicate keys, so the
                                    // stored value stays the true record number.
                                    i++;
                                }
                                else
                                {
                                    for (int col = 0; col < csvIndexers.Count; col++)
                                    {
                                        int fieldNumber = (int)csvIndexers[col];
                                        // CSV fields are split with this study's own separator,
                                        // delimiter and escape, not with settings of the link.
                                        key += FieldValue(line, fieldNumber).Trim() + SDBImportLink.separator;
                                    }
                                    if (!link.IndexHT.ContainsKey(key))
                                    {
                                        link.IndexHT.Add(key, position);
                                    }
                                    // The offset adds the file's line break after every line.
                                    // With "\r\n" and no mark, lines of 10 and 8 characters start
                                    // at 0 and 12, and the next line starts at 22.
                                    position += line.Length + lineBreak;
                                    // For CSV, RecordLength keeps the longest line plus its
                                    // break, which gives the largest read that one record can need.
                                    if (link.RecordLength < (line.Length + lineBreak))
                                    {
                                        link.RecordLength = line.Length + lineBreak;
                                    }
                                }
                            }
                            streamReader.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        // A file that cannot be read becomes a study error instead of an
                        // exception. The index built so far for that link is kept.
                        string[] inf = new string[] { link.Name, link.File };
                        m_errors.Add(new SDBError(m_errors.Count + 1, "Study.Errors.InvalidLinkFile", inf));
                        Logger.Error(link.Name + " " + link.File, e);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the next field.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="fieldPosition">The field position.</param>
        /// <param name="lineLength">Length of the line.</param>
        /// <param name="cSeparator">The c separator.</param>
        /// <param name="cDelimitor">The c delimitor.</param>
        /// <param name="cEscape">The c escape.</param>
        /// <returns>System.String.</returns>
        protected string GetNextField(string line, ref int fieldPosition, int lineLength, int cSeparator, int cDelimitor, int cEscape)
        {
            // Reads one field starting at fieldPosition and leaves fieldPosition just past it. For
            // an unquoted field it stops on the separator, and the caller skips that separator. It
            // returns null when the start is already at or past the end of the line, and also when
            // a delimited field is never closed.
            if (fieldPosition >= lineLength)
            {
                return null;
            }

            int c = line[fieldPosition];
            string value = "";

            bool escaped = false;

            // A field that starts with the delimiter is read up to its matching closing delimiter.
            // Separators inside it are kept as text, so with ';' and '"' the line "a;b";c gives
            // a;b as the first field.
            if (c == cDelimitor)
            {
                fieldPosition++;

                while (fieldPosition < lineLength)
                {
                    c = line[fieldPosition++];

                    // When the escape character is the same as the delimiter, a doubled delimiter
                    // stands for one literal delimiter. The field "a""b";x reads as a"b. A
                    // delimiter followed by a separator, or by the end of the line, is taken as
                    // the closing one.
                    if (c == cEscape && !escaped)
                    {
                        if (cEscape == cDelimitor)
                        {
                            if (fieldPosition == lineLength || line[fieldPosition] == cSeparator)
                            {
                                escaped = false;
                            }
                            else
                            {
                                escaped = true;
                            }
                        }
                        else
                        {
                            // With a separate escape character, such as the default backslash, the
                            // next character is taken as it is, even when it is the delimiter.
                            escaped = true;
                        }
                    }
                    else if (escaped || c != cDelimitor)
                    {
                        value += (char)c;
                        escaped = false;
                        // A delimiter taken as text after a separate escape character does not
                        // close the field.
                        if (cEscape != cDelimitor)
                        {
                            continue;
                        }
                    }

                    // The closing delimiter is never added to the value. When escape and delimiter
                    // are the same character, the field only ends where the delimiter is followed
                    // by a separator or the end of the line.
                    if (c == cDelimitor && !escaped)
                    {
                        if (cEscape != cDelimitor || fieldPosition == lineLength || line[fieldPosition] == cSeparator)
                        {
                            return value;
                        }
                    }
                }
            }
            else
            {
                // In an unquoted field the escape character lets a separator pass as text. With
                // ';' and '\', the line a\;b;c gives a;b as the first field.
                while (fieldPosition < lineLength)
                {
                    c = line[fieldPosition++];
                    if (c == cSeparator && !escaped)
                    {
                        // Steps back so that fieldPosition rests on the separator. FieldValue then
                        // steps over it with its own fieldPosition++.
                        fieldPosition--;
                        break;
                    }
                    if (c == cEscape && !escaped)
                    {
                        escaped = true;
                    }
                    else
                    {
                        value += (char)c;
                        escaped = false;
                    }
                }
                return value;
            }

            // Reached only when a delimited field runs to the end of the line without a closing
            // delimiter.
            return null;
        }

        /// <summary>
        /// Gets the value of the field.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="field">The field.</param>
        /// <returns>System.String.</returns>
        public string FieldValue(string line, int field)
        {
            // Returns the 1-based field number field of line, trimmed, using the study's
            // separator, delimiter and escape. It returns "" when the line has fewer fields, or
            // when field is zero or negative. It returns null if anything throws.
            try
            {
                // An empty separator falls back to a comma. Only the first character of each
                // setting is used.
                int cSeparator = ',';
                if (m_separator.Length > 0)
                {
                    cSeparator = m_separator[0];
                }

                // An empty delimiter or escape becomes character code 0, so no ordinary character
                // will match it.
                int cDelimitor = 0;
                if (m_delimitor.Length > 0)
                {
                    cDelimitor = m_delimitor[0];
                }

                int cEscape = 0;
                if (m_escape.Length > 0)
                {
                    cEscape = m_escape[0];
                }

                // A null line is treated as empty, so the result is "".
                int lineLength = line == null ? 0 : line.Length;

                int currentField = 1;

                int fieldPosition = 0;
                string value = "";
                // Skips the fields before the wanted one. For "x;y;z" and field 2, the first pass
                // reads "x" and moves fieldPosition from 1 to 2, and then "y" is read below.
                while (currentField < field)
                {
                    if (fieldPosition >= lineLength)
                    {
                        break;
                    }

                    value = GetNextField(line, ref fieldPosition, lineLength, cSeparator, cDelimitor, cEscape);
                    // An unterminated delimited field stops the skip. currentField then stays
                    // below field, and "" is returned.
                    if (value == null)
                    {
                        break;
                    }
                    fieldPosition++;
                    currentField++;
                }

                // The value of the last skipped field is thrown away here, so that only the
                // requested field can be returned.
                value = "";
                if (currentField == field)
                {
                    if (fieldPosition < lineLength)
                    {
                        value = GetNextField(line, ref fieldPosition, lineLength, cSeparator, cDelimitor, cEscape);
                        fieldPosition++;
                    }
                }
                return value.Trim();
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool isImportStdLinkUsed(int index)
        {
            foreach (SDBVariable v in m_variables)
            {
                if (v.run != null && v.isImportVariable() && ((SDBFunctionImport)v.run).ImportLinkIndex == index)
                {
                    return true;
                }
            }
            return false;
        }

        public bool isImportCsvLinkUsed(int index)
        {
            foreach (SDBVariable v in m_variables)
            {
                if (v.run != null && v.isImportCsvVariable() && ((SDBFunctionImportCsv)v.run).ImportCsvLinkIndex == index)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveImportStdLink(int index)
        {
            foreach (SDBVariable v in m_variables)
            {
                // After the link at index is removed, every later import variable moves down one
                // place so it keeps pointing at the same link. This has to run after the removal,
                // because variables that used the removed link are not changed.
                if (v.run != null && v.isImportVariable() && ((SDBFunctionImport)v.run).ImportLinkIndex > index)
                {
                    ((SDBFunctionImport)v.run).ImportLinkIndex = ((SDBFunctionImport)v.run).ImportLinkIndex - 1;
                }
            }
        }

        public void RemoveImportCsvLink(int index)
        {
            foreach (SDBVariable v in m_variables)
            {
                // Does the same for CSV links: later indexes move down by one so they keep their
                // target.
                if (v.run != null && v.isImportCsvVariable() && ((SDBFunctionImportCsv)v.run).ImportCsvLinkIndex > index)
                {
                    ((SDBFunctionImportCsv)v.run).ImportCsvLinkIndex = ((SDBFunctionImportCsv)v.run).ImportCsvLinkIndex - 1;
                }
            }
        }

        /// <summary>
        /// Opens the used links.
        /// </summary>
        public void OpenUsedLinks()
        {
            foreach (SDBImportLink link in m_importLinks)
            {
                if (link.IsUsed())
                {
                    link.OpenLink();
                }
            }
        }

        /// <summary>
        /// Closes the used links.
        /// </summary>
        public void CloseUsedLinks()
        {
            foreach (SDBImportLink link in m_importLinks)
            {
                if (link.IsUsed())
                {
                    link.CloseLink();
                }
            }
        }

        /// <summary>
        /// Adds the export request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="exportRequest">The export request.</param>
        /// <returns>SDBExportRequest.</returns>
        public Sytaria.Export.SDBExportRequest AddExportRequest(int index, Sytaria.Export.SDBExportRequest exportRequest)
        {
            // The request is inserted at index, and an index past the end throws.
            m_exportRequests.Insert(index, exportRequest);
            return exportRequest;
        }

        /// <summary>
        /// Adds the export request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="title">The title.</param>
        /// <returns>SDBExportRequest.</returns>
        public Sytaria.Export.SDBExportRequest AddExportRequest(int index, string title)
        {
            Sytaria.Export.SDBExportRequest exportRequest = new Sytaria.Export.SDBExportRequest(this);
            exportRequest.title = title;
            m_exportRequests.Insert(index, exportRequest);
            return exportRequest;
        }


        /// <summary>
        /// Removes the export request.
        /// </summary>
        /// <param name="exportRequest">The export request.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveExportRequest(Sytaria.Export.SDBExportRequest exportRequest)
        {
            m_exportRequests.Remove(exportRequest);
            return true;
        }

        /// <summary>
        /// Adds the rectification request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="rectificationRequest">The rectification request.</param>
        /// <returns>SDBRectificationRequest.</returns>
        public Sytaria.Rectification.SDBRectificationRequest AddRectificationRequest(int index, Sytaria.Rectification.SDBRectificationRequest rectificationRequest)
        {
            m_rectificationRequests.Insert(index, rectificationRequest);
            return rectificationRequest;
        }

        /// <summary>
        /// Adds the rescut model building request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="rescutModelRequest">The rescut model request.</param>
        /// <returns>SDBRescutModelBuildingRequest.</returns>
        public Sytaria.Rescut.SDBRescutModelBuildingRequest AddRescutModelBuildingRequest(int index, Sytaria.Rescut.SDBRescutModelBuildingRequest rescutModelRequest)
        {
            m_rescutModelBuildingRequests.Insert(index, rescutModelRequest);
            return rescutModelRequest;
        }
        /// <summary>
        /// Adds the rescut model building request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="title">The title.</param>
        /// <returns>SDBRescutModelBuildingRequest.</returns>
        public Sytaria.Rescut.SDBRescutModelBuildingRequest AddRescutModelBuildingRequest(int index, string title)
        {
            Sytaria.Rescut.SDBRescutModelBuildingRequest rescutModelRequest = new Sytaria.Rescut.SDBRescutModelBuildingRequest(this);
            rescutModelRequest.title = title;
            m_rescutModelBuildingRequests.Insert(index, rescutModelRequest);
            return rescutModelRequest;
        }

        /// <summary>
        /// Adds the rectification request.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="title">The title.</param>
        /// <returns>SDBRectificationRequest.</returns>
        public Sytaria.Rectification.SDBRectificationRequest AddRectificationRequest(int index, string title)
        {
            Sytaria.Rectification.SDBRectificationRequest rectificationRequest = new Sytaria.Rectification.SDBRectificationRequest(this);
            rectificationRequest.title = title;
            m_rectificationRequests.Insert(index, rectificationRequest);

            return rectificationRequest;
        }

        /// <summary>
        /// Removes the rectification request.
        /// </summary>
        /// <param name="rectificationRequest">The rectification request.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveRectificationRequest(Sytaria.Rectification.SDBRectificationRequest rectificationRequest)
        {
            m_rectificationRequests.Remove(rectificationRequest);
            return true;
        }

        /// <summary>
        /// Removes the rescut model building request.
        /// </summary>
        /// <param name="rescutModelRequest">The rescut model request.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise</returns>
        public bool RemoveRescutModelBuildingRequest(Sytaria.Rescut.SDBRescutModelBuildingRequest rescutModelRequest)
        {
            m_rescutModelBuildingRequests.Remove(rescutModelRequest);
            return true;
        }

        private IList<SDBReportModel> m_reportModels = new List<SDBReportModel>();

        public void AddReportModel(SDBReportModel reportModel)
        {
            m_reportModels.Add(reportModel);
        }

        public void AddReportModel(int index, SDBReportModel reportModel)
        {
            m_reportModels.Insert(index, reportModel);
        }

        public void RemoveReportModel(SDBReportModel reportModel)
        {
            m_reportModels.Remove(reportModel);
        }

        /// <summary>
        /// Inits to default file structure.
        /// </summary>
        public void InitToDefaultFileStructure()
        {
            SDBRecordType recordType = new SDBRecordType(this);
            m_recordTypes.Add(recordType);

            SDBRecordTypeRule rule = new SDBRecordTypeRule();
            recordType.Add(rule);

            SDBFileStructureItem sdbFileStructureItem = new SDBFileStructureItem(this);
            // The default item uses 0 for parent, from and to.
            sdbFileStructureItem.parent = 0;
            sdbFileStructureItem.from = 0;
            sdbFileStructureItem.to = 0;

            m_fileStructureItems.Add(sdbFileStructureItem);
        }

        /// <summary>
        /// Resets the scripts.
        /// </summary>
        public void ResetScripts()
        {
            foreach (SDBVariable v in variables)
            {
                SDBScript s = v.run as SDBScript;
                if (s != null)
                {
                    s.ResetScript();
                }
            }
        }

        /// <summary>
        /// Runs the begin scripts.
        /// </summary>
        public void RunBeginScripts()
        {
            foreach (SDBVariable v in variables)
            {
                SDBScript s = v.run as SDBScript;
                if (s != null)
                {
                    // This only sets a flag. The begin part of each script runs on that script's
                    // next execution.
                    s.RunBeginScript = true;
                }
            }
        }

        /// <summary>
        /// Gets the name of the log file.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetLogFileName()
        {
            return FileName() + ".log";
        }

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void LogError(string msg)
        {
            try
            {
                // Appends to a log next to the study file, such as E_007.sdb.log. Any failure to
                // write is ignored.
                using (TextWriter w = new StreamWriter(GetLogFileName(), true))
                {
                    DateTime d = DateTime.Now;
                    w.WriteLine("{0} {1}", d.ToLongDateString(), d.ToLongTimeString());
                    w.WriteLine(msg);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Logs the key value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void LogKeyValue(string key, string value)
        {
            try
            {
                using (TextWriter w = new StreamWriter(GetLogFileName(), true))
                {
                    w.WriteLine("{0} {1}", key, value);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears the debug buffers.
        /// </summary>
        public void ClearDebugBuffers()
        {
            foreach (SDBVariable v in m_variables)
            {
                if (v.run != null && v.run is SDBScript)
                {
                    v.run.Reset();
                }
            }
        }

        /// <summary>
        /// Variableses for universe.
        /// </summary>
        /// <returns>IList&lt;SDBVariable&gt;.</returns>
        public IList<SDBVariable> VariablesForUniverse()
        {
            IList<SDBVariable> list = new List<SDBVariable>();
            foreach (SDBVariable variable in variables)
            {
                // Only base variables with dimension 1 are offered.
                if (variable.type == EVariableType.BASE && variable.dimension == 1)
                {
                    list.Add(variable);
                }
            }
            return list;
        }

        public SDBExportStudyImage AddExportStudyImageRequest(int index, SDBExportStudyImage exportStudyImageRequest)
        {
            m_exportStudyImageRequests.Insert(index, exportStudyImageRequest);
            return exportStudyImageRequest;
        }

        public bool RemoveExportStudyImageRequest(SDBExportStudyImage exportStudyImageRequest)
        {
            m_exportStudyImageRequests.Remove(exportStudyImageRequest);
            return true;
        }

        bool m_useCacheWhenPossible = false;
        /// <summary>
        /// Gets or sets a value indicating whether [use cache when possible].
        /// </summary>
        /// <value><c>true</c> if [use cache when possible]; otherwise, <c>false</c>.</value>
        public bool UseCacheWhenPossible
        {
            get { return m_useCacheWhenPossible; }
            set { m_useCacheWhenPossible = value; }
        }


        bool m_restoreUsedVariablesOnly = true;
        /// <summary>
        /// Gets or sets a value indicating whether [restore used variables only].
        /// </summary>
        /// <value><c>true</c> if [restore used variables only]; otherwise, <c>false</c>.</value>
        public bool RestoreUsedVariablesOnly
        {
            get { return m_restoreUsedVariablesOnly; }
            set { m_restoreUsedVariablesOnly = value; }
        }

        bool m_useInMemoryCache = false;
        /// <summary>
        /// Gets or sets a value indicating whether [use in memory cache].
        /// </summary>
        /// <value><c>true</c> if [use in memory cache]; otherwise, <c>false</c>.</value>
        public bool UseInMemoryCache
        {
            get { return m_useInMemoryCache; }
            set { m_useInMemoryCache = value; }
        }

        private bool m_stopExecution = false;
        /// <summary>
        /// Gets or sets a value indicating whether [stop execution].
        /// </summary>
        /// <value><c>true</c> if [stop execution]; otherwise, <c>false</c>.</value>
        public bool StopExecution
        {
            get { return m_stopExecution; }
            set { m_stopExecution = value; }
        }

        private SDBTopicsData m_topics = new SDBTopicsData();
        /// <summary>
        /// Gets the topics.
        /// </summary>
        /// <value>The topics.</value>
        public SDBTopicsData Topics
        {
            get { return m_topics; }
        }

        /// <summary>
        /// Gets or sets the current line.
        /// </summary>
        /// <value>The current line.</value>
        public int currentLine
        {
            get { return m_currentLine; }
            set { m_currentLine = value; }
        }
        /// <summary>
        /// Gets or sets the rank n f.
        /// </summary>
        /// <value>The rank n f.</value>
        public int rankNF
        {
            get { return m_rankNF; }
            set { m_rankNF = value; }
        }
        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        /// <value>The rank.</value>
        public int rank
        {
            get { return m_rank; }
            set { m_rank = value; }
        }
        /// <summary>
        /// Gets or sets the N q.
        /// </summary>
        /// <value>The N q.</value>
        public int NQ
        {
            get { return m_NQ; }
            set { m_NQ = value; }
        }

        /// <summary>
        /// Gets the report models.
        /// </summary>
        /// <value>The report models.</value>
        public IList<SDBReportModel> ReportModels
        {
            get { return m_reportModels; }
        }

        /// <summary>
        /// Gets or sets the default data file.
        /// </summary>
        /// <value>The default data file.</value>
        public string DefaultDataFile
        {
            get { return m_defaultDataFile; }
            set { m_defaultDataFile = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [open for read only].
        /// </summary>
        /// <value><c>true</c> if [open for read only]; otherwise, <c>false</c>.</value>
        public bool openForReadOnly
        {
            get { return m_openForReadOnly; }
            set { m_openForReadOnly = value; }
        }

    }
}
