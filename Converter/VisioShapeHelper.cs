using Microsoft.Office.Interop.Visio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Converter
{
	/// <summary>
	/// VisioApp and Settings must be assigned before the menu handlers, OpenLinkedPage,
	/// ExportDocumentWithTool, HideHelperWindows or GetLibraryVersion run.
	/// </summary>
	public class VisioShapeHelper
	{
		public const string TargetPageKey = "TargetPage";

		public const string BackgroundPageName = "Background";

		public const string LogoMasterName = "peldabex_logo";

		public const string CustomPropertySetsName = "Custom Property Sets";

		public const string CustomPropertySetsLabelFr = "Jeux de propriétés personnalisées";

		public const string ShapeDataSetsName = "Shape Data Sets";

		public static Application VisioApp;
		public static RegistrySettings Settings;

		/// <summary>
		/// check whether the document has a background
		/// </summary>
		/// <returns> a boolean: if the document has background </returns>
		public static bool IsValidDocument(Document document)
		{
			// Documents from the template pass without a page check. Any other document passes
			// only if the background page resolves; get_ItemU throws when it is missing, which
			// ends in false.
			if (!document.Template.Contains(ResourceStrings.TemplateName()))
			{
				try
				{
					return document.Pages.get_ItemU(ResourceStrings.BackgroundPageName()) != null;
				}
				catch (System.Exception)
				{
					//if Background not exist between
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		public static void SyncConnectorFormulas(Shape shape)
		{
			if (shape.Cells["Prop.VisioProcessName"].get_ResultStr(0).Equals("BackgroundDescriptionLinkedShape") && shape.Connects.Count > 0)
			{
				foreach (Connect connect in shape.Connects)
				{
					if (connect.FromSheet == shape)
					{
						// CellExists returns -1 for true and 0 for false. If the begin point is
						// glued to a shape carrying DescriptionDocumentID, the sub-address is set
						// to NULL and the loop stops. If it already holds NULL, the next
						// connection is checked.
						if (connect.ToSheet.get_CellExists("Prop.DescriptionDocumentID", 0) == -1 && connect.FromCell.LocalName.Equals("BeginX"))
						{
							if (shape.Cells["HyperlinkSubAddress"].Formula.Equals("NULL"))
							{
								continue;
							}
							shape.Cells["HyperlinkSubAddress"].Formula = "NULL";
							break;
						}
						else
						{
							// If the begin point is glued to a shape without that property, the
							// sub-address becomes an empty string literal. It is written only when
							// it differs.
							if (connect.ToSheet.get_CellExists("Prop.DescriptionDocumentID", 0) == 0 && connect.FromCell.LocalName.Equals("BeginX") && !shape.Cells["HyperlinkSubAddress"].Formula.Equals("\"\""))
							{
								shape.Cells["HyperlinkSubAddress"].Formula = "\"\"";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// modify the default link of the current shape
		/// </summary>
		/// <param name="shape"></param> 
		public static void ApplyDefaultFormulas(Shape shape)
		{
			// Only NULL or the "NOT VALID" placeholder is replaced, and FormulaForce writes even
			// into guarded cells. Any other formula is kept.
			if (shape.Cells["HyperlinkDefault"].Formula.Equals("NULL") || shape.Cells["HyperlinkDefault"].Formula.Equals("\"NOT VALID\""))
			{
				shape.Cells["HyperlinkDefault"].FormulaForce = "1";
			}
			if (shape.Cells["HyperlinkDefaultMod"].Formula.Equals("NULL") || shape.Cells["HyperlinkDefaultMod"].Formula.Equals("\"NOT VALID\""))
			{
				shape.Cells["HyperlinkDefaultMod"].FormulaForce = "1";
			}
		}
		/// <summary>
		/// modify the current shapes
		/// add: custom properties, behavior, ...
		/// </summary>
		/// <param name="shape"></param>
		public static void SetSourceFormula(Shape shape)
		{
			//modification of the background shape.
			if (shape.get_CellsU("Prop.VisioProcessName").get_ResultStr(0).Equals("BackgroundDescriptionLinkedShape"))
			{
				// For background-linked shapes, the first write of NO FILL also resets
				// DescriptionDocumentID. Once the cell holds NO FILL, nothing changes. Other
				// shapes get FLATTOP, written only when different.
				if (!shape.get_CellsSRC(3, 0, (short)1).FormulaU.Equals("\"NO FILL\""))
				{
					shape.get_CellsSRC(3, 0, (short)1).FormulaU = "\"NO FILL\"";
					shape.get_Cells("Prop.DescriptionDocumentID").Formula = "\"NOT VALID\"";
					return;
				}
			}
			else if (!shape.get_CellsSRC(3, 0, (short)1).FormulaU.Equals("\"FLATTOP\""))
			{
				shape.get_CellsSRC(3, 0, (short)1).FormulaU = "\"FLATTOP\"";
			}
		}



		public static void PickShapeColor(Shape shape)
		{
			System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();

			if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// A cancelled dialog leaves the cell as it was. For example, R=255, G=128, B=0
				// gives "RGB(255, 128, 0)".
				shape.get_CellsSRC(1, 3, (short)0).FormulaForceU = "RGB(" + colorDialog.Color.R + ", " + colorDialog.Color.G + ", " + colorDialog.Color.B + ")";
			}

		}

		/// <summary>
		/// this function modify the destination lien of the current current shape
		/// </summary>
		/// <param name="shape"></param>
		/// <param name="nameLinkedDocument"></param> 
		public static void LinkShapeToPage(Shape shape, string nameLinkedDocument)
		{
			foreach (Page page in shape.Application.ActiveDocument.Pages)
			{
				// Exact, case-sensitive match. Every matching page is applied, so the last match
				// is what remains. Page "Orders" gives the address "!Orders".
				if (nameLinkedDocument.Equals(page.Name))
				{
					shape.get_Cells("Prop.DescriptionDocumentID").Formula = page.ID.ToString();
					shape.get_Cells("HyperlinkAddress").FormulaForce = "\"!" + page.Name + "\"";
				}
			}
		}

		/// <summary>
		/// open the page linked to the shape, creating it when needed
		/// </summary>
		/// <param name="shape"></param>
		public static void NavigateToShapePage(Shape shape)
		{
			// For activity shapes, shape.Master is read, so the shape must come from a master.
			if (GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute()).Equals(ResourceStrings.ProcessStencilId()) || (GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey()).Equals(ResourceStrings.ActivityStencilId()) && !shape.Master.Name.Contains("Background")))
			{
				string pageName = GetShapeCellValue(shape, ResourceStrings.TargetPageNameAttribute());
				// GetShapeCellValue returns the quoted placeholder when the property is absent; in
				// that case the shape's text names the page.
				if ("\"NOT VALID\"".Equals(pageName))
				{
					pageName = shape.Text;
				}
				Page page = GetOrCreatePage(shape, pageName, true);
				// The property is read again; when there is still no target name, the label takes
				// the page's name so the two stay equal.
				if ("\"NOT VALID\"".Equals(GetShapeCellValue(shape, ResourceStrings.TargetPageNameAttribute())))
				{
					shape.Text = page.Name;
				}
				shape.Application.ActiveWindow.Page = page;
			}
		}

		/// <summary>
		/// return the page linked to the shape, or create a new page with this name
		/// </summary>
		/// <param name="shape"></param>
		/// <param name="pageName"></param>
		/// <param name="createIfMissing"></param>
		/// <returns></returns>
		public static Page GetOrCreatePage(Shape shape, string pageName, bool createIfMissing)
		{
			// Lookup order is stored page ID, then trimmed name, then a new page. Null is returned
			// only when there is neither an ID nor a name and creation is not allowed, after a
			// message box.
			string trimmedName = pageName.Trim();
			string masterName = ResourceStrings.ProcessStencilId();
			string targetPageId = GetShapeCellValue(shape, ResourceStrings.DescriptionDocumentIdAttribute());
			string backgroundType = GetShapeCellValue(shape, ResourceStrings.BackgroundTypeAttribute());
			string linkType = GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute());
			Page sourcePage = shape.Application.ActivePage;

			if ("\"NOT VALID\"".Equals(pageName) && !createIfMissing && "\"NOT VALID\"".Equals(targetPageId))
			{
				System.Windows.Forms.MessageBox.Show(ResourceStrings.NotLinkedMessage());
				return null;
			}

			// Shapes without the type attribute are treated as activities: the activity attribute,
			// the activity background type and the home master are used instead.
			if ("\"NOT VALID\"".Equals(linkType))
			{
				linkType = GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey());
				backgroundType = GetShapeCellValue(shape, ResourceStrings.ActivityBackgroundTypeAttribute());
				masterName = ResourceStrings.HomeMasterName();
			}

			// A stored ID outranks the name; ID "12" finds page 12 even if its name differs from
			// pageName.
			string pageKey = trimmedName;
			if (!"\"NOT VALID\"".Equals(targetPageId))
			{
				pageKey = targetPageId;
			}

			//look for the page by its id
			long pageId;
			// Non-numeric keys skip the ID search. An ID that matches no page falls through to the
			// name search, and the link is then rewritten to whatever page is found.
			if (long.TryParse(pageKey, out pageId))
			{
				foreach (Page page in shape.Application.ActiveDocument.Pages)
				{
					if (page.ID == pageId)
					{
						shape.Application.ActiveWindow.Page = page;
						shape.get_Cells("Prop.DescriptionDocumentID").Formula = page.ID.ToString();
						shape.get_Cells("HyperlinkAddress").FormulaForce = "\"!" + page.Name + "\"";
						return page;
					}
				}
			}

			//look for the page by its name
			bool found = false;
			Page targetPage = null;
			foreach (Page page in shape.Application.ActiveDocument.Pages)
			{
				if (page.Name.Equals(trimmedName))
				{
					found = true;
					targetPage = page;
					break;
				}
			}

			if (!found)
			{
				targetPage = shape.Application.ActiveDocument.Pages.Add();
				targetPage.Name = trimmedName;
				// Case-insensitive test for the quoted NULL. In the else branch, both the new page
				// and the source page must already hold the reference shape, or get_ItemU throws.
				if (backgroundType.ToUpper().Equals("\"NULL\"") && linkType.Equals(ResourceStrings.ProcessStencilId()))
				{
					AddPageMasterShape(targetPage, masterName);
					DrawPageBox(targetPage, masterName);
				}
				else
				{
					targetPage.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("BeginX").Formula = sourcePage.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("BeginX").Formula;
					targetPage.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("EndX").Formula = sourcePage.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("EndX").Formula;
				}
			}
			else
			{
				shape.Application.ActiveWindow.Page = targetPage;
			}

			// Every path that returns a page refreshes both link cells, so the next lookup hits
			// the ID branch.
			shape.get_Cells("Prop.DescriptionDocumentID").Formula = targetPage.ID.ToString();
			shape.get_Cells("HyperlinkAddress").FormulaForceU = "\"!" + targetPage.Name + "\"";
			return targetPage;
		}

		/// <summary>
		/// After this, GetOrCreatePage ignores the old ID and resolves by name.
		/// </summary>
		public static void ClearPageLink(Shape shape)
		{
			shape.get_Cells("Prop.DescriptionDocumentID").Formula = "\"NOT VALID\"";
			shape.get_Cells("HyperlinkAddress").FormulaForce = "\"NOT VALID\"";
		}

		/// <summary>
		/// this function return the value of the referenced cells in the shape
		/// </summary>
		/// <param name="shape"></param>
		/// <param name="cellsName"></param>
		/// <returns></returns>
		public static String GetShapeCellValue(Shape shape, String cellsName)
		{
			// Callers compare against this exact quoted placeholder, so it must not change without
			// them.
			string result = "\"NOT VALID\"";
			if (shape.get_CellExistsU("Prop." + cellsName, 0) == -1)
			{
				result = shape.get_CellsU("Prop." + cellsName).get_ResultStr(0);
			}
			return result;
		}

		/// <summary>
		/// Home rectangle height is 6.3 - 5.759503 = 0.540497; other pages use 5.759503 - 5.481725
		/// = 0.277778. Both span x 2.339181 to 4.450292.
		/// </summary>
		public static void DrawPageBox(Page page, String name)
		{
			//Creation of the background shape of the current page with a button
			Shape backgroundShape;
			if (ResourceStrings.HomeMasterName().Equals(name))
			{
				//Rectangle for HOME PAGE
				backgroundShape = page.DrawRectangle(2.339181, 6.3, 4.450292, 5.759503);
			}
			else
			{
				//Rectangle for all pages !
				backgroundShape = page.DrawRectangle(2.339181, 5.481725, 4.450292, 5.759503);
			}
			//set attribute to the labels of the background shape
			backgroundShape.TextStyle = "Nothing";
			backgroundShape.LineStyle = "None";
			backgroundShape.FillStyle = "None";
			backgroundShape.Characters.Text = "Return to " + name;

			//remove the fill of the file
			backgroundShape.get_CellsSRC(3, 0, (short)1).FormulaU = "\"NO FILL\"";

			if (ResourceStrings.HomeMasterName().Equals(name))
			{
				//set color for HOME PAGE(It doesn working for hide)
				backgroundShape.get_CellsSRC(3, 0, (short)7).FormulaU = "RGBA(0,0,255,255)";
			}
			else
			{
				backgroundShape.get_CellsSRC(3, 0, (short)7).FormulaU = "RGBA(0,0,255,0)";
			}
			backgroundShape.get_CellsSRC(3, 0, (short)17).FormulaU = "RGBA(0,0,255,0)";

			backgroundShape.get_Cells("EventDblClick").FormulaU = "\"ACTION(BPMNHelper.backToPage, 0)\"";
			backgroundShape.get_Cells("LinePattern").FormulaU = "\"0\"";

			//Operation for sub class
			backgroundShape.get_CellsSRC(1, 17, 17).FormulaU = "\"NULL\"";
			backgroundShape.get_CellsSRC(1, 17, 2).FormulaU = "\"NULL\"";
			backgroundShape.get_CellsSRC(1, 17, 3).FormulaU = "\"NULL\"";

			//Operation for sub class
			backgroundShape.get_CellsSRC(1, 15, 15).FormulaU = "\"NULL\"";
			backgroundShape.get_CellsSRC(1, 15, 5).FormulaU = "\"NULL\"";
			backgroundShape.get_CellsSRC(1, 15, 11).FormulaU = "\"NULL\"";

			//Add a line of custom property
			backgroundShape.AddSection((short)243);
			backgroundShape.AddRow((short)243, -2, 0);
			backgroundShape.get_CellsSRC(243, 0, 0).RowNameU = "DescriptionDocumentID";
			backgroundShape.get_CellsSRC(243, 0, 0).FormulaU = "\"NOT VALID\"";
		}

		/// <summary>
		/// The master must exist in the active document's masters, or get_ItemU throws. The drop
		/// point is x 1 and the reference shape's EndY minus 1; EndY 8 gives y 7.
		/// </summary>
		public static void AddPageMasterShape(Page page, string shapeId)
		{
			//set default value for cells of the background
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("BeginX").Formula = "\"NULL\"";
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("EndX").Formula = "\"NULL\"";

			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).AddSection((short)243);
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).AddRow((short)243, -2, 0);
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_CellsSRC(243, 0, 0).RowNameU = "DescriptionDocumentID";
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_CellsSRC(243, 0, 0).FormulaU = "\"NOT VALID\"";

			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).AddRow((short)243, -2, 0);
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_CellsSRC(243, 0, 0).RowNameU = "TargetPageName";
			page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_CellsSRC(243, 0, 0).FormulaU = "\"NOT VALID\"";


			//Drop the background stencil on the newPage
			Shape newBackgroundShape = page.Drop(page.Application.ActiveDocument.Masters.get_ItemU(shapeId), 1, page.Shapes.get_ItemU(ResourceStrings.ReferenceShapeName()).get_Cells("EndY").get_Result(0) - 1);

			newBackgroundShape.Text = page.Name;

			newBackgroundShape.get_Cells("HyperlinkAddress").FormulaU = "\"NULL\"";
			newBackgroundShape.get_Cells("HyperlinkAddress").FormulaU = "\"NULL\"";
			newBackgroundShape.get_Cells("HyperlinkDefault").FormulaU = "\"NULL\"";
			newBackgroundShape.get_Cells("HyperlinkDefaultMod").FormulaU = "\"NULL\"";
		}

		public static void MoveSelectionToNewPage(Application application, Shape selectedShape, List<Shape> selectedShapes)
		{
			// The whole move is one undo scope, so a single Undo reverts it.
			int idUndoScope = application.BeginUndoScope("Change linked page");

			// save the page
			Page pageSource = application.ActivePage;

			// deselect all
			application.ActiveWindow.DeselectAll();

			// select All shapes (all shapes but the future linked shapes)
			foreach (Shape shape in selectedShapes)
			{
				// selectedShape is left out of the group so it stays on the source page.
				if (shape != selectedShape)
				{
					application.ActiveWindow.Select(shape, (short)VisSelectArgs.visSelect);
				}
			}
			// The averages include selectedShape. Pins at x 1, 3 and 5 place the process shape at
			// x 3.
			double xPos = VisioShapeHelper.AverageX(selectedShapes);

			double ypos = VisioShapeHelper.AverageY(selectedShapes);

			//Group the shape preselected (none when nothing but the selected shape is given)
			Shape newShape = null;
			// More than one shape: the selection is grouped so it moves as one. Exactly one shape
			// and no selectedShape: that shape moves itself. One shape that is selectedShape:
			// nothing moves.
			if (selectedShapes.Count != 1)
			{
				newShape = application.ActiveWindow.Selection.Group();
			}
			else if (selectedShape == null)
			{
				newShape = application.ActiveWindow.Selection[1];
			}

			// deselect all
			application.ActiveWindow.DeselectAll();

			//Select All shapes (Just the selection group)
			if (newShape != null)
			{
				application.ActiveWindow.Select(newShape, (short)VisSelectArgs.visSelect);
			}

			// Drop the normal stencil on the new PAGE
			Shape processShape = (application.ActiveWindow.PageAsObj).Drop(application.ActiveDocument.Masters.get_ItemU(ResourceStrings.ProcessStencilId()), xPos, ypos);

			//Change the destination of the link
			foreach (Shape shape in selectedShapes)
			{
				// Connectors from outside the moved set that were glued to a moved shape are
				// re-glued to the process shape, so outside flows survive the move.
				foreach (Connect connect in shape.FromConnects)
				{
					if (connect.ToSheet == shape && !selectedShapes.Contains((Shape)connect.FromSheet))
					{
						connect.FromSheet.get_Cells(connect.FromCell.Name).GlueTo(processShape.get_CellsSRC(1, 1, 0));
					}
				}
			}

			//Update the next label

			string label = "\"NOT VALID\"";
			if (selectedShape != null)
			{
				label = selectedShape.Text;
			}

			Page destinationPage = GetOrCreatePage(processShape, label, true);

			if (newShape != null)
			{
				// NoTranslate keeps coordinates, so the shapes land at the same position on the
				// new page.
				newShape.Cut((short)VisCutCopyPasteCodes.visCopyPasteNoTranslate);

				application.ActiveWindow.Page = destinationPage;
				destinationPage.Paste((short)VisCutCopyPasteCodes.visCopyPasteNoTranslate);
				// Index 2 takes the pasted group as the second shape on the destination page;
				// ungrouping restores the original shapes there.
				destinationPage.Shapes.ItemU[destinationPage.Shapes[2].NameID].Ungroup();
			}
			processShape.Text = destinationPage.Name;

			//Return the original page
			application.ActiveWindow.Page = pageSource;

			// Set the selection to the normal shape
			application.ActiveWindow.Select(processShape, (short)VisSelectArgs.visSelect);

			application.EndUndoScope(idUndoScope, true);
		}
		/// <summary>
		/// Event called from the context menu
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="cancelDefault"></param>
		private static void menuLinkToPage(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancelDefault)
		{
			// Tag holds the page name set in RegisterUiListeners. Selection is 1-based.
			LinkShapeToPage(VisioShapeHelper.VisioApp.ActiveWindow.Selection[1], ctrl.Tag);
		}

		public static List<Shape> ToShapeList(IVSelection selection)
		{
			List<Shape> results = new List<Shape>();

			foreach (Shape shape in selection)
			{
				results.Add(shape);
			}
			return results;
		}

		/// <summary>
		/// Event called from the context menu
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="cancelDefault"></param>
		private static void menuUnlinkSubProcess(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancelDefault)
		{
			ClearPageLink(VisioShapeHelper.VisioApp.ActiveWindow.Selection[1]);
		}

		/// <summary>
		/// Event called from the context menu
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="cancelDefault"></param>
		private static void menuCreateSubProcess(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancelDefault)
		{
			// With a null selectedShape, the whole selection moves and nothing is deleted.
			MoveSelectionToNewPage(VisioApp, null, ToShapeList(VisioShapeHelper.VisioApp.ActiveWindow.Selection));
		}

		/// <summary>
		/// Event called from the context menu
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="cancelDefault"></param>
		private static void menuOpenSubProcess(Microsoft.Office.Core.CommandBarButton ctrl, ref bool cancelDefault)
		{
			// A background shape is expanded: the shapes lying on it move to a new page, and the
			// background is deleted after MoveSelectionToNewPage returns.
			if (HasBackgroundMaster(VisioShapeHelper.VisioApp.ActiveWindow.Selection[1]))
			{
				List<Shape> shapes = null;

				Shape selectedShape = VisioShapeHelper.VisioApp.ActiveWindow.Selection[1];

				shapes = FindOverlappingShapes(selectedShape);

				// The background is added so its text names the page and its pin counts in the
				// position average.
				shapes.Add(selectedShape);

				//Undo scope
				MoveSelectionToNewPage(VisioApp, selectedShape, shapes);

				selectedShape.Delete();
			}
			else
			{
				NavigateToShapePage(VisioShapeHelper.VisioApp.ActiveWindow.Selection[1]);
			}
		}

		/// <summary>
		/// rebuild the context menu buttons for the active drawing
		/// </summary>
		/// <param name="application"></param>
		/// <param name="listeners">the buttons, kept alive</param>
		public static void RegisterUiListeners(Application application, List<object> listeners)
		{
			// Old buttons are removed from the menu before the list is cleared, so they never pile
			// up across calls.
			foreach (Microsoft.Office.Core.CommandBarButton oldButton in listeners)
			{
				oldButton.Delete(true);
			}
			listeners.Clear();
			// With no document open, the menu keeps none of the add-in's buttons.
			if (application.ActiveDocument == null)
			{
				return;
			}
			Microsoft.Office.Core.CommandBar menu = application.CommandBars[ResourceStrings.ContextMenuName()];
			Microsoft.Office.Core.CommandBarButton button = ToolbarBuilder.AddButton(menu, ResourceStrings.MenuOpenSubProcess(), null);
			button.Click += menuOpenSubProcess;
			listeners.Add(button);
			button = ToolbarBuilder.AddButton(menu, ResourceStrings.MenuCreateSubProcess(), null);
			button.Click += menuCreateSubProcess;
			listeners.Add(button);
			button = ToolbarBuilder.AddButton(menu, ResourceStrings.MenuUnlinkSubProcess(), null);
			button.Click += menuUnlinkSubProcess;
			listeners.Add(button);
			foreach (Page page in application.ActiveDocument.Pages)
			{
				// Only foreground pages get an entry. The page name goes in Tag so the one shared
				// handler knows which page was chosen.
				if (page.Background == 0)
				{
					button = ToolbarBuilder.AddButton(menu, ResourceStrings.MenuLinkToPage() + page.Name, page.Name);
					button.Click += menuLinkToPage;
					listeners.Add(button);
				}
			}
		}

		/// <summary>
		/// initialize the Ressources of the Plugin
		/// </summary>
		public static void OpenRequiredWindows(Application application, RegistrySettings settings)
		{
			// get_ItemEx throws when no window has that caption; the catch leaves null, which
			// opens the stencil. RESOURCE_FOLDER_PATH must end with a separator, since file names
			// are appended directly.
			Window stencilWindow = null;
			try
			{
				stencilWindow = application.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler");
			}
			catch (System.Exception)
			{
				//Nothing need be do here, we just want to automatically open BPMN20Stencil (Add bellow)
			}

			//Retrieve addon folder
			String resourceFolderPath = settings.GetValue("RESOURCE_FOLDER_PATH");

			//Add BPMN20Stencil
			if (stencilWindow == null)
			{
				application.Documents.OpenEx(resourceFolderPath + "BPMN20Stencil_2015.vssx", (short)VisOpenSaveArgs.visOpenDocked);
			}

			Window backgroundStencilWindow = null;

			try
			{
				backgroundStencilWindow = application.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler_Background");
			}
			catch (System.Exception)
			{
				//Nothing need be do here, we just want to automatically open BPMN20Stencil (Add bellow)
			}

			//Add the background stencil
			if (backgroundStencilWindow == null)
			{
				application.Documents.OpenEx(resourceFolderPath + "peldabex_shapes.vssx", (short)VisOpenSaveArgs.visOpenDocked);
			}
		}

		/// <summary>
		/// Same checks as OpenRequiredWindows, but the background stencil is opened before the main
		/// one.
		/// </summary>
		public static void OpenSupportWindows(Application application, RegistrySettings settings)
		{
			Window backgroundStencilWindow = null;
			String resourceFolderPath = settings.GetValue("RESOURCE_FOLDER_PATH");

			try
			{
				backgroundStencilWindow = application.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler_Background");
			}
			catch (System.Exception)
			{
				//Nothing need be do here, we just want to automatically open BPMN20Stencil (Add bellow)
			}

			if (backgroundStencilWindow == null)
			{
				application.Documents.OpenEx(resourceFolderPath + "peldabex_shapes.vssx", (short)VisOpenSaveArgs.visOpenDocked);
			}

			Window stencilWindow = null;

			try
			{
				stencilWindow = application.ActiveWindow.Windows.get_ItemEx("BPMN_Modeler");
			}
			catch (System.Exception)
			{
				//Nothing need be do here, we just want to automatically open BPMN20Stencil (Add bellow)
			}

			//Add BPMN20Stencil
			if (stencilWindow == null)
			{
				application.Documents.OpenEx(resourceFolderPath + "BPMN20Stencil_2015.vssx", (short)VisOpenSaveArgs.visOpenDocked);
			}
		}

		//will update the unrefreshed ref shapes
		public static void FixLegacyFormula(Application application)
		{
			// The background page and its reference shape must exist; indexing a missing one
			// throws. The cell is written only when it is not already TRUE.
			if (!application.ActiveDocument.Pages[ResourceStrings.BackgroundPageName()].Shapes[ResourceStrings.ReferenceShapeName()].get_CellsSRC(0, 21, 6).FormulaU.Equals("TRUE"))
			{
				application.ActiveDocument.Pages[ResourceStrings.BackgroundPageName()].Shapes[ResourceStrings.ReferenceShapeName()].get_CellsSRC(0, 21, 6).FormulaU = "TRUE";
			}
		}

		public void CountSelection(Application application)
		{
			int selectionCount = application.ActiveWindow.Selection.Count;
		}

		/// <summary>
		/// copy the reference shape on every page that lacks it
		/// </summary>
		/// <param name="application"></param>
		public static void InitializePageShapes(Application application)
		{
			foreach (Page page in application.ActiveDocument.Pages)
			{
				Shape referenceShape = null;
				bool exists = true;
				// Indexing a missing shape throws, and that exception is the only sign the shape
				// is absent.
				try
				{
					referenceShape = page.Shapes[ResourceStrings.ReferenceShapeName()];
				}
				catch (System.Exception)
				{
					exists = false;
				}

				if (!exists)
				{
					// Copy and Paste go through the clipboard, so its contents are replaced. The
					// pasted shape is then found by the same name.
					application.ActiveDocument.Pages[ResourceStrings.BackgroundPageName()].Shapes[ResourceStrings.ReferenceShapeName()].Copy(0);
					page.Paste(0);
					referenceShape = page.Shapes[ResourceStrings.ReferenceShapeName()];
					referenceShape.get_CellsSRC(1, 17, 0).FormulaU = "\"NULL\"";
					referenceShape.get_CellsSRC(1, 17, 2).FormulaU = "\"NULL\"";
					referenceShape.get_CellsSRC(1, 17, 3).FormulaU = "\"NULL\"";
					referenceShape.get_CellsSRC(1, 15, 3).FormulaU = "\"NOT VALID\"";
					referenceShape.get_CellsSRC(1, 15, 15).FormulaU = "\"NOT VALID\"";
					referenceShape.get_CellsSRC(1, 15, 11).FormulaU = "\"NOT VALID\"";
					referenceShape.get_CellsSRC(1, 21, 6).FormulaU = ResourceStrings.TrueFormula();
					referenceShape.get_CellsSRC(1, 1, 0).FormulaForceU = ResourceStrings.ZeroFormula();
					referenceShape.get_CellsSRC(1, 1, 1).FormulaForceU = ResourceStrings.ZeroFormula();
				}

				if (page.PageSheet.get_CellExists(ResourceStrings.LegacyLayoutCell(), 0) == -1)
				{
					referenceShape.get_Cells("BeginX").Formula = ResourceStrings.ZeroFormula();
					referenceShape.get_Cells("BeginY").Formula = ResourceStrings.ZeroFormula();
					referenceShape.AddRow((short)243, -2, 0);
					referenceShape.get_CellsSRC(243, 0, 0).RowNameU = "DescriptionDocumentID";
					referenceShape.get_CellsSRC(243, 0, 0).FormulaU = "\"NOT VALID\"";
				}
			}
			// Pasting leaves shapes selected; this clears the selection.
			application.ActiveWindow.DeselectAll();
		}

		/// <summary>
		/// open the page targeted by the shape or by its parent
		/// </summary>
		/// <param name="shape"></param>
		/// <param name="pageName"></param>
		public static void OpenLinkedPage(Shape shape, string pageName)
		{
			string targetPageId = GetShapeCellValue(shape, ResourceStrings.DescriptionDocumentIdAttribute());
			// A sub-shape of a group uses its group's ID instead of its own.
			if (shape.Parent is Shape)
			{
				targetPageId = GetShapeCellValue((Shape)shape.Parent, ResourceStrings.DescriptionDocumentIdAttribute());
			}

			if (!"\"NOT VALID\"".Equals(targetPageId))
			{
				try
				{
					// The ID is parsed as a double and truncated, so "12" and "12.0" both give
					// page 12. A missing page or unparsable value shows a message and creates
					// nothing.
					VisioApp.ActiveWindow.Page = VisioApp.ActiveDocument.Pages.get_ItemFromID((int)double.Parse(targetPageId));
				}
				catch (System.Exception)
				{
					System.Windows.Forms.MessageBox.Show(ResourceStrings.LinkedPageMissingMessage(), Settings.GetValue(ResourceStrings.ProductNameKey()));
				}
				return;
			}

			// Sub-shapes with neither the activity nor the type attribute resolve through their
			// parent. Creation is off, so a shape without ID or name only gets the message.
			if (shape.Parent is Shape && "\"NOT VALID\"".Equals(GetShapeCellValue(shape, ResourceStrings.ActivityAttributeKey())) && "\"NOT VALID\"".Equals(GetShapeCellValue(shape, ResourceStrings.ShapeTypeAttribute())))
			{
				GetOrCreatePage((Shape)shape.Parent, pageName, false);
				return;
			}
			GetOrCreatePage(shape, pageName, false);
		}

		public static String GetLibraryVersion()
		{
			return Settings.GetValue(ResourceStrings.LibraryVersionKey());
		}

		/// <summary>
		/// return the process id name
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public static string ExtractDocumentVersion(Document document)
		{
			String result = document.DocumentSheet.get_Cells("User.ProcID").FormulaU;
			// Returns the text between the first and last quote; "\"P-42\"" gives P-42. With one
			// quote, it returns what follows, minus the last character. An empty formula throws.
			if (result.IndexOf('"') == result.LastIndexOf('"'))
			{
				result = result.Substring(result.IndexOf('"') + 1);
				result = result.Substring(0, result.Length - 1);
			}
			else
			{
				result = result.Substring(result.IndexOf('"') + 1, result.LastIndexOf('"') - result.IndexOf('"') - 1);
			}
			return result;
		}

		/// <summary>
		/// export the document with the external tool and reopen it
		/// </summary>
		/// <param name="document"></param> 
		public static void ExportDocumentWithTool(Document document)
		{
			ProgressForm progressForm = new ProgressForm();
			progressForm.Show();
			FileInfo fileInfo = new FileInfo(document.FullName);
			fileInfo.IsReadOnly = false;
			// FullName must contain a backslash; it is split into folder and file name there.
			String directoryPath = document.FullName.Substring(0, document.FullName.LastIndexOf('\\'));
			String fileName = document.FullName.Substring(document.FullName.LastIndexOf('\\') + 1);
			String originalName = document.FullName;

			//save as
			document.SaveAsEx(directoryPath + "\\Rename.vsd", (short)VisOpenSaveArgs.visSaveAsWS);

			//copy the not modified form
			System.IO.File.Copy(document.FullName, directoryPath + "\\renameSvg.vsd", true);

			String processIdName = VisioShapeHelper.Settings.GetValue(ResourceStrings.ProcessIdNameKey());

			//message on the process
			ProcessStartInfo info = new ProcessStartInfo();
			info.FileName = ResourceStrings.ExportToolCommand();
			info.WindowStyle = ProcessWindowStyle.Hidden;
			// The name and path values go through QuoteArgument. The jar path is relative to the
			// current directory of the started process.
			info.Arguments = @"-Djava.security.policy= -Ddefine.page.property=" + QuoteArgument(processIdName) + @" -Dname.file=" + @"\Rename.vsd" + @" -Dpath.file=" + QuoteArgument(directoryPath) + @" -jar .\..\..\BPMN2_Project_For_Visio.jar";
			Process process = new Process();
			process.StartInfo = info;
			process.Start();
			// Blocks the calling thread until the tool exits; the progress form stays open
			// meanwhile.
			process.WaitForExit();

			//Convert at the second step 
			if (fileName.EndsWith(".vsdx", System.StringComparison.OrdinalIgnoreCase))
			{
				Document renameDocument = VisioShapeHelper.VisioApp.Documents.OpenEx(directoryPath + "\\renameSvg.vsd", (short)(VisOpenSaveArgs.visOpenHidden | VisOpenSaveArgs.visOpenMacrosDisabled));
				renameDocument.SaveAs(directoryPath + "\\Rename.vsdx");
				renameDocument.Close();
				System.IO.File.Delete(directoryPath + "\\renameSvg.vsd");
			}
			progressForm.Close();
			//Close this VSDX
			document.Close();
			//Reopen the current document
			VisioShapeHelper.VisioApp.Documents.Open(originalName);
		}

		private static string QuoteArgument(string value)
		{
			// Follows Windows command-line parsing. Quotes become \", and trailing backslashes are
			// doubled so they cannot escape the closing quote: C:\dir\ gives "C:\dir\\". Null
			// becomes "".
			string escaped = (value ?? "").Replace("\"", "\\\"");
			escaped = escaped + new string('\\', escaped.Length - escaped.TrimEnd('\\').Length);
			return "\"" + escaped + "\"";
		}

		public static void HideHelperWindows()
		{
			foreach (Window window in VisioShapeHelper.VisioApp.ActiveWindow.Windows)
			{
				// Matches the English or French caption, and only the first match is hidden.
				if ("Shape Data Window".Equals(window.Caption) || "Fenêtre de données de forme".Equals(window.Caption) || "Shape Data Window".Equals(window.Caption))
				{
					window.Visible = false;
					break;
				}
			}
		}

		/// <summary>
		/// return the geometric center of all selected shape
		/// </summary>
		/// <param name="shapes">the selected shape</param>
		/// <returns> a double: the x point of the middle of the buond box</returns>
		public static double AverageX(List<Shape> shapes)
		{
			double sumx = 0;
			foreach (Shape shape in shapes)
			{
				sumx = sumx + shape.get_Cells("PinX").get_Result(0);
			}
			// This is the mean of the pins, not a bounding-box centre. An empty list gives NaN
			// (0.0 / 0).
			return (sumx / shapes.Count);
		}

		/// <summary>
		/// return the geometric center of all selected shape
		/// </summary>
		/// <param name="shapes">the selected shape</param>
		/// <returns> a double: the y point of the middle of the buond box </returns>
		public static double AverageY(List<Shape> shapes)
		{
			double sumy = 0;
			foreach (Shape shape in shapes)
			{
				sumy = sumy + shape.get_Cells("PinY").get_Result(0);
			}
			return (sumy / shapes.Count);
		}

		/// <summary>
		/// remove the last digit of string containing ids of page to retrieve the id of the page
		/// </summary>
		/// <param name="marker"></param>
		/// <returns></returns>
		public static int ParseTrailingId(String marker)
		{
			// Parses the text after the last space as a short: "Page 12" gives 12. With no space,
			// the whole string is parsed. Non-numeric or out-of-range text throws.
			return short.Parse(marker.Substring(marker.LastIndexOf(" ") + 1));
		}

		/// <summary>
		/// remove the first and last digit of string containing
		/// </summary>
		/// <param name="marker"></param>
		/// <returns></returns>
		public static string ExtractBetweenDelimiters(String marker)
		{
			// Returns the text between the first and last space: "Go to Page 3" gives "to Page".
			// With one space or none, the length is -1 and this throws.
			return marker.Substring(marker.IndexOf(" ") + 1, marker.LastIndexOf(" ") - marker.IndexOf(" ") - 1);
		}

		public static bool HasBackgroundMaster(Shape shape)
		{
			// Master is null for shapes not dropped from a master. The name test is a
			// case-sensitive substring.
			return shape.Master != null && shape.Master.Name != null && shape.Master.Name.Contains("Background");
		}

		public static List<Shape> FindOverlappingShapes(Shape shape)
		{
			// The shape must sit directly on a page; for a grouped sub-shape the Parent is a Shape
			// and the cast throws.
			Page currentPage = (Page)shape.Parent;
			ShapeBounds bounds = GetShapeBounds(shape, currentPage);
			List<Shape> linkedShapes = new List<Shape>();
			// Find all Linked Shape /!\
			foreach (Shape currentShape in currentPage.Shapes)
			{
				double x = currentShape.get_Cells("PinX").get_Result(0) - currentShape.get_Cells("LocPinX").get_Result(0);

				// This simplifies to -TopMargin, so y is PinY minus the top margin: PinY 5 with
				// margin 0.25 gives 4.75.
				double bkHeight = currentPage.PageSheet.get_Cells("PageHeight").get_Result(0) - (currentPage.PageSheet.get_Cells("PageHeight").get_Result(0) + currentPage.PageSheet.get_Cells("TopMargin").get_Result(0));
				double y = bkHeight + currentShape.get_Cells("PinY").get_Result(0);
				// x is the left edge and y acts as a centre: a shape counts when its left edge
				// lies inside the horizontal span and y lies within half the height of bounds.Top.
				// Shapes exactly on an edge are excluded.
				if (!shape.Equals(currentShape) && x > bounds.Left && x < bounds.Left + bounds.Width && y < bounds.Top + bounds.Height / 2 && y > bounds.Top - bounds.Height / 2)
				{
					linkedShapes.Add(currentShape);
				}
			}

			//Remove all Connected Edge
			for (int i = 0; i < linkedShapes.Count; i++)
			{
				Shape currentShape = linkedShapes[i];
				// OneD is -1 for connectors. A connector glued to any shape outside the set is
				// dropped, and i-- revisits the slot the next element shifted into.
				if (currentShape.OneD == -1)
				{
					foreach (Connect connect in currentShape.Connects)
					{
						if (!linkedShapes.Contains((Shape)connect.ToSheet))
						{
							linkedShapes.RemoveAt(i);
							i--;
							break;
						}
					}
				}
			}
			return linkedShapes;
		}

		public static ShapeBounds GetShapeBounds(Shape shape, Page page)
		{
			double x = shape.get_Cells("PinX").get_Result(0) - shape.get_Cells("LocPinX").get_Result(0);
			double bkHeight = page.PageSheet.get_Cells("PageHeight").get_Result(0) - (page.PageSheet.get_Cells("PageHeight").get_Result(0) + page.PageSheet.get_Cells("TopMargin").get_Result(0));
			double y = bkHeight + shape.get_Cells("PinY").get_Result(0);
			// Width and height are read from the BeginX and BeginY cells.
			double width = shape.get_Cells("BeginX").get_Result(0);
			double height = shape.get_Cells("BeginY").get_Result(0);
			return new ShapeBounds(x, y, width, height);
		}

		/// <summary>
		/// link the shapes lying on the given shape to it
		/// </summary>
		/// <param name="shape"></param>
		public static void LinkGroupedShapes(Shape shape)
		{
			List<Shape> shapes = FindOverlappingShapes(shape);
			string linkType = shape.get_Cells(ResourceStrings.ShapeTypeCell()).get_ResultStr(0);
			// Only when the parent has the linked-shapes cell. Each overlapping child gets the
			// parent guard for process types, or the placeholder otherwise.
			if (shape.get_CellExists(ResourceStrings.LinkedShapesCell(), 0) == -1)
			{
				string parentFormula = "\"NOT VALID\"";
				string childFormula = "\"NOT VALID\"";
				if (ResourceStrings.ProcessStencilId().Equals(linkType))
				{
					parentFormula = ResourceStrings.GuardFormulaStart() + shape.NameID + ResourceStrings.PinXGuardEnd();
				}
				foreach (Shape child in shapes)
				{
					child.get_Cells(ResourceStrings.LinkedShapesCell()).FormulaForce = parentFormula;
					if (ResourceStrings.ProcessStencilId().Equals(linkType))
					{
						// Names build on the placeholder, e.g. placeholder + "Sheet.3, Sheet.5, ".
						// The prefix and the last separator are then cut, leaving "Sheet.3,
						// Sheet.5". The test below relies on the separator containing ", ".
						childFormula = childFormula + child.NameID + ResourceStrings.ListSeparator();
					}
				}
				if (childFormula.Contains(", "))
				{
					childFormula = ResourceStrings.DependsOnFormulaStart() + childFormula.Remove(childFormula.LastIndexOf(", ")).Substring("\"NOT VALID\"".Length) + ")";
				}
				shape.get_Cells(ResourceStrings.LinkedShapesCell()).FormulaForce = childFormula;
			}
		}
	}
}
