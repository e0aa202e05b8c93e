namespace FileSystemUtilities
{
    using System;

    /// <summary>
    /// Unix permission bits of an entry, with names for the usual combinations.
    /// </summary>
    [Flags]
    public enum Permissions
    {
        None = 0,
        OtherWrite = 2,
        GroupExecute = 8,
        GroupWrite = 16,
        GroupRead = 32,
        OwnerExecute = 64,
        OwnerWrite = 128,
        OwnerRead = 256,
        ReadOnlyAll = 292,
        ReadExecuteAll = 365,
        ReadWriteAll = 438,
        ReadWriteExecuteAll = 511,
        ReadWriteOwner = 384,
        ReadWriteExecuteOwner = 448
    }
}
