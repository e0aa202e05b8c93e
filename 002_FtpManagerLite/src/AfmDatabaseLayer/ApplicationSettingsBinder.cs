using System;
using System.Runtime.Serialization;

namespace AfmDatabaseLayer
{
    /// <summary>
    /// Maps the type names stored in a backup file to the types of this version: a type of the
    /// program is looked up in the running program whatever assembly version wrote it.
    /// </summary>
    public sealed class ApplicationSettingsBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            return typeof(ApplicationSettingsBinder).Assembly.GetType(typeName) ?? Type.GetType(typeName + ", " + assemblyName, true);
        }
    }
}
