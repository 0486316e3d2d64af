using System;
using System.Collections;
using System.Windows.Forms;

namespace SDBListView
{
    [Serializable()]
    public class SDBClipBoardObject : IDataObject
    {
        #region Member Vars
        /// <summary>
        /// Static, so all instances share one list: items added through any instance show up in
        /// every other, including those returned by GetData.
        /// </summary>
        private static ArrayList m_list = new ArrayList();
        /// <summary>
        /// Registers or looks up the format name once, when the type is first used.
        /// </summary>
        private static DataFormats.Format m_format =
            DataFormats.GetFormat("SDBClipBoardObject");
        #endregion // Member Vars

        public static DataFormats.Format SDBFormat
        {
            get { return m_format; }
        }

        public ArrayList list
        {
            get { return m_list; }
        }

        public SDBClipBoardObject()
        {
        }

        public void Add(object o)
        {
            m_list.Add(o);
        }

        #region IDataObject Members

        /// <summary>
        /// Determines whether the data stored in this instance is associated 
        /// with, or can be converted to, the specified format.
        /// Avoid inheriting class name collision.
        /// </summary>
        /// <param name="format">type</param>
        /// <returns>bool</returns>
		public bool GetDataPresent(Type format)
		{
			// Compares the full name of the format type with the runtime type's full name, or its
			// short Name with the text format name.
			return format.FullName.Equals(this.GetType().FullName) || format.Name.Equals(DataFormats.Text);
		}

        bool IDataObject.GetDataPresent(string format)
        {
            // Accepts the runtime type's full name, so a derived class answers to its own name, or
            // the text format.
            return format.Equals(this.GetType().FullName) || format.Equals(DataFormats.Text);
        }

        bool IDataObject.GetDataPresent(string format, bool autoConvert)
        {
            return format.Equals(this.GetType().FullName) || format.Equals(DataFormats.Text);
        }
        
        /// <summary>
        /// Retrieves the data.
        /// Avoid inheriting class name collision.
        /// </summary>
        /// <param name="format">type</param>
        /// <returns>SDBClipBoardObject</returns>
        public object GetData(Type format)
        {
            // The format is ignored; the new instance's list is the same shared static list.
            return new SDBClipBoardObject();
        }

        object IDataObject.GetData(string format)
        {
            return new SDBClipBoardObject();
        }

        object IDataObject.GetData(string format, bool autoConvert)
        {
            return new SDBClipBoardObject();
        }

        /// <summary>
        /// Retrieves the supported format names.
        /// </summary>
        /// <returns>string array</returns>
        public string[] GetFormats()
        {
            // The same two names that GetDataPresent accepts.
            return new string[] { this.GetType().FullName, DataFormats.Text };
        }

        string[] IDataObject.GetFormats(bool autoConvert)
        {
            return new string[] { this.GetType().FullName, DataFormats.Text };
        }

        public void SetData(object data)
        {
        }

         void IDataObject.SetData(Type format, object data)
        {
        }

         void IDataObject.SetData(string format, object data)
        {
        }

         void IDataObject.SetData(string format, bool autoConvert, object data)
        {
        }

        #endregion
    } // SDBClipBoardObject
} // SDBListView
