/*
 * Base type for reading study records, plus the factory that picks which reader to use. GetStream
 * tries, in order, a study image file, a cache reader obtained from the cache manager, and a
 * reader with levels opened on the named file. Derived readers override Open, Read and Close; the
 * base versions open nothing, read nothing and close nothing. The line counter and the matching
 * flag live in protected fields that derived readers update.
 */
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace Sytaria.Study
{
    public class SDBDataReader
    {
        protected SDBStudy m_study;
        protected bool m_matchingRecordFound = false;
        protected string m_line;
        protected int m_lineno = 0;
        protected bool m_buildKeys = false;
        protected bool m_buildCache = false;
        protected bool m_useInMemoryCache = false;

        public bool buildKeys
        {
            get { return m_buildKeys; }
            set { m_buildKeys = value; }
        }
        public bool buildCache
        {
            get { return m_buildCache; }
            set { m_buildCache = value; }
        }
        public SDBDataReader(SDBStudy study)
        {
            m_study = study;
        }
        /// <summary>
        /// Image studies get the image reader over a read-only, read-shared file. If caching is
        /// allowed and the cache manager returns a reader, a cache reader wraps it; a null reader
        /// falls through. The last reader gets no used-variable table, and null is returned when
        /// its Open fails. The first two readers are returned without calling Open.
        /// </summary>
        public static SDBDataReader GetStream(SDBStudy study, string streamName, bool filterByFormats,
                Hashtable usedVariables)
        {
            SDBDataReader stream = null;

            if (study.IsImage)
            {
                BinaryReader fStream = new BinaryReader(
                        new FileStream(streamName, FileMode.Open, FileAccess.Read, FileShare.Read));
                return new SDBStudyImageDataReader(study, fStream, filterByFormats, usedVariables);
            }

            if (study.UseCacheWhenPossible)
            {
                BinaryReader reader = null;
                if (study.UseInMemoryCache)
                {
                    reader = SDBCacheManager.GetInMemoryCacheReader(study, streamName);
                }
                else
                {
                    reader = SDBCacheManager.GetCacheReader(study, streamName);
                }
                if (reader != null)
                {
                    return new SDBDataCacheReader(study, reader, filterByFormats, usedVariables);
                }
            }

            stream = new SDBDataReaderWithLevels(study, filterByFormats);
            if (stream.Open(streamName))
            {
                return stream;
            }
            return null;
        }
        /// <summary>
        /// A null used-variable table means that no variable is read past.
        /// </summary>
        public static SDBDataReader GetStream(SDBStudy study, string streamName, bool filterByFormats)
        {
            return GetStream(study, streamName, filterByFormats, null);
        }
        protected virtual bool Open(string filename)
        {
            return false;
        }
        public virtual bool Read()
        {
            return false;
        }
        public virtual void Close()
        {
        }
        /// <summary>
        /// Clears the matching flag and the read flag of every record type, ready for a fresh pass.
        /// </summary>
        public void ResetMatchingRecordsTable()
        {
            m_matchingRecordFound = false;
            foreach (Study.SDBRecordType rec in m_study.RecordTypes)
            {
                rec.read = false;
            }
        }
    }
}
