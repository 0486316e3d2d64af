/*
 * Serializes study rows to a binary image through one BinaryWriter that the caller supplies and
 * keeps. Callers write a row header, then each variable with WriteVariableToImage, which picks an
 * encoding per variable type and marks NA values with a fixed marker in that encoding. WriteKeys
 * writes a counted string list. The writer keeps no position or framing of its own, so a reader
 * has to replay the same calls in the same order to decode the bytes.
 */
using System.Collections;
using System.IO;

namespace Sytaria.Study
{
    public class SDBStudyImageWriter
    {
        private readonly BinaryWriter _imageWriter;

        public SDBStudyImageWriter(BinaryWriter imageWriter)
        {
            _imageWriter = imageWriter;
        }

        private void WriteSimpleVariableToCache(SDBVariable variable)
        {
            if (variable.NA)
            {
                // int.MinValue marks NA. Otherwise only the first element of currentValue is
                // written, cast to int.
                _imageWriter.Write(int.MinValue);
                return;
            }
            _imageWriter.Write((int)variable.currentValue[0]);
        }

        private void WriteNumericVariableToCache(SDBVariable variable)
        {
            if (variable.NA)
            {
                _imageWriter.Write(double.NaN);
                return;
            }
            _imageWriter.Write((double)variable.currentValue[0]);
        }

        private void WriteTextVariableToCache(SDBVariable variable)
        {
            if (variable.NA)
            {
                // NA text writes the same bytes as an empty string: BinaryWriter length-prefixes
                // strings, so both come out as a single zero length byte.
                _imageWriter.Write(string.Empty);
                return;
            }
            _imageWriter.Write(variable.currentValue[0]as string);
        }

        private void WriteBaseVariableToCache(SDBVariable variable)
        {
            if (variable.NA)
            {
                // Only presence is stored, as one byte: 0 for NA and 1 otherwise. currentValue is
                // not read.
                _imageWriter.Write((byte)0);
                return;
            }
            _imageWriter.Write((byte)1);
        }

        private void WriteMultipleVariableToCache(SDBVariable variable)
        {
            if (variable.NA)
            {
                // The layout is a count followed by the items. An NA list writes a count of 0,
                // which is the same as an empty list, and each item is unboxed as an int.
                _imageWriter.Write(0);
                return;
            }
            _imageWriter.Write(variable.currentValue.Count);
            foreach (int item in variable.currentValue)
            {
                _imageWriter.Write(item);
            }
        }

        public void WriteRowHeaderToImage(int level, int indexNF)
        {
            _imageWriter.Write(level);
            _imageWriter.Write(indexNF);
        }

        public void WriteVariableToImage(SDBVariable variable)
        {
            // An arrayed variable writes each of its occurrences in order, recursing, and writes
            // nothing for itself.
            if (variable.dimension > 1)
            {
                foreach (SDBVariable variable1 in variable.occurences)
                {
                    WriteVariableToImage(variable1);
                }
                return;
            }
            // Types outside these five cases write no bytes.
            switch (variable.type)
            {
                case EVariableType.SIMPLE:
                    WriteSimpleVariableToCache(variable);
                    return;

                case EVariableType.NUMERIC:
                    WriteNumericVariableToCache(variable);
                    return;

                case EVariableType.TEXT:
                    WriteTextVariableToCache(variable);
                    return;

                case EVariableType.BASE:
                    WriteBaseVariableToCache(variable);
                    return;

                case EVariableType.MULTIPLE:
                    WriteMultipleVariableToCache(variable);
                    return;
            }
        }

        public void WriteKeys(ArrayList keys)
        {
            // A null list writes a count of 0. Null entries are written as empty strings, so the
            // count always matches the number of strings written.
            if (keys == null)
            {
                _imageWriter.Write(0);
                return;
            }
            _imageWriter.Write(keys.Count);
            foreach (string item in keys)
            {
                if (item == null)
                {
                    _imageWriter.Write(string.Empty);
                }
                else
                {
                    _imageWriter.Write(item);
                }
            }
        }
    }
}
