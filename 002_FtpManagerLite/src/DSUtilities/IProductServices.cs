namespace DSUtilities
{
    public interface IProductServices
    {
        /// <summary>
        /// Opens the product's help guide at the given topic.
        /// </summary>
        void ShowHelpGuide(string helpTopic);
    }
}
