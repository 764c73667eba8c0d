// Stand-in for the compact framework's WCF client base (Microsoft.Tools.ServiceModel), with
// what ScannerServiceClient calls: each Invoke serializes the request with XmlSerializer into a
// SOAP message, sends it through the binding's request channel and deserializes the reply body;
// a SOAP fault is thrown as CFFaultException.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.Tools.ServiceModel
{
    public class CFFaultException : Exception
    {
        public CFFaultException(string faultCode, string reason) : base(reason)
        {
            FaultCode = faultCode;
            Reason = reason;
        }

        /// <summary>The fault code's name, without its prefix, e.g. "Client.Authentication".</summary>
        public string FaultCode { get; private set; }

        public string Reason { get; private set; }
    }

    public abstract class CFClientBase<TChannel> where TChannel : class
    {
        private const string SoapEnvelopeNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly Binding binding;
        private readonly EndpointAddress remoteAddress;

        protected CFClientBase(Binding binding, EndpointAddress remoteAddress)
        {
            this.binding = binding;
            this.remoteAddress = remoteAddress;
            Parameters = new BindingParameterCollection();
        }

        public class CFInvokeInfo
        {
            public string Action;
            public bool RequestIsWrapped;
            public string ReplyAction;
            public bool ResponseIsWrapped;
        }

        protected BindingParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Only Action is read from info; RequestIsWrapped and ResponseIsWrapped are ignored, so
        /// the request object always becomes the whole body and the whole reply body is
        /// deserialized as TResponse, whereas the compact framework's CFClientBase applies these
        /// flags when writing and reading the body.
        /// </summary>
        protected TResponse Invoke<TRequest, TResponse>(CFInvokeInfo info, TRequest request)
        {
            // Mono's HTTP stack waits on tasks that resume on the caller's synchronization
            // context; a call made on the UI thread (Logout) would wait for itself, so the call
            // runs without one.
            SynchronizationContext callerContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            IChannelFactory<IRequestChannel> factory = binding.BuildChannelFactory<IRequestChannel>(Parameters);
            try
            {
                factory.Open();
                IRequestChannel channel = factory.CreateChannel(remoteAddress);
                channel.Open();
                Message message = Message.CreateMessage(binding.MessageVersion, info.Action, new SerializerBodyWriter(request));
                using (Message reply = channel.Request(message, binding.SendTimeout))
                using (XmlDictionaryReader reader = reply.GetReaderAtBodyContents())
                {
                    reader.MoveToContent();
                    if (reader.LocalName == "Fault" && reader.NamespaceURI == SoapEnvelopeNamespace)
                    {
                        throw ReadFault(reader);
                    }
                    return (TResponse)new XmlSerializer(typeof(TResponse)).Deserialize(reader);
                }
            }
            finally
            {
                factory.Abort();
                SynchronizationContext.SetSynchronizationContext(callerContext);
            }
        }

        private static CFFaultException ReadFault(XmlReader reader)
        {
            string code = "", reason = "";
            XmlReader fault = reader.ReadSubtree();
            fault.Read();
            while (!fault.EOF)
            {
                if (fault.NodeType == XmlNodeType.Element && fault.LocalName == "faultcode") code = fault.ReadElementContentAsString();
                else if (fault.NodeType == XmlNodeType.Element && fault.LocalName == "faultstring") reason = fault.ReadElementContentAsString();
                else fault.Read();
            }
            return new CFFaultException(code.Substring(code.IndexOf(':') + 1).Trim(), reason);
        }

        protected static bool IsSecureMessageBinding(Binding binding)
        {
            return binding.CreateBindingElements().Find<SecurityBindingElement>() != null;
        }

        protected static void ApplyProtection(string action, ScopedMessagePartSpecification parts, bool protection)
        {
            if (!protection) return;
            MessagePartSpecification body = new MessagePartSpecification(true);
            if (action == "*") parts.AddParts(body);
            else parts.AddParts(body, action);
        }

        private class SerializerBodyWriter : BodyWriter
        {
            private readonly object body;

            public SerializerBodyWriter(object body) : base(true)
            {
                this.body = body;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                new XmlSerializer(body.GetType()).Serialize(writer, body);
            }
        }
    }
}
