using System;
using Microsoft.Office.Core;

namespace Converter {

    public class ToolbarBuilder {

        public static CommandBar Build(Microsoft.Office.Interop.Visio.Application application, WebServiceClient client) {
            CommandBar commandBar = application.CommandBars.Add(ResourceStrings.ResourceText9(), MsoBarPosition.msoBarTop, false, true);
            AddButton(commandBar, ResourceStrings.CommandConverter(), null).Click += new VisioWindowOwner(application, client).OnCommandClicked;
            AddButton(commandBar, ResourceStrings.CommandRegister(), null).Click += new AboutCommand().OnCommandClicked;
            AddButton(commandBar, ResourceStrings.CommandShapeData(), null).Click += new WindowActivator(application).OnCommandClicked;
            AddButton(commandBar, ResourceStrings.CommandAssetFolder(), null).Click += new DialogLauncher2(client).OnButtonClick;
            return commandBar;
        }

        public static CommandBarButton AddButton(CommandBar commandBar, string caption, string tag) {
            CommandBarButton button = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            button.Caption = caption;
            button.Tag = tag;
            button.Style = MsoButtonStyle.msoButtonCaption;
            return button;
        }

        public static void Refresh(CommandBar commandBar, Microsoft.Office.Interop.Visio.Application application) {
            foreach (CommandBarControl control in commandBar.Controls) {
                control.Enabled = application.ActiveDocument != null;
            }
            commandBar.Visible = true;
        }
    }
}
