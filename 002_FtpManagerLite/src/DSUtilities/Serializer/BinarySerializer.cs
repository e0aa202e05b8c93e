using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DSUtilities.Serializer
{
    /// <summary>
    /// Turns a value of type <typeparamref name="T"/> into bytes and back with the framework's
    /// binary formatter.
    /// </summary>
    public sealed class BinarySerializer<T>
    {
        public byte[] Serialize(T value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a value written by <see cref="Serialize"/>; <paramref name="binder"/> maps the
        /// stored type names to the types of this version.
        /// </summary>
        public T Deserialize(byte[] content, SerializationBinder binder)
        {
            using (var stream = new MemoryStream(content))
            {
                return (T)new BinaryFormatter { Binder = binder }.Deserialize(stream);
            }
        }
    }
}
