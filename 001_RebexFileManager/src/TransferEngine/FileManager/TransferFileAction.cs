/*
 * Whether TransferFile copies or moves; Copy is 0, the default.
 */
namespace TransferEngine.FileManager
{
    public enum TransferFileAction
    {
        Copy,
        Move
    }
}
