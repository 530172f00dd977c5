using System.Xml;
using System.Net;

using System;

namespace Converter
{
    /// <summary>
    /// Conversion Exception
    /// </summary>
    internal class SoapFaultException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the exception.
        /// </summary>
        /// <param name="code">Specifies the type of error that occurred</param>
        /// <param name="detail">Simple message</param>
        /// <param name="reason">Details to aid in trouble shooting</param>
        /// <param name="innerException">The exception that caused this one</param>
        public SoapFaultException
        (
            string code,
            string detail,
            string reason,
            Exception innerException
        ) :
            base(reason, innerException)
        {
            this.Code = code;
            this.Detail = detail;
            this.Reason = reason;
        }

        /// <summary>
        /// Specifies the type of error that occurred.
        /// </summary>
        protected string Code;

        /// <summary>
        /// Simple message.
        /// </summary>
        protected string Detail;

        /// <summary>
        /// Details to aid in trouble shooting.
        /// </summary>
        protected string Reason;

        public void Merge(string code, string detail, string reason)
        {
        }

        /// <summary>
        /// Turns a failed web request into one SoapFaultException. Only a 500 response body is
        /// parsed for faults. Any other failure, or a body whose root is not the faults element,
        /// becomes a Client fault carrying the web error message.
        /// </summary>
        public static SoapFaultException FromWebException(WebException exception)
        {
            SoapFaultException result = null;

            if (exception.Response != null && ((HttpWebResponse)exception.Response).StatusCode == HttpStatusCode.InternalServerError)
            {
                // create a new xml doc and attempt to load the response into it
                XmlDocument document = new XmlDocument();
                // Stops the parser from fetching external DTDs or entities named in the response.
                document.XmlResolver = null;
                try
                {
                    // Disposes the response once its body has been read.
                    using (exception.Response)
                    {
                        document.Load(exception.Response.GetResponseStream());
                    }

                    // get a list top level exception messages
                    if (document.DocumentElement.Name == Texts.FaultsElement())
                    {
                        XmlNodeList faults = document.DocumentElement.ChildNodes;

                        foreach (XmlNode fault in faults)
                        {
                            string code = null;
                            string detail = null;
                            string reason = null;

                            foreach (XmlNode child in fault.ChildNodes)
                            {
                                string name = child.Name;

                                if (name == Texts.FaultCodeElement())
                                {
                                    code = child.InnerText;
                                }
                                else if (name == Texts.FaultDetailElement())
                                {
                                    detail = child.InnerText;
                                }
                                else if (name == Texts.FaultReasonElement())
                                {
                                    reason = child.InnerText;
                                }
                            }

                            // The first fault builds the exception, and each later fault is handed
                            // to Merge.
                            if (result == null)
                            {
                                // A child element that is absent leaves its field null.
                                result = new SoapFaultException(code, detail, reason, exception);
                            }
                            else
                            {
                                result.Merge(code, detail, reason);
                            }
                        }
                    }
                }
                catch (XmlException xmlException)
                {
                    // A body that is not well-formed XML becomes a Client fault with the parse
                    // error as its detail. Other exceptions, such as stream errors, are not caught
                    // here.
                    result = new SoapFaultException(Texts.ClientFaultCode(), xmlException.Message, Texts.RequestFailedMessage() + exception.Message, xmlException);
                }
            }

            if (result == null)
            {
                result = new SoapFaultException(Texts.ClientFaultCode(), exception.Message, Texts.RequestFailedMessage() + exception.Message, exception);
            }

            return result;
        }
    }
}
