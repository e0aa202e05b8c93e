/*
 * Direction of a transfer; Upload is 0, so it is the enum's default.
 */
namespace TransferEngine.FileManager
{
    public enum TransferAction
    {
        Upload,
        Download
    }
}
