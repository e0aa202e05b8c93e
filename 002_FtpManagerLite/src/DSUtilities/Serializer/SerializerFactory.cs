namespace DSUtilities.Serializer
{
    /// <summary>
    /// Creates the serializers for values of type <typeparamref name="T"/>.
    /// </summary>
    public sealed class SerializerFactory<T>
    {
        private static readonly SerializerFactory<T> _instance = new SerializerFactory<T>();

        private SerializerFactory()
        {
        }

        public static SerializerFactory<T> Instance
        {
            get { return _instance; }
        }

        public BinarySerializer<T> CreateBinarySerializer()
        {
            return new BinarySerializer<T>();
        }
    }
}
