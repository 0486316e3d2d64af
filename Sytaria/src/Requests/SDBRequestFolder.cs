/*
 * Keeps a titled, ordered list of requests for one study and saves it as a folder element whose
 * children are the requests. Load reads the title, then builds a request from each child node and
 * attaches it through AddRequest, which points the request back at this folder. To the
 * SDBCollection base, the folder shows one value: its title. Clone deep-copies every request into
 * a new folder on the same study. Execute runs the requests in list order.
 */
namespace Sytaria.Requests
{

using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Study;

    public class SDBRequestFolder:
        Sytaria.Utils.SDBCollection
    {
        private Sytaria.Study.SDBStudy m_study;

        private string m_title;

        public string title
        {
            get
            {
                return(m_title);
            }
            set
            {
                m_title = value;
            }
        }

        public ArrayList requests
        {
            get
            {
                return(m_requests);
            }
        }

        /// <summary>
        /// Holds SDBRequest objects in order. The list is untyped, so the casts in SwapRequests and
        /// in the foreach loops assume nothing else is added.
        /// </summary>
        private ArrayList m_requests = new ArrayList();

        public Sytaria.Study.SDBStudy study
        {
            get
            {
                return(m_study);
            }
            set
            {
                m_study = value;
            }
        }

        public SDBRequestFolder(
            Sytaria.Study.SDBStudy study)
        {
            m_title = "New Folder";
            m_study = study;
        }

        public SDBRequestFolder(
            XmlNode xmlFolder,
            Sytaria.Study.SDBStudy study)
        {
            // The study is stored before Load, so it is already in place while the child requests
            // are built with this folder.
            m_study = study;
            Load(xmlFolder);
        }

        protected void Load(XmlNode xmlFolder)
        {
            m_title = Sytaria.Utils.SDBXmlReader.GetString(xmlFolder, "title");

            // Every child node becomes a request, whatever its element name.
            foreach(XmlNode request in xmlFolder.ChildNodes)
            {
                SDBRequest r = new SDBRequest(request, this);
                this.AddRequest(r);
            }
        }

        public SDBRequest AddRequest()
        {
            // The constructor gives the new request this folder, so, unlike the other overload, no
            // folder assignment follows.
            SDBRequest r = new SDBRequest(this);
            m_requests.Add(r);
            return(r);
        }

        public SDBRequest AddRequest(SDBRequest request)
        {
            m_requests.Add(request);
            request.folder = this;
            return(request);
        }

        public SDBRequest InsertRequest(int index)
        {
            SDBRequest r = new SDBRequest(this);
            // ArrayList.Insert appends when index equals Count and throws
            // ArgumentOutOfRangeException when index is negative or larger than Count.
            m_requests.Insert(index, r);
            return(r);
        }

        public SDBRequest InsertRequest(int index, SDBRequest request)
        {
            // Unlike AddRequest(SDBRequest), this overload leaves request.folder as it was.
            m_requests.Insert(index, request);
            return(request);
        }

        public bool RemoveRequest(SDBRequest request)
        {
            // Only the first matching entry is removed. An absent request leaves the list
            // unchanged, and true is still returned.
            m_requests.Remove(request);
            return(true);
        }

        public bool ToXML(XmlWriter xmlWriter)
        {
            // An exception from the writer or from any request is logged and reported as false.
            // Elements already written stay in the writer.
            try
            {
                xmlWriter.WriteStartElement("folder");
                xmlWriter.WriteAttributeString("title", m_title);

                foreach(SDBRequest request in m_requests)
                {
                    request.ToXML(xmlWriter);
                }

                xmlWriter.WriteEndElement();

                return(true);
            }
            catch(Exception e)
            {
                Logger.Error(e.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Requests\\SDBRequestFolder.cs", "ToXML", 110);
                return(false);
            }
        }

        /// <summary>
        /// The base sees one value, and GetValue and SetValue ignore the index, so every index maps
        /// to the title.
        /// </summary>
        protected override int GetCount()
        {
            return(1);
        }

        protected override object GetValue( int index )
        {
            return(m_title);
        }

        protected override void SetValue( int index, object value )
        {
            m_title = (String)value;
        }

        public void SwapRequests(int i, int j)
        {
            // Both entries are read before either is written, so i equal to j leaves the list
            // unchanged.
            SDBRequest t1 = (SDBRequest)m_requests[i];
            SDBRequest t2 = (SDBRequest)m_requests[j];

            m_requests[i] = t2;
            m_requests[j] = t1;
        }

        public SDBRequestFolder Clone()
        {
            SDBRequestFolder rf = new SDBRequestFolder(m_study);

            rf.title = title;
            rf.requests.Clear();
            foreach(SDBRequest request in m_requests)
            {
                // AddRequest(SDBRequest) repoints each copied request's folder to the clone.
                rf.AddRequest(request.Clone());
            }

            return(rf);
        }

        public void Check()
        {
            foreach(SDBRequest r in m_requests)
            {
                r.Check();
            }
        }

        public override string ToString()
        {
            return(m_title);
        }

        public void Execute(ArrayList dataFile)
        {
            foreach(SDBRequest r in m_requests)
            {
                // Scripts are reset before every request, not once per folder, so each request
                // starts from a reset script state.
                m_study.ResetScripts();
                r.Execute(dataFile, "");
            }
        }

        public SDBRequest GetRequest(string requestName)
        {
            foreach(SDBRequest r in m_requests)
            {
                // Matching is case-sensitive, and the first request with that title wins. A null
                // result means no match.
                if(r.title.Equals(requestName))
                {
                    return(r);
                }
            }

            return(null);
        }
    }
}
