using System.IO;

namespace Converter
{
    internal static class Texts
    {
        public const string BpmnAPIKeyHeaderMapKey = "apikey";
        public const string BpmnTimestampHeaderMapKey = "timestamp";
        public const string BpmnTimestampDateFormat = "yyyyMMddHHmmss";
        public const string BpmnSlash = "/";
        public const string BpmnQuestionMark = "?";
        public const string BpmnAmpersand = "&";
        public const string BpmnEqualSign = "=";
        public const string BpmnSignatureUrlKey = "&signature=";
        public const string BpmnAPISecretKeyHeaderMapKey = "apisecret";
        public const string BpmnPostMethod = "POST";
        public const string BpmnEmptyString = "";
        public const string Bpmn20ConfigurationUnsignedUrlKey = "ConfigurationUrl";
        public const string Bpmn20LayoutUrlKey = "LayoutUrl";
        public const string Bpmn20CatalogUnsignedUrlKey = "CatalogUrl";
        public const string Bpmn20NormalizeServiceUrlKey = "NormalizeUrl";
        public const string LoginActionUrlKey = "LoginUrl";
        public const string BpmnConfigUseNewWorkerKey = "UseNewWorker";
        public const string UseGzipSerializationKey = "UseGzip";
        public const string Bpmn20ConfigTrue = "true";
        public const string ConfigurationDataXpath = "/Response/Data";
        public const string LayoutDataXpath = "/Response/Data";
        public const string CatalogXpath = "/Response/Data";
        public const string DocumentElementXpath = "/Response/Address/text()";
        public const string ProductNameXpath = "/Configuration/ProductUrl";
        public const string ProductVersionXpath = "/Configuration/HelpUrl";
        public const string CompanyNameXpath = "/Configuration/CompanyUrl";
        public const string BpmnAssetFolderUrlXptr = "/Configuration/AssetFolderUrl/text()";
        public const string BpmnMyAccountUrlXptr = "/Configuration/MyAccountUrl/text()";
        public const string Bpmn20ConfigurationFileName = "configuration.xml";
        public const string Bpmn20LayoutFileName = "layout.xml";
        public const string Bpmn20CatalogFileName = "catalog.xml";
        public const string BpmnNameKey = "name";
        public const string BpmnPasswordKey = "password";
        public const string BpmnTokenExpire_60_minutesKey = "expires";
        public const string BpmnTokenExpireValue = "60";
        public const string EqualSign = "=";
        public const string BpmnExpires = "; expires=";
        public const string DateStringFormatPath = "R";
        public const string BpmnAppPortalTabLoginForm = "UserId";
        public const string BpmnAppPortalTabLoginName = "UserName";
        public const string BpmnDot = ".";
        public const string BpmnDotXml = ".xml";
        public const string AcceptEncoding = "Accept-Encoding";
        public const string GzipType = "gzip";
        public const string BpmnBoundaryStart = "---------------------------";
        public const string BpmnFileFormat = "x";
        public const string BpmnMultipartContentType = "multipart/form-data; boundary=";
        public const string BpmnDoubleDash = "\r\n--";
        public const string BpmnHtmlNewLine = "\r\n";
        public const string BpmnBoundaryEnd = "--\r\n";
        public const string BpmnModelSaveContentType = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
        public const string BpmnModelSaveContent = "file";
        public const string ProcessWebPathXpath = "/Response/ProcessWebPath";
        public const string AfterSaveRedirect = "/Response/Redirect/@url";
        public const string ConfigBmpnWebpathLoadErrorMessageXpath = "/Error/@message";
        public const string BpmnConfigureExceptionValue = "The upload failed: ";
        public const string BpmnCachedFileName = ".download";
        public static readonly string BackSlash = Path.DirectorySeparatorChar.ToString();
        public static readonly string BackSlashBPMN = BackSlash + "BPMN" + BackSlash;
        public static readonly string BackSlashFile = BackSlash == "\\" ? "file:\\" : "file:";

        public static string aC() { return "Faults"; }
        public static string ac() { return "Code"; }
        public static string aD() { return "Detail"; }
        public static string ad() { return "Reason"; }
        public static string aE() { return "Client"; }
        public static string ae() { return "The request failed: "; }
        public static string ai() { return "1"; }
        public static string aJ() { return "0"; }
        public static string ak() { return ""; }
        public static string u() { return "ProductName"; }
        public static string W() { return "TipsUrl"; }
        public static string cH() { return "TipPage"; }
        public static string ch() { return "TipPageCount"; }
        public static string CX() { return "ShowAtStartup"; }
        public static string cI() { return ".html"; }
        public static string cz() { return "Software\\"; }
        public static string DA() { return "\\"; }
        public static string ci() { return "?product={0}"; }
        public static string cJ() { return "/Updates/Product[@id='"; }
        public static string cj() { return "']/Version"; }
        public static string cK() { return "']/DownloadUrl"; }
        public static string ck() { return "']/NotesUrl"; }
        public static string cN() { return "/Catalog/Workflow"; }
        public static string cn() { return "Category"; }
        public static string cv() { return "id"; }
        public static string cV() { return "/Catalog/Format[@workflow='"; }
        public static string cW() { return "']"; }
        public static string cw() { return "info"; }
        public static string cy() { return "uri"; }

        public static string bh() { return "Converter.ImageResources"; }
        public static string bI() { return "Image01"; }
        public static string bi() { return "Image02"; }
        public static string bJ() { return "Image03"; }
        public static string bj() { return "Image04"; }
        public static string bK() { return "Image05"; }
        public static string bk() { return "Image06"; }
        public static string bL() { return "Image07"; }
        public static string bl() { return "Image08"; }
        public static string bM() { return "LogoImage"; }
        public static string bm() { return "Image10"; }
        public static string bN() { return "Image11"; }
        public static string bn() { return "Image12"; }
        public static string bO() { return "Image13"; }
        public static string bo() { return "ThumbnailImage"; }
        public static string bP() { return "Image15"; }
        public static string bp() { return "Image16"; }
        public static string bQ() { return "Image17"; }
        public static string bq() { return "Image18"; }
        public static string bR() { return "Image19"; }
        public static string br() { return "Image20"; }
        public static string bS() { return "Image21"; }
        public static string bs() { return "PlaceholderImage"; }
        public static string bT() { return "SelectedImage"; }
        public static string bt() { return "Image24"; }
        public static string bU() { return "Image25"; }
        public static string bu() { return "Image26"; }
        public static string bV() { return "Image27"; }
        public static string bv() { return "HelpImage"; }
        public static string bW() { return "LocalizedText"; }
        public static string bw() { return "Image30"; }
        public static string bX() { return "AppIcon"; }
        public static string bx() { return "Image32"; }
        public static string bY() { return "Image33"; }
        public static string by() { return "Image34"; }
        public static string bZ() { return "Image35"; }

        public static string c() { return "Tahoma"; }
        public static string Cf() { return "Arial"; }
        public static string bz() { return "imageList1.ImageStream"; }
        public static string CA() { return "service.png"; }
        public static string CL() { return "dialog1"; }
        public static string Y() { return "BPMN Modeler for Visio"; }
        public static string Cb() { return "categories"; }
        public static string CC() { return "label1"; }
        public static string Cc() { return "      Services"; }
        public static string CD() { return "commands"; }
        public static string Ca() { return "label3"; }
        public static string CB() { return "      Formats"; }
        public static string Cd() { return "logo"; }
        public static string CE() { return "close"; }
        public static string Cl() { return "anonymous"; }
        public static string Ce() { return "label4"; }
        public static string CF() { return "Welcome"; }
        public static string CG() { return "title"; }
        public static string Cg() { return "emptyMessage"; }
        public static string CH() { return "emptyMessageDescription"; }
        public static string Ch() { return "emptyMessageTitle"; }
        public static string CI() { return "Choose a service"; }
        public static string Ci() { return "linkLabel1"; }
        public static string CJ() { return "Help"; }
        public static string Cj() { return "linkLabel2"; }
        public static string CK() { return "What is this?"; }
        public static string CM() { return "Choose a service on the left, then click a format: the drawing is saved, uploaded and handled by the service."; }
        public static string Ck() { return "explanation"; }

        public static string Co() { return "FormatItem"; }
        public static string Cm() { return "label1"; }
        public static string A() { return "label1"; }
        public static string CN() { return "image"; }
        public static string Cn() { return "download"; }
        public static string CO() { return "Details"; }
        public static string DB() { return "WorkflowTile"; }
        public static string Da() { return "Form1"; }

        public static string cB() { return "MessageDialog"; }
        public static string ca() { return "$this.Icon"; }
        public static string J() { return "BPMN Modeler for Visio"; }
        public static string Cy() { return "label1"; }
        public static string CZ() { return "button1"; }
        public static string Cz() { return "Close"; }
        public static string cA() { return "linkLabel1"; }

        public static string cg() { return "DocumentViewerForm"; }
        public static string cb() { return "webBrowser1"; }
        public static string cC() { return "about:blank"; }
        public static string cc() { return "checkBox1"; }
        public static string cD() { return "Show tips at startup"; }
        public static string cd() { return "button1"; }
        public static string cE() { return "Next"; }
        public static string ce() { return "button2"; }
        public static string cF() { return "Previous"; }
        public static string cf() { return "panel1"; }
        public static string cG() { return "button3"; }

        public static string cm() { return "RegistrationForm"; }
        public static string s() { return "$this"; }
        public static string N() { return "button1"; }
        public static string cl() { return "button2"; }
        public static string cM() { return "textBox1"; }
        public static string cL() { return "No registration is needed: all features of this version are available."; }

        public static string cO() { return "Convert"; }
        public static string cP() { return "Transform"; }
        public static string cQ() { return "Verify"; }
        public static string cR() { return "Validate"; }
        public static string cS() { return "Simulate"; }
        public static string cT() { return "Visualize"; }
        public static string cU() { return "Publish"; }
        public static string co() { return "Convert the drawing into another file format."; }
        public static string cp() { return "Transform the process into another kind of model."; }
        public static string cq() { return "Check the drawing against the BPMN rules."; }
        public static string cr() { return "Validate the process and list its errors."; }
        public static string cs() { return "Simulate the process to see how it runs."; }
        public static string ct() { return "Make a picture or web page of the drawing."; }
        public static string cu() { return "Publish the drawing for others to see."; }
        public static string cX() { return "Please sign in first."; }
        public static string cx() { return "The drawing must be saved before it is uploaded. Save it under a new name?"; }
        public static string cY() { return "Visio drawings (*.vsdx;*.vsd)|*.vsdx;*.vsd|All files (*.*)|*.*"; }
        public static string cZ() { return "The drawing was uploaded."; }
    }
}
