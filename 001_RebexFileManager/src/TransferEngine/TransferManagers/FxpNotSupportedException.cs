namespace TransferEngine.TransferManagers
{
    using System;

    /// <summary>
    /// Thrown by a file manager whose protocol has no server-to-server copy.
    /// </summary>
    public class FxpNotSupportedException : NotSupportedException
    {
    }
}
