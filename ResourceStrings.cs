/*
 * Supplies the program's fixed strings. Twenty-eight of them are kept as UTF-8 bytes in one table,
 * which is transformed once in the static constructor and then decoded into a cache on first
 * request; the rest are returned as literals. Each encoded accessor checks its DecodedStrings slot
 * and, on a miss, calls Decode with its own slot index, byte offset and byte length. Decode stores
 * what it reads, so later calls return the cached string. The literal group holds settings keys,
 * ribbon and menu XML, command captions, ShapeSheet cell names and formula pieces, and messages.
 */
using System.Text;

internal class ResourceStrings
{
    /// <summary>
    /// The bytes are plain UTF-8 only after the static constructor's pass. The accessors' slices
    /// lie end to end, each offset being the previous offset plus its length (0+1=1, 1+12=13,
    /// 13+61=74 and so on), and the last slice ends at 508+10=518.
    /// </summary>
    internal static byte[] EncodedData;
    /// <summary>
    /// Holds one slot per encoded string, indexed 0 to 27; a null slot means that string has not
    /// been decoded yet.
    /// </summary>
    internal static string[] DecodedStrings;

    /// <summary>
    /// The length counts bytes, not characters, so a slice that holds multi-byte UTF-8 text yields
    /// fewer characters than its length. The result is cached before it is returned.
    /// </summary>
    private static string Decode(int index, int offset, int length)
    {
        string value = Encoding.UTF8.GetString(EncodedData, offset, length);
        DecodedStrings[index] = value;
        return value;
    }

    public static string VersionSeparator()
    {
        // Through the ?? a cached value wins. Because GetString does not return null, a slot is
        // decoded on its first call and read from the cache after that, although two threads
        // racing on that first call may each decode it.
        return DecodedStrings[0] ?? Decode(0, 0, 1);
    }

    public static string LoadBehaviorName()
    {
        // The index and the offset are independent numbers: slot 1 starts at byte 1 only because
        // slot 0 is one byte long.
        return DecodedStrings[1] ?? Decode(1, 1, 12);
    }

    public static string AddinKeyPath()
    {
        return DecodedStrings[2] ?? Decode(2, 13, 61);
    }

    public static string LoadBehaviorValue()
    {
        return DecodedStrings[3] ?? Decode(3, 74, 1);
    }

    public static string UpdateFeedUrlKey()
    {
        return DecodedStrings[4] ?? Decode(4, 75, 3);
    }

    public static string VendorName()
    {
        return DecodedStrings[5] ?? Decode(5, 78, 9);
    }

    public static string RibbonClientProperty()
    {
        return DecodedStrings[6] ?? Decode(6, 87, 30);
    }

    public static string RibbonApplicationProperty()
    {
        return DecodedStrings[7] ?? Decode(7, 117, 16);
    }

    public static string RegisterRibbonMethod()
    {
        return DecodedStrings[8] ?? Decode(8, 133, 15);
    }

    public static string ApplicationName()
    {
        return DecodedStrings[9] ?? Decode(9, 148, 22);
    }

    public static string BackgroundPageName()
    {
        return DecodedStrings[10] ?? Decode(10, 170, 10);
    }

    public static string NoBackPageName()
    {
        return DecodedStrings[11] ?? Decode(11, 180, 4);
    }

    public static string AutoOpenDialogKey()
    {
        return DecodedStrings[12] ?? Decode(12, 184, 13);
    }

    public static string TrueValue()
    {
        return DecodedStrings[13] ?? Decode(13, 197, 1);
    }

    public static string UpgradeQuestionStart()
    {
        // Here the slice covers bytes 198 through 272 (198+75), so the next accessor starts at
        // 273.
        return DecodedStrings[14] ?? Decode(14, 198, 75);
    }

    public static string UpgradeQuestionMiddle()
    {
        return DecodedStrings[15] ?? Decode(15, 273, 64);
    }

    public static string UpgradeQuestionEnd()
    {
        return DecodedStrings[16] ?? Decode(16, 337, 2);
    }

    public static string ProductNameKey()
    {
        return DecodedStrings[17] ?? Decode(17, 339, 11);
    }

    public static string ActivateShapeDataMarker()
    {
        return DecodedStrings[18] ?? Decode(18, 350, 14);
    }

    public static string ApplyDefaultFormulasMarker()
    {
        return DecodedStrings[19] ?? Decode(19, 364, 20);
    }

    public static string SyncConnectorFormulasMarker()
    {
        return DecodedStrings[20] ?? Decode(20, 384, 23);
    }

    public static string SetSourceFormulaMarker()
    {
        return DecodedStrings[21] ?? Decode(21, 407, 15);
    }

    public static string PickShapeColorMarker()
    {
        return DecodedStrings[22] ?? Decode(22, 422, 15);
    }

    public static string OpenLinkedPageMarker()
    {
        return DecodedStrings[23] ?? Decode(23, 437, 25);
    }

    public static string LinkGroupedShapesMarker()
    {
        return DecodedStrings[24] ?? Decode(24, 462, 18);
    }

    public static string RefreshUiMarker()
    {
        return DecodedStrings[25] ?? Decode(25, 480, 18);
    }

    public static string UpdateProductIdKey()
    {
        return DecodedStrings[26] ?? Decode(26, 498, 10);
    }

    public static string InvalidateMethodName()
    {
        // This is the last slice, bytes 508 through 517, so the table must hold at least 518 bytes
        // or GetString throws.
        return DecodedStrings[27] ?? Decode(27, 508, 10);
    }

    // settings keys
    public static string EndpointAddressKey() { return "EndpointAddress"; }
    /// <summary>
    /// Unlike the accessors above, these keys are plain literals with no cache slot, so each call
    /// returns the literal directly.
    /// </summary>
    public static string ProductVersionKey() { return "ProductVersion"; }
    public static string RibbonTabIdKey() { return "RibbonTabId"; }
    public static string RibbonTabLabelKey() { return "RibbonTabLabel"; }
    public static string DocumentationUrlKey() { return "DocumentationUrl"; }
    public static string LibraryVersionKey() { return "LibraryVersion"; }
    public static string ProcessIdNameKey() { return "ProcessIdName"; }

    // the export tool that upgrades old drawings
    public static string ExportToolCommand() { return "java"; }

    // the ribbon
    public static string RibbonNamespace() { return "BPMN20ModelerForVisio"; }
    public static string DocumentationPage() { return "index.html"; }
    /// <summary>
    /// These ids must equal the id attributes written in the ribbon and menu XML below, because the
    /// control id is what a callback receives. The two sets are separate literals and nothing
    /// checks them against each other; for example, ButtonReLinkSubprocess is the id of the button
    /// labelled Unlink Sub-Process.
    /// </summary>
    public static string MenuSubProcessId() { return "MenuSubProcess"; }
    public static string ButtonCreateNewSubprocessId() { return "ButtonCreateNewSubprocess"; }
    public static string ButtonCreateSubprocessFromMultipleSelectionId() { return "ButtonCreateSubprocessFromMultipleSelection"; }
    public static string ButtonCreateSubprocessFromSingleSelectionId() { return "ButtonCreateSubprocessFromSingleSelection"; }
    public static string ButtonReLinkSubprocessId() { return "ButtonReLinkSubprocess"; }

    public static string BusinessProcessIncubatorRibbon()
    {
        // Office looks up the callback names (Ribbon_Load, GetEnabled, GetImage, GetContent and
        // the onAction names) by name on the ribbon's callback object, so renaming a handler means
        // changing it here as well. The bpi prefix is bound to the same text that RibbonNamespace
        // returns, and {0} and {1} are the tab's qualified id and label. The XML contains no other
        // braces, so string.Format can fill it without escaping.
        return "<customUI xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\" xmlns:bpi=\"BPMN20ModelerForVisio\" onLoad=\"Ribbon_Load\">"
            + "<ribbon><tabs><tab idQ=\"bpi:{0}\" label=\"{1}\">"
            + "<group id=\"GroupSubProcess\" label=\"Sub-Processes\">"
            + "<button id=\"ButtonCreateNewSubprocess\" label=\"Open Sub-Process\" size=\"large\" onAction=\"CreateNewSubProcess\" getEnabled=\"GetEnabled\" getImage=\"GetImage\"/>"
            + "<dynamicMenu id=\"MenuSubProcess\" label=\"Sub-Process\" size=\"large\" getContent=\"GetContent\" getEnabled=\"GetEnabled\"/>"
            + "</group>"
            + "<group id=\"GroupServices\" label=\"Services\">"
            + "<button id=\"ButtonConvert\" label=\"Convert\" size=\"large\" onAction=\"OpenServiceSelector\" getEnabled=\"GetEnabled\"/>"
            + "<button id=\"ButtonAbout\" label=\"Services\" onAction=\"ShowAboutDialog\" getEnabled=\"GetEnabled\" getImage=\"GetImage\"/>"
            + "<button id=\"ButtonMyAccount\" label=\"My Account\" onAction=\"GotoMyAccount\" getImage=\"GetImage\"/>"
            + "<button id=\"ButtonSettings\" label=\"Register\" onAction=\"ShowSettingDialog\" getImage=\"GetImage\"/>"
            + "<button id=\"ButtonDocumentation\" label=\"Documentation\" onAction=\"ShowDocumentation\" getImage=\"GetImage\"/>"
            + "</group></tab></tabs></ribbon></customUI>";
    }

    /// <summary>
    /// MenuHeader and MenuFooter wrap the buttons that a getContent callback returns. That content
    /// must be a single menu element in the customui namespace, so any pieces placed between them
    /// have to be complete elements.
    /// </summary>
    public static string MenuHeader() { return "<menu xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\">"; }
    public static string CreateSubprocessButton() { return "<button id=\"ButtonCreateSubprocessFromSingleSelection\" label=\"Create Sub-Process\" onAction=\"CreateNewSubProcess\" getEnabled=\"GetEnabled\" getImage=\"GetImage\"/>"; }
    public static string CreateFromSelectionButton() { return "<button id=\"ButtonCreateSubprocessFromMultipleSelection\" label=\"Create Sub-Process from Selection\" onAction=\"CreateSubProcessFromSelection\" getEnabled=\"GetEnabled\" getImage=\"GetImage\"/>"; }
    public static string MenuSeparator() { return "<menuSeparator id=\"SeparatorSubProcess\"/>"; }
    public static string UnlinkSubprocessButton() { return "<button id=\"ButtonReLinkSubprocess\" label=\"Unlink Sub-Process\" onAction=\"UnlinkSubProcess\" getEnabled=\"GetEnabled\" getImage=\"GetImage\"/>"; }
    public static string LinkSubprocessMenu() { return "<dynamicMenu id=\"MenuLinkSubProcess\" label=\"Link to Existing Sub-Process\" getContent=\"GetPageContent\"/>"; }
    /// <summary>
    /// The {0} makes each button id unique, so with 2 the id is ButtonLinkPage2. The {1} puts the
    /// same text in both label and tag, which lets the LinkToExistingSubProcess callback read the
    /// page name from the control's tag.
    /// </summary>
    public static string LinkPageButton() { return "<button id=\"ButtonLinkPage{0}\" label=\"{1}\" tag=\"{1}\" onAction=\"LinkToExistingSubProcess\"/>"; }
    public static string MenuFooter() { return "</menu>"; }

    // the command bar and context menu of Visio before 14
    public static string ContextMenuName() { return "Drawing Object Selected"; }
    /// <summary>
    /// These four captions label the four buttons that ToolbarBuilder adds to the command bar.
    /// </summary>
    public static string CommandConverter() { return "Convert"; }
    public static string CommandRegister() { return "Register"; }
    public static string CommandShapeData() { return "Shape Data"; }
    public static string CommandAssetFolder() { return "Asset Folder"; }
    public static string MenuOpenSubProcess() { return "Open Sub-Process"; }
    public static string MenuCreateSubProcess() { return "Create Sub-Process from Selection"; }
    public static string MenuUnlinkSubProcess() { return "Unlink Sub-Process"; }
    /// <summary>
    /// The trailing space separates the text from whatever name is appended after it, giving for
    /// example "Link to Page-2".
    /// </summary>
    public static string MenuLinkToPage() { return "Link to "; }

    // shape data of the stencil's shapes
    public static string ShapeTypeAttribute() { return "ShapeType"; }
    public static string ProcessStencilId() { return "Process"; }
    public static string ActivityAttributeKey() { return "BpmnElementType"; }
    public static string ActivityStencilId() { return "Activity"; }
    public static string ActivityKindAttributeKey() { return "ActivityKind"; }
    public static string SubProcessStencilId() { return "Sub-Process"; }
    public static string CollaborationType() { return "Pool"; }
    public static string TargetPageNameAttribute() { return "TargetPageName"; }
    public static string DescriptionDocumentIdAttribute() { return "DescriptionDocumentID"; }
    public static string BackgroundTypeAttribute() { return "BackgroundType"; }
    public static string ActivityBackgroundTypeAttribute() { return "ActivityBackgroundType"; }
    public static string HomeMasterName() { return "Home"; }
    /// <summary>
    /// The Prop. prefix names a Shape Data cell, so this returns "Prop.ShapeType". It follows any
    /// change to ShapeTypeAttribute.
    /// </summary>
    public static string ShapeTypeCell() { return "Prop." + ShapeTypeAttribute(); }
    /// <summary>
    /// The User. prefix names a user-defined ShapeSheet cell.
    /// </summary>
    public static string LinkedShapesCell() { return "User.LinkedShapes"; }
    /// <summary>
    /// This piece and PinXGuardEnd enclose a sheet reference; with Sheet.3 between them, the result
    /// is "GUARD(Sheet.3!PinX)".
    /// </summary>
    public static string GuardFormulaStart() { return "GUARD("; }
    public static string PinXGuardEnd() { return "!PinX)"; }
    public static string ListSeparator() { return ", "; }
    /// <summary>
    /// No closing parenthesis is supplied here. References are joined with ListSeparator and the
    /// caller closes the formula, for example "DEPENDSON(" + "Sheet.3!PinX, Sheet.4!PinX" + ")".
    /// </summary>
    public static string DependsOnFormulaStart() { return "DEPENDSON("; }

    // the template's pages and reference shape
    public static string TemplateName() { return "BPMN20Template"; }
    public static string ReferenceShapeName() { return "ReferenceShape"; }
    /// <summary>
    /// These are formula texts for ShapeSheet cells, not C# values: "TRUE" and "0" are written into
    /// a cell as written.
    /// </summary>
    public static string TrueFormula() { return "TRUE"; }
    public static string ZeroFormula() { return "0"; }
    public static string LegacyLayoutCell() { return "User.LegacyLayout"; }

    // messages
    public static string NotLinkedMessage() { return "This shape is not linked to a page yet."; }
    public static string LinkedPageMissingMessage() { return "The page this shape links to no longer exists."; }
    public static string ErrorCouldntLoadDocumentation() { return "The documentation could not be opened."; }
    public static string ErrorCouldntLoadMyAccountPage() { return "The account page could not be opened."; }

    /// <summary>
    /// This runs once, before any member of the class is first used, so every accessor sees
    /// transformed bytes. The pass works in place, and XOR with the same mask undoes itself, so a
    /// second run would restore the table as written. The int result is cut to its low 8 bits by
    /// the cast, so the mask is effectively (i &amp; 255) ^ 170. For example, i = 3 gives 3 ^ 170 =
    /// 169, and i = 300 gives 44 ^ 170 = 134.
    /// </summary>
    static ResourceStrings()
    {
        // The cache is sized 28 to match the slot indexes 0 to 27 that the accessors use.
        DecodedStrings = new string[28];
        EncodedData = new byte[] { 132, 231, 199, 200, 202, 237, 201, 197, 195, 213, 201, 206, 212, 244, 203, 195, 206, 204, 217, 203, 219, 227, 241, 212, 209, 193, 223, 194, 217, 209, 192, 233, 220, 226, 251, 224, 225, 211, 205, 233, 230, 234, 238, 242, 218, 197, 212, 200, 212, 169, 168, 212, 241, 251, 249, 241, 247, 225, 214, 254, 228, 193, 253, 230, 131, 132, 198, 170, 129, 129, 130, 136, 129, 151, 211, 180, 180, 171, 176, 151, 147, 136, 151, 141, 155, 156, 148, 191, 135, 128, 153, 159, 147, 132, 135, 165, 184, 164, 171, 172, 189, 188, 133, 163, 161, 182, 162, 160, 178, 168, 182, 134, 182, 178, 189, 183, 170, 137, 181, 174, 187, 188, 145, 161, 166, 187, 189, 182, 75, 95, 65, 70, 64, 125, 73, 74, 75, 80, 84, 68, 84, 117, 77, 71, 88, 84, 86, 97, 124, 111, 113, 115, 18, 126, 95, 85, 83, 91, 81, 71, 42, 109, 103, 123, 46, 89, 101, 126, 107, 108, 66, 96, 101, 108, 99, 119, 117, 110, 118, 125, 80, 112, 114, 120, 65, 123, 127, 102, 87, 99, 71, 97, 11, 25, 28, 28, 30, 94, 56, 5, 11, 16, 64, 7, 15, 11, 1, 69, 13, 26, 11, 89, 29, 13, 25, 28, 6, 22, 20, 81, 1, 30, 0, 29, 106, 42, 38, 105, 33, 35, 40, 40, 48, 99, 54, 36, 52, 52, 45, 42, 52, 123, 55, 63, 126, 43, 52, 56, 114, 17, 0, 28, 24, 119, 25, 58, 206, 206, 196, 204, 220, 143, 202, 194, 208, 131, 246, 200, 213, 206, 203, 133, 146, 146, 148, 153, 201, 208, 201, 209, 214, 147, 201, 222, 195, 151, 216, 220, 225, 238, 168, 253, 225, 175, 249, 253, 229, 241, 225, 229, 227, 167, 240, 237, 255, 187, 252, 246, 253, 234, 241, 248, 252, 231, 176, 229, 249, 183, 224, 253, 143, 203, 134, 140, 153, 138, 158, 205, 148, 134, 146, 146, 143, 136, 138, 197, 210, 210, 199, 169, 140, 144, 152, 136, 145, 135, 190, 144, 155, 146, 167, 157, 165, 188, 152, 187, 161, 191, 169, 191, 182, 170, 165, 178, 130, 162, 168, 160, 174, 190, 139, 182, 171, 173, 191, 184, 157, 161, 132, 176, 164, 176, 177, 161, 105, 67, 77, 74, 69, 108, 67, 67, 70, 74, 84, 72, 73, 73, 69, 73, 125, 90, 76, 92, 73, 94, 69, 104, 66, 87, 81, 69, 83, 99, 81, 77, 126, 72, 103, 101, 97, 125, 79, 101, 99, 109, 103, 100, 64, 110, 104, 105, 89, 116, 116, 118, 108, 92, 110, 120, 115, 103, 117, 94, 100, 68, 124, 122, 29, 63, 9, 27, 9, 10, 24, 46, 13, 13, 20, 4, 8, 19, 39, 13, 27, 21, 31, 28, 63, 28, 8, 20, 4, 26, 4, 8, 34, 14, 4, 16, 31, 59, 44, 40, 58, 42, 24, 34, 45, 47, 34, 32, 52, 20, 48, 36, 46, 62, 8, 43, 49, 59, 41, 62, 38, 0, 27, 4, 31, 57, 34, 52, 198, 194, 204, 200, 218, 202 };
        for (int i = 0; i < EncodedData.Length; i++)
        {
            EncodedData[i] = (byte)(EncodedData[i] ^ i ^ 170);
        }
    }
}
