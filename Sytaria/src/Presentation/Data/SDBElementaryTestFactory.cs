namespace Sytaria.Presentation.Data
{
    /// <summary>
    /// Test codes stored in the cell configurations' test value: ND (counts) take NONE, CHI2,
    /// PROP, CIV, CIH and MD (means) take NONE, MM, CIM, as in CountsTestEnum and MeanTestEnum.
    /// </summary>
    public static class SDBElementaryTestFactory
    {
        public const int NONE = (int)CountsTestEnum.NONE;
        public const int CHI2 = (int)CountsTestEnum.CHI2;
        public const int PROP = (int)CountsTestEnum.PROPORTIONS;
        public const int CIV = (int)CountsTestEnum.CIV;
        public const int CIH = (int)CountsTestEnum.CIH;
        public const int MM = (int)MeanTestEnum.PROPORTIONS;
        public const int CIM = (int)MeanTestEnum.CI;
    }
}
