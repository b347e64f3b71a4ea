/*
 * Type filter used by BinaryFormatter here and in DataSource.DeepClone; any type name it refuses
 * stops deserialization with a SerializationException.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using BlueDataPushClient.Common.Enums;

namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// Restricts binary deserialization to the application's own model types,
    /// generic collections, and simple value types
    /// </summary>
    internal sealed class ConfigSerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null when the named type cannot be found, which is refused the
            // same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type is not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, recursively, so int[][] passes because int
            // does.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            // Checked before the assembly test, so delegates are refused even when they come from
            // the model assemblies.
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.Assembly == typeof(DataSource).Assembly || type.Assembly == typeof(DatasourceType).Assembly)
            {
                return true;
            }
            if (type.IsGenericType)
            {
                // Generics outside the model assemblies pass only from System.Collections.Generic
                // with every argument allowed: List<DataSource> passes, Nullable<int> does not
                // because its namespace is System.
                return type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsAllowed);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
                   || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid);
        }
    }
}
