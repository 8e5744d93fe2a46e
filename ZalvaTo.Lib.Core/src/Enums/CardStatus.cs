namespace ZalvaTo.Lib.Core.Enums
{
    /// <summary>
    /// Stored payment card states; values carry no attributes, so any string form is the member
    /// name.
    /// </summary>
    public enum CardStatus
    {
        ACTIVE,
        EXPIRING_SOON,
        EXPIRED
    }
}
