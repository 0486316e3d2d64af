namespace Sytaria.Presentation.Data
{
    /// <summary>
    /// Indexes into the arrays of a cell content configuration (SDBCellContentCfgData).
    /// </summary>
    public static class SDBCellContentData
    {
        /// <summary>
        /// Index into strings, visible, X and Y: the test field is field 2.
        /// </summary>
        public enum EStringField
        {
            TEST = 2
        }

        /// <summary>
        /// Index into backColorData: the plain cell background is colour 0, the others are the
        /// Chi2 colours.
        /// </summary>
        public enum EColorField
        {
            BACK = 0
        }
    }
}
