namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// The kind of command a text message carries. EmailParser drops a lone command word for every
    /// type below New, so the order matters.
    /// </summary>
    public enum SmsOperationType
    {
        None,
        Query,
        Update,
        New,
        Start,
        UrgentStop,
        Help
    }
}
