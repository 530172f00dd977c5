using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Win32;
using Microsoft.Office.Interop.Visio;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace Converter
{
    /// <summary>
    /// Client for the signed web service. Every request URL carries a client id, a UTC timestamp
    /// and an HMAC-SHA256 signature. Config, layout and catalog downloads are cached twice: a
    /// per-instance temp copy and a shared common copy.
    /// </summary>
    public class WebServiceClient
    {
        #region Private Fields

        /// <summary>
        /// cached endpoint webservice address
        /// </summary>
        private string m_endpointAddress;

        /// <summary>
        /// upfront defined configuration data
        /// </summary>
        private RegistrySettings m_configData;

        /// <summary>
        /// access to the visio application
        /// </summary>
        private Microsoft.Office.Interop.Visio.Application m_visioapp;

        /// <summary>
        /// certificate validation callback, shared by all instances
        /// </summary>
        private static RemoteCertificateValidationCallback stCallback;

        /// <summary>
        /// Gets the current timestamp for cache identification
        /// </summary>
        private long m_requestCacheTimestamp = DateTime.Now.ToUniversalTime().ToBinary();

        /// <summary>
        /// cached cookiecontainer of current session
        /// </summary>
        private System.Net.CookieContainer m_cookieContainer = new System.Net.CookieContainer();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="endpointAddress"></param>
        /// <param name="visioApp"></param>
        /// <param name="configData"></param>
        public WebServiceClient(string endpointAddress, Microsoft.Office.Interop.Visio.Application visioApp, RegistrySettings configData)
        {
            // ServicePointManager's callback is process-wide, so it applies to every HTTPS request
            // in the AppDomain, not only this client's. Each constructor call assigns it again,
            // replacing any callback set elsewhere in between.
            if (stCallback == null)
            {
                // callback is a static variable so the initialization of the callback function is set global (and only once)
                stCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            }
            // set this callback to remote session
            ServicePointManager.ServerCertificateValidationCallback = stCallback;

            // Relative URLs from the settings are appended to this address, and cookies are looked
            // up for it.
            m_endpointAddress = endpointAddress;
            m_visioapp = visioApp;
            m_configData = configData;
        }

        /// <summary>
        /// Client id sent with every signed request
        /// </summary>
        public string ClientId
        {
            get
            {
                // Rebuilt from character codes on every read. The result is the same each time.
                int[] intKey ={ 89, 79, 85, 82, 95, 67, 76, 73, 69, 78, 84, 95, 73, 68 };
                string key = Texts.BpmnEmptyString;
                foreach (int intSingleKey in intKey)
                {
                    key = key + Convert.ToChar(intSingleKey);
                }
                return key;
            }
        }

        /// <summary>
        /// Key used to sign the requests
        /// </summary>
        public string SigningKey
        {
            get
            {
                // Built the same way as ClientId. This string is the HMAC key in BuildSignedUrl,
                // so changing any code changes every signature produced.
                int[] intKey ={ 89, 79, 85, 82, 95, 83, 73, 71, 78, 73, 78, 71, 95, 75, 69, 89 };
                string key = Texts.BpmnEmptyString;
                foreach (int intSingleKey in intKey)
                {
                    key = key + Convert.ToChar(intSingleKey);
                }
                return key;
            }
        }


        /// <summary>
        /// Returns the settings, the service endpoints among them
        /// </summary>
        public RegistrySettings Settings
        {
            get
            {
                return m_configData;
            }
        }

        /// <summary>
        /// Return visio app
        /// </summary> 
        public Microsoft.Office.Interop.Visio.Application VisioApplication
        {
            get
            {
                return m_visioapp;
            }
        }

        /// <summary>
        /// Reload configuration and layout data
        /// </summary>
        public void Reload()
        {
            // Results are discarded and all failures swallowed. Both loaders return this
            // instance's temp copy when it exists, so the network is reached only when that copy
            // is missing.
            try
            {
                this.LoadConfig();
                this.LoadLayout();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Build a signed url for the given endpoint
        /// </summary>
        /// <param name="endPointUrl"></param>
        /// <param name="urlParams"></param>
        /// <param name="secondaryKey"></param>
        /// <returns></returns>
        protected string BuildSignedUrl(string endPointUrl, Dictionary<string, string> urlParams, string secondaryKey)
        {
            // Takes everything after the last '/', query included: ".../api/config?x=1" gives
            // "config?x=1". Without any '/', LastIndexOf is -1 and the whole URL is used.
            string relativeWebPath = endPointUrl.Substring(endPointUrl.LastIndexOf('/') + 1, (endPointUrl.Length - (endPointUrl.LastIndexOf('/') + 1)));

            // A caller's dictionary is modified in place. Add throws ArgumentException if it
            // already holds the id or timestamp key, so one dictionary cannot be signed twice.
            if (urlParams == null)
            {
                urlParams = new Dictionary<string, string>();
            }

            urlParams.Add(Texts.BpmnAPIKeyHeaderMapKey, this.ClientId);
            // The signature depends on the sender's clock, taken in UTC with the format from
            // Texts.
            urlParams.Add(Texts.BpmnTimestampHeaderMapKey, DateTime.Now.ToUniversalTime().ToString(Texts.BpmnTimestampDateFormat));

            // Signed text is secondaryKey, BpmnSlash, path segment, BpmnSlash, then the pairs.
            // Values are raw in the signed text but escaped in the URL.
            string signString = secondaryKey + Texts.BpmnSlash + relativeWebPath + Texts.BpmnSlash;
            string urlString = endPointUrl;
            if (!endPointUrl.Contains(Texts.BpmnQuestionMark))
            {
                urlString = endPointUrl + Texts.BpmnQuestionMark;
            }

            // When the URL already holds a query, every pair is preceded by the ampersand. The
            // signed text then also gets one right after the trailing BpmnSlash.
            bool isFirst = !endPointUrl.Contains(Texts.BpmnQuestionMark);
            // Both strings are built in the same pass, so pairs are signed in exactly the order
            // they appear in the URL.
            foreach (KeyValuePair<string, string> keyValuePair in urlParams)
            {
                if (!isFirst)
                {
                    signString += Texts.BpmnAmpersand;
                    urlString += Texts.BpmnAmpersand;
                }
                signString += keyValuePair.Key + Texts.BpmnEqualSign + keyValuePair.Value;
                urlString += keyValuePair.Key + Texts.BpmnEqualSign + System.Uri.EscapeDataString(keyValuePair.Value);
                isFirst = false;
            }

            //Sign the URL string
            HMACSHA256 hmac = new HMACSHA256(System.Text.Encoding.UTF8.GetBytes(this.SigningKey));
            // Key and message are both taken as UTF-8 bytes.
            byte[] hash = hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(signString));
            // Base64 may contain '+', '/' and '=', hence the escaping. BpmnSignatureUrlKey is
            // appended straight after the last value, so it has to carry its own separator.
            string base64String = Convert.ToBase64String(hash);
            // Append the signature to url string
            urlString += Texts.BpmnSignatureUrlKey + System.Uri.EscapeDataString(base64String);
            return urlString;
        }

        /// <summary>
        /// Relative mode concatenates plainly. The path must fit the endpoint address without any
        /// slash being added or removed.
        /// </summary>
        protected string BuildSignedUrl(string endPointUrl, Dictionary<string, string> urlParams, string secondaryKey, bool bUseAbsoluteUrl)
        {
            if (bUseAbsoluteUrl)
            {
                return this.BuildSignedUrl(endPointUrl, urlParams, secondaryKey);
            }
            else
            {
                return this.BuildSignedUrl(m_endpointAddress + endPointUrl, urlParams, secondaryKey);
            }
        }

        /// <summary>
        /// Default secondary key is BpmnAPISecretKeyHeaderMapKey, and endPointUrl is used as given.
        /// </summary>
        protected string BuildSignedUrl(string endPointUrl, Dictionary<string, string> urlParams)
        {
            return this.BuildSignedUrl(endPointUrl, urlParams, Texts.BpmnAPISecretKeyHeaderMapKey);
        }

        protected string BuildSignedUrl(string endPointUrl, Dictionary<string, string> urlParams, bool bUseAbsoluteUrl)
        {
            if (bUseAbsoluteUrl)
            {
                return this.BuildSignedUrl(endPointUrl, urlParams, Texts.BpmnAPISecretKeyHeaderMapKey);
            }
            else
            {
                return this.BuildSignedUrl(m_endpointAddress + endPointUrl, urlParams, Texts.BpmnAPISecretKeyHeaderMapKey);
            }
        }

        /// <summary>
        /// Read config data
        /// </summary>
        /// <returns></returns>
        public XmlDocument LoadConfig()
        {
            XmlDocument data = new XmlDocument();

            // first try to get from cache file
            // es kann sein, dass mehrere, geï¿½ffnete Visio-Instanzen dieselben Dateien brauchen, daher benennt man die _nur_ lesenden Dateien zu Beginn der Session
            // so kann ein moeglicherweise langlaufender Prozess nicht von einer neulaufenden Instanz fragmentiert werden
            Stream cachedFile;
            try
            {
                // The name carries this instance's creation timestamp, so a hit returns the copy
                // this client wrote and skips the request. Any failure here, missing file or bad
                // XML, falls through to the download.
                cachedFile = FileCache.OpenFromTempCache(Texts.Bpmn20ConfigurationFileName + m_requestCacheTimestamp);

                data.Load(cachedFile);
                cachedFile.Close();
                return data;
            }
            catch (Exception)
            {
            }

            // Stored WinINet cookies for the endpoint are attached, so a session opened by SignIn
            // is reused.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.Bpmn20ConfigurationUnsignedUrlKey), null, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));
            try
            {
                WebResponse response = request.GetResponse();
                data.Load(response.GetResponseStream());
                response.Close();

                // now try to cache downloaded file
                XmlNode innerXml = data.SelectSingleNode(Texts.ConfigurationDataXpath);
                // Only the inner XML of the node at ConfigurationDataXpath is kept and cached. If
                // that node is missing, the NullReferenceException leads to the common-cache
                // fallback.
                data.LoadXml(innerXml.InnerXml);
                MemoryStream inOut = new MemoryStream();
                data.Save(inOut);
                // Save leaves the stream at its end. It is rewound before each cache write so both
                // copies start at the first byte.
                inOut.Position = 0;
                // The common copy has no timestamp, so it outlives the session and serves as the
                // offline fallback.
                FileCache.SaveToCommonCache(Texts.Bpmn20ConfigurationFileName, inOut);
                inOut.Position = 0;
                FileCache.SaveToTempCache(Texts.Bpmn20ConfigurationFileName + m_requestCacheTimestamp, inOut);
            }
            catch (Exception)
            {
                try
                {
                    // and if there is no internet connection or no webservice, try to read from the last cache file
                    Stream cached = FileCache.OpenFromCommonCache(Texts.Bpmn20ConfigurationFileName);
                    // If this fails too, data is returned as it stands. It is empty when the
                    // download failed, or the whole unwrapped response when only the inner node
                    // was missing.
                    data.Load(cached);
                    cached.Close();
                }
                catch (Exception)
                {
                    // if this doesn't work, than there's no internet connection AND no cached data
                }
            }
            return data;
        }
        /// <summary>
        /// Read layout data
        /// </summary>
        /// <returns></returns>
        public XmlDocument LoadLayout()
        {
            // Same two-tier caching as LoadConfig, with the layout names and LayoutDataXpath.
            XmlDocument data = new XmlDocument();

            // first try to get from cache file
            // es kann sein, dass mehrere, geï¿½ffnete Visio-Instanzen dieselben Dateien brauchen, daher benennt man die _nur_ lesenden Dateien zu Beginn der Session
            // so kann ein moeglicherweise langlaufender Prozess nicht von einer neulaufenden Instanz fragmentiert werden
            Stream cachedFile;
            try
            {
                cachedFile = FileCache.OpenFromTempCache(Texts.Bpmn20LayoutFileName + m_requestCacheTimestamp);
                data.Load(cachedFile);
                cachedFile.Close();
                return data;
            }
            catch (Exception)
            {
                // file doesn't exist
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.Bpmn20LayoutUrlKey), null, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                data.Load(response.GetResponseStream());
                response.Close();

                // now try to cache downloaded file
                XmlNode innerXml = data.SelectSingleNode(Texts.LayoutDataXpath);
                data.LoadXml(innerXml.InnerXml);

                MemoryStream inOut = new MemoryStream();
                data.Save(inOut);
                inOut.Position = 0;
                FileCache.SaveToCommonCache(Texts.Bpmn20LayoutFileName, inOut);
                inOut.Position = 0;
                FileCache.SaveToTempCache(Texts.Bpmn20LayoutFileName + m_requestCacheTimestamp, inOut);
            }
            catch (Exception)
            {
                try
                {
                    // and if there is no internet connection or no webservice, try to read from the last cache file
                    Stream cached = FileCache.OpenFromCommonCache(Texts.Bpmn20LayoutFileName);
                    data.Load(cached);
                    cached.Close();
                }
                catch (Exception)
                {
                    // if this doesn't work, than there's no internet connection AND no cached data
                }
            }

            return data;
        }

        /// <summary>
        /// Return the address that the normalize service gives for the given uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public string NormalizeUri(string uri)
        {
            // The uri travels unescaped in the signed text and escaped in the URL.
            Dictionary<string, string> urlParams = new Dictionary<string, string>();
            urlParams.Add("uri", uri);
            XmlDocument data = new XmlDocument();
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.Bpmn20NormalizeServiceUrlKey), urlParams, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));

            // Only WebException is caught, so malformed XML reaches the caller.
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                data.Load(response.GetResponseStream());
                response.Close();
                XmlNode innerXml = data.SelectSingleNode(Texts.AddressXpath);
                if (innerXml != null)
                {
                    // Value, not InnerText: AddressXpath must select an attribute or text node,
                    // since an element's Value is null.
                    return innerXml.Value;
                }
            }
            catch (WebException)
            {
            }

            return null;
        }

        /// <summary>
        /// Read catalog data
        /// </summary>
        /// <returns></returns>
        public XmlDocument LoadCatalog()
        {
            // Same caching as LoadConfig, but the common-cache fallback below is not guarded. With
            // no connection and no cached catalog, the exception reaches the caller.
            XmlDocument data = new XmlDocument();

            // first try to get from cache file
            // es kann sein, dass mehrere, geï¿½ffnete Visio-Instanzen dieselben Dateien brauchen, daher benennt man die _nur_ lesenden Dateien zu Beginn der Session
            // so kann ein moeglicherweise langlaufender Prozess nicht von einer neulaufenden Instanz fragmentiert werden
            Stream cachedFile;
            try
            {
                cachedFile = FileCache.OpenFromTempCache(Texts.Bpmn20CatalogFileName + m_requestCacheTimestamp);
                data.Load(cachedFile);
                cachedFile.Close();
                return data;
            }
            catch (Exception)
            {
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.Bpmn20CatalogUnsignedUrlKey), null, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                data.Load(response.GetResponseStream());
                response.Close();

                // now try to cache downloaded file
                XmlNode innerXml = data.SelectSingleNode(Texts.CatalogXpath);
                data.LoadXml(innerXml.InnerXml);
                MemoryStream inOut = new MemoryStream();
                data.Save(inOut);
                inOut.Position = 0;
                FileCache.SaveToCommonCache(Texts.Bpmn20CatalogFileName, inOut);
                inOut.Position = 0;
                FileCache.SaveToTempCache(Texts.Bpmn20CatalogFileName + m_requestCacheTimestamp, inOut);
            }
            catch (Exception)
            {
                // and if there is no internet connection or no webService, try to read from the last cache file
                Stream cached = FileCache.OpenFromCommonCache(Texts.Bpmn20CatalogFileName);
                data.Load(cached);
                cached.Close();
            }
            return data;
        }

        /// <summary>
        /// Sign in to the service
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="rememberMe"></param>
        public void SignIn(String userName, String password, bool rememberMe)
        {
            // Name and password go as query parameters of the signed URL, and the POST body stays
            // empty.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add(Texts.BpmnNameKey, userName);
            data.Add(Texts.BpmnPasswordKey, password);
            if (rememberMe)
            {
                data.Add(Texts.BpmnExpiresKey, Texts.BpmnExpiresMinutes);
            }
            
            // This overload passes Texts.BpmnPostMethod as the secondary key, so it heads the
            // signed text in place of the usual key.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.LoginActionUrlKey), data, Texts.BpmnPostMethod, false));
            request.Method = Texts.BpmnPostMethod;
            request.ContentLength = 0;
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));

            try
            {
                HttpWebResponse res = (HttpWebResponse)request.GetResponse();
                System.Net.CookieCollection resultCookies = res.Cookies;

                foreach (System.Net.Cookie cook in resultCookies)
                {
                    // Copies each cookie into the WinINet store for the endpoint, where
                    // GetCookieInfo picks it up for later requests from any client. A cookie sent
                    // without expiry has Expires = DateTime.MinValue and is written with that
                    // date.
                    InternetSetCookie(m_endpointAddress, null, cook.Name + Texts.BpmnEqualSign + cook.Value + Texts.BpmnExpires + cook.Expires.ToUniversalTime().ToString(Texts.CookieDateFormat));
                }
                res.Close();
            }
            catch (WebException e)
            {
                // Rethrow exception
                throw SoapFaultException.FromWebException(e);
            }
        }

        /// <summary>
        /// Read the id of the signed in user
        /// </summary>
        /// <returns></returns>
        public String FetchUserId()
        {
            // Unsigned-parameter GET on the login URL, sending only stored cookies. Returns null
            // both on a failed request and on a missing element, and only the first match counts.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.LoginActionUrlKey), null, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));
            string userId = null;
            try
            {
                HttpWebResponse res = (HttpWebResponse)request.GetResponse();
                XmlDocument xmldoc = new XmlDocument();
                // The response is decoded as UTF-8 here, while FetchUserName lets XmlDocument
                // detect the encoding.
                xmldoc.Load(new StreamReader(res.GetResponseStream(),System.Text.Encoding.UTF8));
                res.Close();

                XmlNodeList elemList = xmldoc.GetElementsByTagName(Texts.UserIdElement);
                if (elemList.Count > 0)
                {
                    userId = elemList.Item(0).InnerText;
                }
                else
                {
                    userId = null;
                }
            }
            catch (WebException)
            {
                return null;
            }

            return userId;
        }

        /// <summary>
        /// Retrieves the name of the signed in user
        /// </summary>
        /// <returns></returns>
        public String FetchUserName()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(m_configData.GetValue(Texts.LoginActionUrlKey), null, false));
            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));
            string name = null;
            try
            {
                HttpWebResponse res = (HttpWebResponse)request.GetResponse();
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(res.GetResponseStream());
                res.Close();

                XmlNodeList elemList = xmldoc.GetElementsByTagName(Texts.UserNameElement);
                if (elemList.Count > 0)
                {
                    name = elemList.Item(0).InnerText;
                }
                else
                {
                    name = null;
                }
            }
            catch (WebException)
            {
                return null;
            }

            return name;
        }

        /// <summary>
        /// Return the product page address from the configuration
        /// </summary>
        /// <returns></returns>
        public string ReadProductUrl()
        {
            // Every call runs LoadConfig, which after the first successful load reads the temp
            // copy. Returns null when the node is absent, including for an empty config document.
            XmlNode path = this.LoadConfig().SelectSingleNode(Texts.ProductUrlXpath);
            if (path != null)
            {
                return path.InnerText;
            }

            return null;
        }

        /// <summary>
        /// Return the help page address from the configuration
        /// </summary>
        /// <returns></returns>
        public string ReadHelpUrl()
        {
            XmlNode path = this.LoadConfig().SelectSingleNode(Texts.HelpUrlXpath);
            if (path != null)
            {
                return path.InnerText;
            }

            return null;
        }

        public string ReadCompanyUrl()
        {
            XmlNode path = this.LoadConfig().SelectSingleNode(Texts.CompanyUrlXpath);
            if (path != null)
            {
                return path.InnerText;
            }
            return null;
        }
        /// <summary>
        /// Read cookie info
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static string GetCookieInfo(string uri)
        {
            // Determine the size of the cookie
            StringBuilder cookieData = new StringBuilder(new string(' ', 256), 256);
            // On failure, InternetGetCookie reports the needed size through datasize, and the
            // second call reads the cookie with a buffer of that size.
            int datasize = cookieData.Length;
            if (!InternetGetCookie(uri, null, cookieData, ref datasize))
            {
                if (datasize < 0)
                {
                    return string.Empty;
                }

                // Allocate stringbuilder large enough to hold the cookie
                cookieData = new StringBuilder(datasize);
                InternetGetCookie(uri, null, cookieData, ref datasize);
            }

            // WinINet separates cookies with "; ", while CookieContainer.SetCookies expects
            // comma-separated Set-Cookie values.
            return cookieData.ToString().Replace(';', ',');
        }

        /// <summary>
        /// Return the cookie container filled with the cookies of the given uri
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private CookieContainer GetUriCookieContainer(Uri uri)
        {
            // One container is shared by all requests of this client and keeps collecting cookies.
            // A string SetCookies rejects is skipped and earlier cookies remain.
            string cookieInfo = GetCookieInfo(uri.AbsoluteUri);
            if (cookieInfo.Length > 0)
            {
                try
                {
                    m_cookieContainer.SetCookies(uri, cookieInfo);
                }
                catch (CookieException)
                {
                }
            }

            return m_cookieContainer;
        }


        /// <summary>
        /// Uploads the document to the given endpoint path and returns the message of the server
        /// </summary>
        /// <param name="item"></param>
        /// <param name="address"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        public string UploadDocument(FormatItem item, String address, Microsoft.Office.Interop.Visio.Document document)
        {
            // The upload works on a temp copy, so the open Visio document is never rewritten. The
            // read-only flag is cleared because later steps overwrite this file.
            string tempFileToUpload = System.IO.Path.GetTempFileName();
            System.IO.File.Copy(document.FullName, tempFileToUpload, true);
            FileInfo uploadFileInfo = new FileInfo(tempFileToUpload);
            if (uploadFileInfo.IsReadOnly == true)
            {
                uploadFileInfo.IsReadOnly = false;
            }

            // Full path minus extension, e.g. "C:\a\b.vsd" gives "C:\a\b" before BpmnDotXml is
            // added. A path without BpmnDot makes Substring throw.
            string projectName = document.FullName.Substring(0, document.FullName.LastIndexOf(Texts.BpmnDot));
            if (!(document.FullName.EndsWith(Texts.BpmnDotXml, StringComparison.OrdinalIgnoreCase)))
            {
                // Non-XML drawings are reopened hidden with macros disabled and saved under the
                // XML name. The temp path switches to it, e.g. "...\tmp1A2.tmp" becomes
                // "...\tmp1A2" plus BpmnDotXml.
                Microsoft.Office.Interop.Visio.Document doc = m_visioapp.Documents.OpenEx(tempFileToUpload, (short)(VisOpenSaveArgs.visOpenMinimized | VisOpenSaveArgs.visOpenHidden | VisOpenSaveArgs.visOpenMacrosDisabled));
                tempFileToUpload = tempFileToUpload.Substring(0, tempFileToUpload.LastIndexOf(Texts.BpmnDot)) + Texts.BpmnDotXml;
                doc.SaveAs(tempFileToUpload);
                doc.Close();
            }

            projectName = projectName + Texts.BpmnDotXml;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BuildSignedUrl(address, null, true));
            // Both steps rewrite the temp file in place. The transform needs plain XML, so it must
            // run before compression.
            bool useNewWorkerXslt = m_configData.GetValue(Texts.BpmnConfigUseNewWorkerKey).Equals(Texts.Bpmn20ConfigTrue);
            if (useNewWorkerXslt)
            {
                this.ConvertToNewWorkerXslt(tempFileToUpload);
            }

            bool useGzipSerialization = m_configData.GetValue(Texts.UseGzipSerializationKey).Equals(Texts.Bpmn20ConfigTrue);
            if (useGzipSerialization)
            {
                request.Headers.Add(Texts.AcceptEncoding, Texts.GzipType);
                this.CompressXml(tempFileToUpload);
            }

            request.CookieContainer = this.GetUriCookieContainer(new Uri(m_endpointAddress));
            // Tick-based, so consecutive uploads get different boundaries.
            string boundary = Texts.BpmnBoundaryStart + DateTime.Now.Ticks.ToString(Texts.BoundaryNumberFormat);
            request.Method = Texts.BpmnPostMethod;
            request.ContentType = Texts.BpmnMultipartContentType + boundary;
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes(Texts.BpmnDoubleDash + boundary + Texts.BpmnNewLine);
            string contentType = Texts.BpmnModelSaveContentType;
            string postString = string.Format(contentType, Texts.BpmnModelSaveContent, projectName);
            byte[] postByte = System.Text.Encoding.UTF8.GetBytes(postString);
            FileInfo fsFileToUpload = new FileInfo(tempFileToUpload);
            // Must equal the bytes written: opening boundary, form part, file, trailer. The
            // trailer is counted as boundarybytes.Length + 2, which holds only while
            // BpmnBoundaryEnd is two ASCII bytes longer than BpmnNewLine. The file length is read
            // after compression.
            request.ContentLength = fsFileToUpload.Length + postByte.Length + boundarybytes.Length * 2 + 2;
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(boundarybytes, 0, boundarybytes.Length);
            requestStream.Write(postByte, 0, postByte.Length);

            FileStream inStream = fsFileToUpload.Open(FileMode.OpenOrCreate);
            UploadState uploadState = new UploadState();
            uploadState.Request = request;
            uploadState.UploadFile = inStream;
            uploadState.TrailerBytes = System.Text.Encoding.ASCII.GetBytes(Texts.BpmnDoubleDash + boundary + Texts.BpmnBoundaryEnd);
            uploadState.Item = item;
            string message = null;
            try
            {
                // ReadCallback writes the file and the trailer, then closes the request stream.
                request.BeginGetRequestStream(new AsyncCallback(this.ReadCallback), uploadState);
                item.SetProgress(115);

                XmlDocument responseXml = new XmlDocument();
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                responseXml.Load(response.GetResponseStream());
                response.Close();
                // A ProcessWebPath node means success and yields an empty message. Otherwise the
                // redirect value is returned, or null when neither node exists.
                XmlNode node = responseXml.SelectSingleNode(Texts.ProcessWebPathXpath);
                if (node != null)
                {
                    message = Texts.BpmnEmptyString;
                }
                else
                {
                    node = responseXml.SelectSingleNode(Texts.AfterSaveRedirect);
                    if (node != null)
                    {
                        message = node.Value;
                    }
                }

                item.SetProgress(120);
            }
            catch (WebException webException)
            {
                // Only error responses with a body are parsed. The message is shown to the user,
                // and null is returned.
                XmlDocument responseXml = new XmlDocument();
                HttpWebResponse response = (HttpWebResponse)webException.Response;
                if (response != null)
                {
                    responseXml.Load(response.GetResponseStream());
                    response.Close();
                    XmlNode node = responseXml.SelectSingleNode(Texts.ErrorMessageXpath);
                    if (node != null)
                    {
                        MessageDialog.ShowMessage(Texts.UploadFailedMessage + node.Value, null, item.Parent, false);
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Transform the file at the given path with the embedded XSLT
        /// </summary>
        /// <param name="path"></param>
        private void ConvertToNewWorkerXslt(string path)
        {
            // Declaring XPath navigator
            XPathDocument xmldoc = new XPathDocument(path);

            // Declaring xslt processor
            XslCompiledTransform xslt = new XslCompiledTransform();
            // XPathDocument read the whole file at construction, so the result can be written back
            // to the same path.
            xslt.Load(XmlReader.Create(new StringReader(ImageResources.NewWorkerXslt())));

            // Declaring result file
            XmlTextWriter writer = new XmlTextWriter(path, null);
            xslt.Transform(xmldoc, null, writer);

            writer.Close();
        }

        /// <summary>
        /// Compress the file at the given path in place using gzip
        /// </summary>
        /// <param name="path"></param>
        private void CompressXml(string path)
        {
            FileStream sourceFile = new FileStream(path, FileMode.Open);
            // The whole file is held in memory because FileMode.Create below truncates the same
            // path.
            byte[] content = new byte[sourceFile.Length];
            sourceFile.Read(content, 0, content.Length);
            sourceFile.Close();

            FileStream targetFile = new FileStream(path, FileMode.Create);

            // create gzip stream with leave stream open, so we close gzip manually and file stream afterwards
            using (GZipStream gzip = new GZipStream(targetFile, CompressionMode.Compress, true))
            {
                gzip.Write(content, 0, content.Length);
                gzip.Flush();
                gzip.Close();
            }

            targetFile.Close();
        }

        #region web requests

        /// <summary>
        /// This method is asynchronously called to pass the contents of the file
        /// to the endpoint. The filestream is read in small parts and the
        /// progress is reported after each part.
        /// </summary>
        /// <param name="ar"></param>
        private void ReadCallback(IAsyncResult ar)
        {
            UploadState state = (UploadState)ar.AsyncState;

            HttpWebRequest request = state.Request;
            // Runs on a thread-pool thread, and progress updates are made from there.
            Stream requestStream = request.EndGetRequestStream(ar);

            Stream readStream = state.UploadFile;
            long bytesToRead = readStream.Length;
            
            byte[] uploadData = new byte[4096];
            int currentlyRead = 0;
            int read = 0;
            int oldStatus = state.Item.Progress();

            while ((read = readStream.Read(uploadData, 0, uploadData.Length)) != 0)
            {
                currentlyRead += read;
                requestStream.Write(uploadData, 0, read);

                // Update the upload progress
                int status = Convert.ToInt32(((double)currentlyRead / bytesToRead) * 100.0);
                state.Item.SetProgress(oldStatus + status);
            }
            readStream.Close();

            // The closing boundary must be the last bytes of the body.
            requestStream.Write(state.TrailerBytes, 0, state.TrailerBytes.Length);
            requestStream.Close();
        }

        /// <summary>
        /// This method accepts a server certificate only if it has no policy errors
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="certificate">the certificate object</param>
        /// <param name="chain">the certificate chain</param>
        /// <param name="sslPolicyErrors">the corresponding error message</param>
        /// <returns>true if the certificate is valid</returns>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any policy error, such as a name mismatch, an untrusted chain or a missing
            // certificate, rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        #endregion

        #region wininet imports

        /// <summary>
        /// Import
        /// </summary>
        /// <param name="cookieName"></param>
        /// <param name="cookieData"></param>
        /// <param name="uri"></param>
        /// <returns></returns>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetGetCookie(string uri, string cookieName, StringBuilder cookieData, ref int size);

        /// <summary>
        /// WinINet keeps the cookie persistently only when the data holds an expires attribute.
        /// Otherwise it lives for the session.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetSetCookie(string uri, string cookieName, string cookieData);

        #endregion
    }
}
