namespace Microsoft.Crm.Sms
{
    /// <summary>
    /// Whether the service answers text commands. RemoteOff is the default.
    /// </summary>
    public enum RemoteServiceState
    {
        RemoteOff,
        RemoteOn,
        RemoteUrgentStopped
    }
}
