/*
 * Same Excel export, but column indexes up to 16384 are allowed instead of 255.
 */
using SyneTia.Core;

namespace SyneTia.Formatters
{
    public class SDBXlsxFormatter : SDBXlsFormatter
    {
        public SDBXlsxFormatter(string fileName) : base(fileName)
        {
            _excelMaxCols = 16384;
        }

        public override void EndDocument()
        {
            _excelFile.Save(_fileName);
        }
    }
}
