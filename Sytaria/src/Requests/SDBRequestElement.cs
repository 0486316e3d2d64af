/*
 * Bundles a number with one request item, one study variable and one model item. The constructor
 * sets them once and the getters only read them, so an element does not change after it is built.
 */
namespace Sytaria.Requests
{
    public class SDBRequestElement
    {
        public int number
        {
            get
            {
                return(m_number);
            }
        }

        public SDBRequestItem R
        {
            get
            {
                return(m_R);
            }
        }

        public Sytaria.Study.SDBVariable V
        {
            get
            {
                return(m_V);
            }
        }

        public Sytaria.Models.SDBModelItem MI
        {
            get
            {
                return(m_MI);
            }
        }

        public SDBRequestElement(
            int number,
            SDBRequestBlock block,
            SDBRequestItem R,
            Sytaria.Study.SDBVariable V,
            Sytaria.Models.SDBModelItem MI)
        {
            // The values are stored as passed, with no null checks, so any getter can return null.
            m_number = number;
            m_R = R;
            m_V = V;
            m_MI = MI;
        }

        private int m_number;

        private SDBRequestItem m_R;

        private Sytaria.Study.SDBVariable m_V;

        private Sytaria.Models.SDBModelItem m_MI;
    }
}
