/*
 * Holds the string constants used across the converter: request parts, configuration keys, XPath
 * expressions, file names and paths, registry value names, resource keys, control names and
 * user-facing text. Some are compile-time constants, and others are static methods or read-only
 * fields computed at startup. Several strings are fragments that form a full expression only when
 * joined with a value between them. Control names also serve as resource keys in RegistrationForm,
 * so changing one changes which resources it loads.
 */
using System.IO;

namespace Converter
{
    internal static class Texts
    {
        public const string BpmnAPIKeyHeaderMapKey = "apikey";
        public const string BpmnTimestampHeaderMapKey = "timestamp";
        /// <summary>
        /// Gives a four-digit year, then month, day, 24-hour hour, minute and second as two digits
        /// each, with no separators: 14 digits in all.
        /// </summary>
        public const string BpmnTimestampDateFormat = "yyyyMMddHHmmss";
        public const string BpmnSlash = "/";
        public const string BpmnQuestionMark = "?";
        public const string BpmnAmpersand = "&";
        public const string BpmnEqualSign = "=";
        /// <summary>
        /// Starts with "&amp;", so it adds a signature parameter after an existing query string
        /// rather than starting one; BpmnQuestionMark is the text for starting one.
        /// </summary>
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
        /// <summary>
        /// These three identical paths select the Data element under a Response root, for
        /// configuration, layout and catalog replies alike.
        /// </summary>
        public const string ConfigurationDataXpath = "/Response/Data";
        public const string LayoutDataXpath = "/Response/Data";
        public const string CatalogXpath = "/Response/Data";
        /// <summary>
        /// Ends in text(), so it selects the address text node itself rather than its element.
        /// </summary>
        public const string AddressXpath = "/Response/Address/text()";
        /// <summary>
        /// These three select the elements themselves, unlike the two paths below, which end in
        /// text().
        /// </summary>
        public const string ProductUrlXpath = "/Configuration/ProductUrl";
        public const string HelpUrlXpath = "/Configuration/HelpUrl";
        public const string CompanyUrlXpath = "/Configuration/CompanyUrl";
        /// <summary>
        /// text() selects the text node, whose Value is the URL string; AssetFolderLauncher and
        /// MyAccountLauncher read it that way.
        /// </summary>
        public const string AssetFolderUrlXpath = "/Configuration/AssetFolderUrl/text()";
        public const string MyAccountUrlXpath = "/Configuration/MyAccountUrl/text()";
        public const string Bpmn20ConfigurationFileName = "configuration.xml";
        public const string Bpmn20LayoutFileName = "layout.xml";
        public const string Bpmn20CatalogFileName = "catalog.xml";
        public const string BpmnNameKey = "name";
        public const string BpmnPasswordKey = "password";
        public const string BpmnExpiresKey = "expires";
        /// <summary>
        /// Sixty minutes held as text, so it must be parsed before any arithmetic.
        /// </summary>
        public const string BpmnExpiresMinutes = "60";
        public const string BpmnExpires = "; expires=";
        /// <summary>
        /// "R" is the .NET RFC1123 pattern, the date form that follows "; expires=" in a cookie
        /// header.
        /// </summary>
        public const string CookieDateFormat = "R";
        public const string UserIdElement = "UserId";
        public const string UserNameElement = "UserName";
        public const string BpmnDot = ".";
        public const string BpmnDotXml = ".xml";
        public const string AcceptEncoding = "Accept-Encoding";
        public const string GzipType = "gzip";
        /// <summary>
        /// Boundary pieces. The dash run is followed by a number formatted with "x", lowercase
        /// hexadecimal, so 255 gives "ff". Each part opens with BpmnDoubleDash and the boundary,
        /// and the body closes with the boundary and BpmnBoundaryEnd.
        /// </summary>
        public const string BpmnBoundaryStart = "---------------------------";
        public const string BoundaryNumberFormat = "x";
        public const string BpmnMultipartContentType = "multipart/form-data; boundary=";
        public const string BpmnDoubleDash = "\r\n--";
        public const string BpmnNewLine = "\r\n";
        public const string BpmnBoundaryEnd = "--\r\n";
        /// <summary>
        /// A composite format: {0} is the form field name, such as BpmnModelSaveContent's "file",
        /// and {1} is the file name. The empty line at the end separates these headers from the
        /// file bytes.
        /// </summary>
        public const string BpmnModelSaveContentType = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
        public const string BpmnModelSaveContent = "file";
        public const string ProcessWebPathXpath = "/Response/ProcessWebPath";
        public const string AfterSaveRedirect = "/Response/Redirect/@url";
        public const string ErrorMessageXpath = "/Error/@message";
        public const string UploadFailedMessage = "The upload failed: ";
        public const string DownloadSuffix = ".download";
        /// <summary>
        /// Static field initializers run in textual order, so this must stay above CacheFolder and
        /// FileUriPrefix. On Windows it is "\", giving \BPMN\ and file:\; where "/" is the
        /// separator, they become /BPMN/ and file:.
        /// </summary>
        public static readonly string DirectorySeparator = Path.DirectorySeparatorChar.ToString();
        public static readonly string CacheFolder = DirectorySeparator + "BPMN" + DirectorySeparator;
        public static readonly string FileUriPrefix = DirectorySeparator == "\\" ? "file:\\" : "file:";

        public static string FaultsElement() { return "Faults"; }
        public static string FaultCodeElement() { return "Code"; }
        public static string FaultDetailElement() { return "Detail"; }
        public static string FaultReasonElement() { return "Reason"; }
        public static string ClientFaultCode() { return "Client"; }
        public static string RequestFailedMessage() { return "The request failed: "; }
        /// <summary>
        /// Registry flags are stored as the text "1" or "0". DocumentViewerForm compares only
        /// against "1", so any other stored text counts as off.
        /// </summary>
        public static string SettingOn() { return "1"; }
        public static string SettingOff() { return "0"; }
        public static string EmptyText() { return ""; }
        public static string ProductNameKey() { return "ProductName"; }
        /// <summary>
        /// Registry value names read by DocumentViewerForm. TipPage and TipPageCount must hold
        /// integers, because it parses them with int.Parse.
        /// </summary>
        public static string TipsUrlKey() { return "TipsUrl"; }
        public static string TipPageKey() { return "TipPage"; }
        public static string TipPageCountKey() { return "TipPageCount"; }
        public static string ShowAtStartupKey() { return "ShowAtStartup"; }
        public static string HtmlExtension() { return ".html"; }
        /// <summary>
        /// RegistrySettings joins prefix, vendor, separator and application, so vendor V and
        /// application A give Software\V\A.
        /// </summary>
        public static string SoftwareKeyPrefix() { return "Software\\"; }
        public static string KeySeparator() { return "\\"; }
        /// <summary>
        /// A format string whose {0} takes the product id.
        /// </summary>
        public static string ProductQuery() { return "?product={0}"; }
        public static string UpdateProductXpath() { return "/Updates/Product[@id='"; }
        public static string UpdateVersionXpath() { return "']/Version"; }
        public static string UpdateDownloadUrlXpath() { return "']/DownloadUrl"; }
        public static string UpdateNotesUrlXpath() { return "']/NotesUrl"; }
        public static string WorkflowsXpath() { return "/Catalog/Workflow"; }
        public static string CategoryElement() { return "Category"; }
        public static string IdAttribute() { return "id"; }
        public static string WorkflowFormatsXpath() { return "/Catalog/Format[@workflow='"; }
        public static string XpathPredicateEnd() { return "']"; }
        public static string InfoAttribute() { return "info"; }
        public static string UriAttribute() { return "uri"; }

        /// <summary>
        /// Namespace-qualified base name of an embedded resource set, followed by the key names of
        /// its entries. Numbered keys such as Image01Key are used as they stand.
        /// </summary>
        public static string ImageResourcesBaseName() { return "Converter.ImageResources"; }
        public static string Image01Key() { return "Image01"; }
        public static string Image02Key() { return "Image02"; }
        public static string SettingsImageKey() { return "SettingsImage"; }
        public static string MessageBackgroundImageKey() { return "MessageBackgroundImage"; }
        public static string Image05Key() { return "Image05"; }
        public static string Image06Key() { return "Image06"; }
        public static string AboutImageKey() { return "AboutImage"; }
        public static string Image08Key() { return "Image08"; }
        public static string LogoImageKey() { return "LogoImage"; }
        public static string Image10Key() { return "Image10"; }
        public static string Image11Key() { return "Image11"; }
        public static string MyAccountImageKey() { return "MyAccountImage"; }
        public static string Image13Key() { return "Image13"; }
        public static string ThumbnailImageKey() { return "ThumbnailImage"; }
        public static string Image15Key() { return "Image15"; }
        public static string OpenSubprocessImageKey() { return "OpenSubprocessImage"; }
        public static string Image17Key() { return "Image17"; }
        public static string CreateSubprocessImageKey() { return "CreateSubprocessImage"; }
        public static string Image19Key() { return "Image19"; }
        public static string CreateFromSelectionImageKey() { return "CreateFromSelectionImage"; }
        public static string Image21Key() { return "Image21"; }
        public static string PlaceholderImageKey() { return "PlaceholderImage"; }
        public static string SelectedImageKey() { return "SelectedImage"; }
        public static string Image24Key() { return "Image24"; }
        public static string Image25Key() { return "Image25"; }
        public static string DocumentationImageKey() { return "DocumentationImage"; }
        public static string Image27Key() { return "Image27"; }
        public static string HelpImageKey() { return "HelpImage"; }
        public static string NewWorkerXsltKey() { return "NewWorkerXslt"; }
        public static string SimulateImageKey() { return "SimulateImage"; }
        public static string AppIconKey() { return "AppIcon"; }
        public static string TransformImageKey() { return "TransformImage"; }
        public static string ValidateImageKey() { return "ValidateImage"; }
        public static string VerifyImageKey() { return "VerifyImage"; }
        public static string VisualizeImageKey() { return "VisualizeImage"; }

        public static string TahomaFontName() { return "Tahoma"; }
        public static string ArialFontName() { return "Arial"; }
        /// <summary>
        /// The designer-style key under which an ImageList's serialized image stream is stored.
        /// </summary>
        public static string ImageStreamResourceKey() { return "imageList1.ImageStream"; }
        public static string ServiceImageKey() { return "service.png"; }
        public static string Dialog1Name() { return "dialog1"; }
        public static string DialogTitle() { return "BPMN Modeler for Visio"; }
        public static string CategoriesName() { return "categories"; }
        public static string Label1Name() { return "label1"; }
        /// <summary>
        /// The leading spaces are part of the text and push the header words right.
        /// </summary>
        public static string ServicesHeaderText() { return "      Services"; }
        public static string CommandsName() { return "commands"; }
        public static string Label3Name() { return "label3"; }
        public static string FormatsHeaderText() { return "      Formats"; }
        public static string LogoName() { return "logo"; }
        public static string CloseName() { return "close"; }
        public static string AnonymousUserName() { return "anonymous"; }
        public static string Label4Name() { return "label4"; }
        public static string WelcomeText() { return "Welcome"; }
        public static string TitleName() { return "title"; }
        public static string EmptyMessageName() { return "emptyMessage"; }
        public static string EmptyMessageDescriptionName() { return "emptyMessageDescription"; }
        public static string EmptyMessageTitleName() { return "emptyMessageTitle"; }
        public static string ChooseServiceText() { return "Choose a service"; }
        public static string LinkLabel1Name() { return "linkLabel1"; }
        public static string HelpText() { return "Help"; }
        public static string LinkLabel2Name() { return "linkLabel2"; }
        public static string WhatIsThisText() { return "What is this?"; }
        public static string ServicesExplanationText() { return "Choose a service on the left, then click a format: the drawing is saved, uploaded and handled by the service."; }
        public static string ExplanationName() { return "explanation"; }

        public static string FormatItemName() { return "FormatItem"; }
        public static string ImageName() { return "image"; }
        public static string DownloadName() { return "download"; }
        public static string DetailsText() { return "Details"; }
        public static string WorkflowTileName() { return "WorkflowTile"; }
        public static string Form1Text() { return "Form1"; }

        public static string MessageDialogName() { return "MessageDialog"; }
        public static string IconResourceKey() { return "$this.Icon"; }
        /// <summary>
        /// Control names are reused across forms. button1 names the Next button in
        /// DocumentViewerForm and the cancel button in RegistrationForm, where it is also the
        /// resource key for that button's text and layout.
        /// </summary>
        public static string Button1Name() { return "button1"; }
        public static string CloseText() { return "Close"; }

        public static string DocumentViewerFormName() { return "DocumentViewerForm"; }
        public static string WebBrowser1Name() { return "webBrowser1"; }
        /// <summary>
        /// DocumentViewerForm sets this as the browser's first page, before its load handler
        /// navigates to the first tip.
        /// </summary>
        public static string BlankPageUrl() { return "about:blank"; }
        public static string CheckBox1Name() { return "checkBox1"; }
        public static string ShowTipsText() { return "Show tips at startup"; }
        public static string NextText() { return "Next"; }
        public static string Button2Name() { return "button2"; }
        public static string PreviousText() { return "Previous"; }
        public static string Panel1Name() { return "panel1"; }
        public static string Button3Name() { return "button3"; }

        public static string RegistrationFormName() { return "RegistrationForm"; }
        /// <summary>
        /// "$this" is the designer key for the form's own resources; IconResourceKey uses the same
        /// prefix for the form icon.
        /// </summary>
        public static string FormResourceKey() { return "$this"; }
        public static string TextBox1Name() { return "textBox1"; }
        /// <summary>
        /// RegistrationForm shows this when Register is clicked, then closes.
        /// </summary>
        public static string NoRegistrationNeededMessage() { return "No registration is needed: all features of this version are available."; }

        /// <summary>
        /// Seven category names, each with a matching ...Description method below.
        /// </summary>
        public static string ConvertCategory() { return "Convert"; }
        public static string TransformCategory() { return "Transform"; }
        public static string VerifyCategory() { return "Verify"; }
        public static string ValidateCategory() { return "Validate"; }
        public static string SimulateCategory() { return "Simulate"; }
        public static string VisualizeCategory() { return "Visualize"; }
        public static string PublishCategory() { return "Publish"; }
        public static string ConvertDescription() { return "Convert the drawing into another file format."; }
        public static string TransformDescription() { return "Transform the process into another kind of model."; }
        public static string VerifyDescription() { return "Check the drawing against the BPMN rules."; }
        public static string ValidateDescription() { return "Validate the process and list its errors."; }
        public static string SimulateDescription() { return "Simulate the process to see how it runs."; }
        public static string VisualizeDescription() { return "Make a picture or web page of the drawing."; }
        public static string PublishDescription() { return "Publish the drawing for others to see."; }
        public static string SignInFirstMessage() { return "Please sign in first."; }
        public static string SaveBeforeUploadMessage() { return "The drawing must be saved before it is uploaded. Save it under a new name?"; }
        /// <summary>
        /// Display text and pattern alternate, separated by "|", with ";" between patterns; the
        /// first entry matches .vsdx and .vsd files, the second all files.
        /// </summary>
        public static string DrawingFileFilter() { return "Visio drawings (*.vsdx;*.vsd)|*.vsdx;*.vsd|All files (*.*)|*.*"; }
        public static string UploadedMessage() { return "The drawing was uploaded."; }
    }
}
