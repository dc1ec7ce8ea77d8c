/*
 * WCF calls ApplyClientBehavior or ApplyDispatchBehavior once for the endpoint, and each adds this
 * same instance as a message inspector. One object therefore serves every message, and it keeps no
 * state between them. Compress writes the body as UTF-8 XML text, gzips it and wraps its Base64 in
 * one CompressedBody element; Decompress reverses this. Both end in Replace, which builds a new
 * message around the new body.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Xml;

namespace Modes
{
    /// <summary>
    /// Compresses message bodies with GZipCompressor. On a client endpoint every request is
    /// compressed and every reply restored; on a service endpoint every request is restored and
    /// every reply compressed, so both ends of a channel must carry the behaviour. Faults and empty
    /// messages are sent as they are.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MessageCompressionAttribute : Attribute, IEndpointBehavior, IClientMessageInspector, IDispatchMessageInspector
    {
        /// <summary>
        /// Decompress reads only an element with exactly this name and namespace, so a body wrapped
        /// any other way throws XmlException.
        /// </summary>
        private const string CompressedBody = "CompressedBody";
        private const string CompressedNamespace = "http://renteza.ru.Modes/Compression";

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request = Compress(request);
            // No correlation state is needed, so null is what AfterReceiveReply gets.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            reply = Decompress(reply);
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            request = Decompress(request);
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            reply = Compress(reply);
        }

        private static Message Compress(Message message)
        {
            // Empty and fault messages pass through as they are, so the peer's Decompress also
            // sees them unwrapped and leaves them alone.
            if (message == null || message.IsEmpty || message.IsFault)
            {
                return message;
            }
            MemoryStream body = new MemoryStream();
            // Disposing the writer flushes its buffered XML into body before ToArray reads it.
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(body, Encoding.UTF8, false))
            {
                message.WriteBodyContents(writer);
            }
            MemoryStream compressed = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(compressed))
            {
                writer.WriteStartElement(CompressedBody, CompressedNamespace);
                // Base64 turns every 3 bytes into 4 characters, so a 3,000-byte gzip result is
                // sent as 4,000 characters; small bodies can grow rather than shrink.
                writer.WriteString(Convert.ToBase64String(GZipCompressor.Compress(body.ToArray())));
                writer.WriteEndElement();
            }
            return Replace(message, compressed.ToArray());
        }

        private static Message Decompress(Message message)
        {
            if (message == null || message.IsEmpty || message.IsFault)
            {
                return message;
            }
            // Reading the body uses up the original message, which can be read only once, so a new
            // message must be built.
            XmlDictionaryReader reader = message.GetReaderAtBodyContents();
            // Text that is not Base64 throws FormatException here, and decoded bytes that are not
            // GZip data throw InvalidDataException.
            byte[] compressed = Convert.FromBase64String(reader.ReadElementContentAsString(CompressedBody, CompressedNamespace));
            return Replace(message, GZipCompressor.Decompress(compressed));
        }

        private static Message Replace(Message original, byte[] body)
        {
            // Max quotas lift the reader's default limits on depth, string length and array size,
            // so a large restored body is read in full.
            XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(body, XmlDictionaryReaderQuotas.Max);
            reader.MoveToContent();
            Message message = Message.CreateMessage(original.Version, null, reader);
            message.Headers.CopyHeadersFrom(original);
            // Headers and properties come from the original, so the new message keeps its
            // addressing and channel properties and differs only in its body.
            message.Properties.CopyProperties(original.Properties);
            return message;
        }
    }
}
