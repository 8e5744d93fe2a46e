namespace ZalvaTo.Lib.Core.Resources
{
    /// <summary>
    /// Font Awesome glyphs shown as text.
    /// </summary>
    public static class FontAwesomeIcon
    {
        public const string AngleRight = "\uf105";
    }
}
