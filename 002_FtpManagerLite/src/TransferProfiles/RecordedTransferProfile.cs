using System;

namespace TransferProfiles
{
    /// <summary>
    /// A profile for a recorded transfer that is replayed automatically. This program cannot run
    /// such profiles; backups may hold them.
    /// </summary>
    [Serializable]
    public class RecordedTransferProfile : AutomatedTransferProfile
    {
    }
}
