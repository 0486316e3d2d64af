/*
 * Describes one slice of a page: the index it starts from, a size set by Build, a direction code
 * and the visible cells it holds, whose count nbcols reports. Build only stores the size, and
 * ToString returns these numbers as text.
 */
using System;
using System.Collections;


using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
    public class SDBPrinterPagePart
    {
        protected int m_direction;
        protected int m_from;
        protected int m_size;

        public int direction { get { return m_direction;} }
        public int from { get { return m_from;} }
        public int nbcols { get { return m_visibleCells.Count;} }
        public int size { get { return m_size;} }

        protected ArrayList m_visibleCells = new ArrayList();
        public ArrayList visibleCells { get { return m_visibleCells;} }

        public SDBPrinterPagePart(int from) {m_from = from;}

        public virtual void Build(int size) 
        {
            m_size = size;
        }

        public override String ToString()
        {
            return String.Format("from={0} nbcols={1} size={2}",from,nbcols,size);
        }
    };
}
