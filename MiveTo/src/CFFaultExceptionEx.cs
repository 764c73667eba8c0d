using System;
using System.ServiceModel;
using Microsoft.Tools.ServiceModel;

namespace MiveTo
{
    /// <summary>
    /// A SOAP fault from the scanner server with its code (e.g. "Client.Authentication") and
    /// reason, as the screens and ScannerService read them.
    /// </summary>
    public class CFFaultExceptionEx : Exception
    {
        public CFFaultExceptionEx(CFFaultException fault)
            : base(fault.Reason, fault)
        {
            FaultCode = new FaultCode(fault.FaultCode);
            Reason = fault.Reason;
        }

        public FaultCode FaultCode { get; private set; }

        public string Reason { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}:{1}", FaultCode.Name, Reason);
        }
    }
}
