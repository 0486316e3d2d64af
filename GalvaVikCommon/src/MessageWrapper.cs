/*
 * Turns messages into bytes and back with BinaryFormatter for sending between peers. On the
 * reading side, MessageBinder limits which types the data may create.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace GalvaVik.Common
{
    public class MessageWrapper
    {
        public static int MessageBufferSize = 1024;

        public MessageWrapper()
        {
        }

        public static byte[] ToBytes(BaseMessage message)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (new BinaryWriter(memoryStream))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, message);
                    byte[] heMsg = memoryStream.ToArray();
                    return heMsg;
                }
            }
        }

        public static BaseMessage FromBytes(byte[] bytes)
        {
            using (MemoryStream memoryStream = new MemoryStream(bytes))
            {
                using (new BinaryReader(memoryStream))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new MessageBinder();
                    // Yields null if the root object is not a BaseMessage.
                    BaseMessage heMsg = binaryFormatter.Deserialize(memoryStream) as BaseMessage;
                    return heMsg;
                }
            }
        }

        /// <summary>
        /// Ignores the assembly name in the data and looks the type up only in BaseMessage's own
        /// assembly. It admits BaseMessage, its subclasses and EMessageType; any other type makes
        /// deserialization throw SerializationException.
        /// </summary>
        private sealed class MessageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = typeof(BaseMessage).Assembly.GetType(typeName);
                if (type != null && (typeof(BaseMessage).IsAssignableFrom(type) || type == typeof(EMessageType)))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in message: " + typeName);
            }
        }
    }
}
