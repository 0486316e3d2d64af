/*
 * Checks the typed attribute reader's conversions and its fallbacks for bad or missing values.
 * Also checks that a file lock creates a .lock file beside the file, refuses a second lock while
 * held, and can be taken again after Unlock.
 */
using System.IO;
using System.Xml;
using Sytaria.Utils;
using Xunit;

namespace Sytaria.Tests.Core
{
    public class UtilsTests
    {
        [Fact]
        public void XmlReaderReadsTypedAttributesWithFallbacks()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<v n='42' d='3,5' b='1' t='true' s='x' bad='y'/>");
            XmlNode node = doc.DocumentElement;
            Assert.Equal(42, SDBXmlReader.GetInt(node, "n"));
            // A value that does not parse gives 0 rather than throwing.
            Assert.Equal(0, SDBXmlReader.GetInt(node, "bad"));
            // The comma in 3,5 is read as the decimal point.
            Assert.Equal(3.5, SDBXmlReader.GetDouble(node, "d"));
            Assert.True(SDBXmlReader.GetBool(node, "b"));
            // Only 1 reads as true here; the word true reads as false.
            Assert.False(SDBXmlReader.GetBool(node, "t"));
            Assert.Equal("x", SDBXmlReader.GetString(node, "s"));
            // A missing attribute gives an empty string, not null.
            Assert.Equal("", SDBXmlReader.GetString(node, "missing"));
        }

        [Fact]
        public void AFileCanBeLockedOnceAtATime()
        {
            string file = Path.GetTempFileName();
            // Locking a file that does not exist returns null.
            Assert.Null(SDBFileLock.LockFile(file + ".missing"));
            SDBFileLock first = SDBFileLock.LockFile(file);
            Assert.NotNull(first);
            Assert.True(File.Exists(file + ".lock"));
            Assert.Null(SDBFileLock.LockFile(file));
            first.Unlock();
            Assert.False(File.Exists(file + ".lock"));
            SDBFileLock again = SDBFileLock.LockFile(file);
            Assert.NotNull(again);
            again.Unlock();
            // The temporary file is removed once the second lock is released.
            File.Delete(file);
        }
    }
}
