namespace CaldeDor
{
    public static class SpecialSymbols
    {
        public const string CopyrightSign = "\u00A9";
        public const string NBSP = "\u00A0";
    }
}
