/*
 * Describes a report for a study: a title, the last output file, and a selection of request
 * folders, each taken whole or limited to chosen requests. Three dictionaries keyed by folder
 * title hold the selection. m_folders holds the folders, m_all marks whole folders by key
 * presence, and m_requests holds explicit picks, which survive while a folder is marked whole.
 * ToXML and Load save and restore the selection by titles, resolving them against the study on
 * load. As an SDBCollection the model exposes date and title as two values. StartTransaction,
 * Commit and Rollback snapshot and restore the title and selection around an edit.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Sytaria.Requests;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Reports
{
    public class SDBReportModel : SDBCollection
    {
        protected SDBStudy m_study;
        public SDBStudy Study
        {
            get
            {
                return m_study;
            }
        }

        /// <summary>
        /// Set to the creation time. Only Load replaces it, and it is shown and saved as a short
        /// date.
        /// </summary>
        protected DateTime m_date = DateTime.Now;
        protected String m_title;
        public String Title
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

        /// <summary>
        /// Title saved by StartTransaction for use by Rollback.
        /// </summary>
        protected String m_copyTitle;

        protected String m_lastFile;
        public String LastFile
        {
            get
            {
                return m_lastFile;
            }

            set
            {
                m_lastFile = value;
            }
        }

        /// <summary>
        /// Keyed by folder title, so two folders with the same title cannot both be selected.
        /// </summary>
        protected IDictionary<String, SDBRequestFolder> m_folders = new Dictionary<String, SDBRequestFolder>();
        public ICollection<SDBRequestFolder> Folders
        {
            get
            {
                return m_folders.Values;
            }
        }

        /// <summary>
        /// A title's presence means the whole folder is used; every value stored here is true.
        /// </summary>
        protected IDictionary<String, bool> m_all = new Dictionary<String, bool>();

        /// <summary>
        /// Explicit picks per folder title. They are kept while m_all marks the folder whole, so
        /// clearing that flag brings the earlier picks back.
        /// </summary>
        protected IDictionary<string, IList<SDBRequest>> m_requests = new Dictionary<string, IList<SDBRequest>>();

        /// <summary>
        /// Snapshots filled by StartTransaction and emptied by Commit or Rollback.
        /// </summary>
        protected IDictionary<String, SDBRequestFolder> m_copyFolders = new Dictionary<String, SDBRequestFolder>();
        protected IDictionary<String, bool> m_copyAll = new Dictionary<String, bool>();
        protected IDictionary<string, IList<SDBRequest>> m_copyRequests = new Dictionary<string, IList<SDBRequest>>();


        public SDBReportModel(SDBStudy study)
        {
            m_study = study;
        }


        public SDBReportModel(XmlNode xmlReportModelNode, SDBStudy study)
            : this(study)
        {
            Load(xmlReportModelNode);
        }


        public void ToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("reportmodel");
            // The date is written in the current culture's short format, and Load reads it back
            // with GetShortDate.
            xmlWriter.WriteAttributeString("date", m_date.ToShortDateString());
            xmlWriter.WriteAttributeString("title", m_title);
            if (!String.IsNullOrEmpty(m_lastFile))
            {
                xmlWriter.WriteAttributeString("lastFile", m_lastFile);
            }
            // A folder marked all writes all="1" and nothing more. A folder without the flag
            // writes all="0" and, if it has a selection list, a reportmodelfolderselection element
            // with one reportmodelfolderrequest per request title, even when that list is empty.
            foreach (KeyValuePair<String, SDBRequestFolder> keyValue in m_folders)
            {
                xmlWriter.WriteStartElement("reportmodelfolder");
                String title = keyValue.Key;
                xmlWriter.WriteAttributeString("title", title);
                bool all = false;
                // A missing key leaves all false, so a folder without the flag writes 0.
                m_all.TryGetValue(title, out all);
                xmlWriter.WriteAttributeString("all", all ? "1" : "0");
                if (!all)
                {
                    IList<SDBRequest> requests = null;
                    if (m_requests.TryGetValue(title, out requests))
                    {
                        xmlWriter.WriteStartElement("reportmodelfolderselection");
                        foreach (SDBRequest request in requests)
                        {
                            xmlWriter.WriteStartElement("reportmodelfolderrequest");
                            xmlWriter.WriteAttributeString("title", request.title);
                            xmlWriter.WriteEndElement();
                        }
                        xmlWriter.WriteEndElement();
                    }
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }


        public void Load(XmlNode xmlReportModelNode)
        {
            // Load adds to the dictionaries without clearing them, so it expects a fresh model
            // such as the XML constructor creates.
            m_date = SDBXmlReader.GetShortDate(xmlReportModelNode, "date");
            m_title = SDBXmlReader.GetString(xmlReportModelNode, "title");
            m_lastFile = SDBXmlReader.GetString(xmlReportModelNode, "lastFile");

            foreach (XmlNode xmlReportModelFolderNode in xmlReportModelNode.ChildNodes)
            {
                String title = SDBXmlReader.GetString(xmlReportModelFolderNode, "title");
                // Folders are matched by title. A title the study no longer has is dropped
                // silently, together with its requests.
                SDBRequestFolder folder = m_study.GetFolder(title);
                if (folder != null)
                {
                    // Dictionary.Add throws if the XML lists the same folder title twice.
                    m_folders.Add(title, folder);
                    if (SDBXmlReader.GetBool(xmlReportModelFolderNode, "all"))
                    {
                        m_all.Add(title, true);
                    }
                    else
                    {
                        foreach (XmlNode xmlReportModelFolderSelectionNode in xmlReportModelFolderNode.ChildNodes)
                        {
                            if (xmlReportModelFolderSelectionNode.Name.Equals("reportmodelfolderselection"))
                            {
                                foreach (XmlNode xmlReportModelFolderRequestNode in xmlReportModelFolderSelectionNode.ChildNodes)
                                {
                                    String reqTitle = SDBXmlReader.GetString(xmlReportModelFolderRequestNode, "title");
                                    // Requests are looked up by title within that folder, and
                                    // unknown titles are skipped. m_requests gets an entry only
                                    // once a request resolves, and a title listed twice is added
                                    // twice.
                                    SDBRequest request = folder.GetRequest(reqTitle);
                                    if (request != null)
                                    {
                                        IList<SDBRequest> requests = null;
                                        if (!m_requests.TryGetValue(title, out requests))
                                        {
                                            requests = new List<SDBRequest>();
                                            m_requests.Add(title, requests);
                                        }
                                        requests.Add(request);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        public bool IsFolderSelected(SDBRequestFolder folder)
        {
            return m_folders.ContainsKey(folder.title);
        }

        public bool IsFolderAllRequestsSelected(SDBRequestFolder folder)
        {
            return m_all.ContainsKey(folder.title);
        }

        /// <summary>
        /// Returns the live list when one exists, so changes to it change the model. Otherwise it
        /// returns a new empty list that is not stored.
        /// </summary>
        public IList<SDBRequest> GetFolderSelectedRequests(SDBRequestFolder folder)
        {
            IList<SDBRequest> requests;
            if (m_requests.TryGetValue(folder.title, out requests))
            {
                return requests;
            }

            return new List<SDBRequest>();
        }

        public bool IsFolderRequestSelected(SDBRequest request)
        {
            if (request == null) return false;
            SDBRequestFolder folder = request.folder;
            if (folder == null) return false;
            IList<SDBRequest> requests = null;
            if (!m_requests.TryGetValue(folder.title, out requests))
            {
                return false;
            }
            // Checks only the explicit picks: a request in a folder marked all that was never
            // picked one by one gives false.
            return requests.Contains(request);
        }

        public void AddFolder(SDBRequestFolder folder, bool all = true)
        {
            // A null folder is ignored, and a folder already present keeps its flag and picks.
            if (folder == null || m_folders.ContainsKey(folder.title)) return;
            m_folders.Add(folder.title, folder);
            if (all)
            {
                m_all.Add(folder.title, true);
            }
            // Unlike Load, AddFolder always creates a selection list, even when all is true.
            m_requests.Add(folder.title, new List<SDBRequest>());
        }

        public void RemoveFolder(SDBRequestFolder folder)
        {
            if (folder == null || !m_folders.ContainsKey(folder.title)) return;
            m_folders.Remove(folder.title);
            m_all.Remove(folder.title);
            m_requests.Remove(folder.title);
        }

        public bool AddFolderRequest(SDBRequest request)
        {
            SDBRequestFolder folder = request.folder;
            if (folder == null) return false;

            // A request from an unselected folder adds that folder without the all flag; a folder
            // already marked all keeps its flag.
            if (!m_folders.ContainsKey(folder.title))
            {
                AddFolder(folder, false);
            }

            IList<SDBRequest> requests = null;
            // Folders loaded from XML with all="1", or whose requests did not resolve, have no
            // list yet, so one is created here.
            if (!m_requests.TryGetValue(folder.title, out requests))
            {
                requests = new List<SDBRequest>();
                m_requests.Add(folder.title, requests);
            }

            // Duplicates are ignored, so adding the same request twice still leaves one entry.
            if (!requests.Contains(request)) requests.Add(request);
            return true;
        }

        public void RemoveFolderRequest(SDBRequest request)
        {
            SDBRequestFolder folder = request.folder;
            if (folder == null) return;
            IList<SDBRequest> requests = null;
            if (!m_requests.TryGetValue(folder.title, out requests))
            {
                return;
            }
            // The folder stays selected even when its list becomes empty.
            requests.Remove(request);
        }



        public void SetFolderAllRequests(SDBRequestFolder folder, bool all)
        {
            // Only the flag changes: the folder is not added to m_folders, and m_requests is left
            // untouched.
            if (folder == null) return;

            if (all)
            {
                // Uses indexer assignment, so setting true twice does not throw as Add would.
                m_all[folder.title] = true;
                return;
            }

            m_all.Remove(folder.title);
        }



        protected override int GetCount()
        {
            // Two values: index 0 is the date, index 1 the title.
            return 2;
        }

        protected override Object GetValue(int index)
        {
            switch (index)
            {
                case 0:
                    return m_date.ToShortDateString();
                case 1:
                    return m_title;
            }
            return null;
        }

        protected override void SetValue(int index, object value)
        {
            switch (index)
            {
                case 0:
                    // The date is read-only here, so writes to index 0 are ignored.
                    break;
                case 1:
                    m_title = (String)value;
                    break;
            }    
        }

        private void CopyRequests(IEnumerable<KeyValuePair<string, IList<SDBRequest>>> from, IDictionary<string, IList<SDBRequest>> to)
        {
            to.Clear();
            foreach (var kv in from)
            {
                // Each list is copied, so a later Add or Remove on one side does not reach the
                // other; the SDBRequest objects themselves are shared.
                to.Add(kv.Key, new List<SDBRequest>(kv.Value));
            }
        }

        public override void StartTransaction()
        {
            // A second call while a transaction is open keeps the first snapshot.
            if (!inTransaction)
            {
                // LastFile and the date are not snapshotted, so Rollback leaves them as they are.
                m_copyTitle = m_title;
                foreach (KeyValuePair<String, SDBRequestFolder> kv in m_folders)
                {
                    // Folder objects are shared with the snapshot; only the dictionary entries are
                    // copied.
                    m_copyFolders.Add(kv);
                }
                foreach (KeyValuePair<String, bool> kv in m_all)
                {
                    m_copyAll.Add(kv);
                }
                CopyRequests(m_requests, m_copyRequests);
                inTransaction = true;
            }
        }


        public override void Commit()
        {
            if (inTransaction)
            {
                m_copyTitle = "";
                m_copyFolders.Clear();
                m_copyAll.Clear();
                m_copyRequests.Clear();

                inTransaction = false;
            }
        }

        public override void Rollback()
        {
            if (inTransaction)
            {
                // Restores by clearing and re-adding, so entries added after StartTransaction
                // disappear and removed ones come back.
                m_title = m_copyTitle;
                m_folders.Clear();
                foreach (KeyValuePair<String, SDBRequestFolder> kv in m_copyFolders)
                {
                    m_folders.Add(kv);
                }
                m_all.Clear();
                foreach (KeyValuePair<String, bool> kv in m_copyAll)
                {
                    m_all.Add(kv);
                }
                CopyRequests(m_copyRequests, m_requests);

                // The snapshots are emptied so that the next StartTransaction starts from empty
                // dictionaries and its Add calls meet no old keys.
                m_copyFolders.Clear();
                m_copyAll.Clear();
                m_copyRequests.Clear();

                inTransaction = false;
            }
        }

        public SDBReportModel Clone()
        {
            // The copy gets a fresh date from its constructor and no LastFile. Title, folders,
            // flags and the selection lists are copied.
            SDBReportModel copy = new SDBReportModel(m_study);
            copy.Title = m_title;
            foreach (KeyValuePair<String, SDBRequestFolder> kv in m_folders)
            {
                copy.m_folders.Add(kv);
            }
            foreach (KeyValuePair<String, bool> kv in m_all)
            {
                copy.m_all.Add(kv);
            }
            CopyRequests(m_requests, copy.m_requests);
            return copy;
        }
    }
}
