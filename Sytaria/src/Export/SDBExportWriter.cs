/*
 * Defines the base export writer, whose virtual members do nothing by default (Open returns
 * false), and a factory that picks the concrete writer from the request's export target.
 */
using System.IO;
using Sytaria.Study;
namespace Sytaria.Export
{
    public class SDBExportWriter
    {
        protected SDBExportRequest m_request;
        protected SDBStudy m_study;
        public SDBExportWriter(SDBExportRequest request)
        {
            m_request = request;
            m_study = m_request.study;
        }
        public virtual bool Open(TextWriter outputWriter = null)
        {
            return false;
        }
        public virtual void Close()
        {
        }
        /// <summary>
        /// The positioning flags are dropped here, so a subclass that overrides only the
        /// single-argument form still receives every piece.
        /// </summary>
        public virtual void WriteValue(string value, bool addSeparator, bool addBeforeDelimitor, bool addAfterDelimitor)
        {
            WriteValue(value);
        }
        public virtual void WriteValue(string value)
        {
        }
        public virtual void Write()
        {
        }
        public virtual void WriteMap(string file, bool field, int[] levels)
        {
        }
    }

    public class SDBExportWriterFactory
    {
        /// <summary>
        /// Returns null for a target without a case.
        /// </summary>
        static public SDBExportWriter newWriter(SDBExportRequest request)
        {
            SDBExportWriter w = null;
            switch (request.targetData.target)
            {
                case EExportTarget.SYTARIA:
                    w = new SDBExportSytaRiaWriter(request);
                    break;
                case EExportTarget.SPSS:
                     w = new SDBExportSPSSWriter(request);
                     break;
                case EExportTarget.COSI:
                     w = new SDBExportCosiWriter(request);
                     break;
                case EExportTarget.SPAD:
                     w = new SDBExportSPADWriter(request);
                     break;
            }
            return w;
        }
    }
}
