
/*
 * Vertical page slice: sets the direction code to 0, and Build only stores the given size.
 */
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
    public class SDBPrinterVPagePart : SDBPrinterPagePart
    {
        public SDBPrinterVPagePart(int from) : base(from) 
        {
            m_direction = 0;
        }
        
        public override void Build(int size) 
        {
            m_size = size;
        }
        
    }
}
