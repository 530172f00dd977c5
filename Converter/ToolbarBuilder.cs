/*
 * Creates the add-in's top command bar in Visio with four caption-only buttons, each wired to its
 * own new handler object, and later enables or disables the bar's controls according to whether a
 * document is open. Refresh works on whatever bar it is given, normally the one Build returned.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Converter {

    public class ToolbarBuilder {

        // the command bar's buttons, kept alive with their Click handlers
        private static readonly List<CommandBarButton> buttons = new List<CommandBarButton>();

        public static CommandBar Build(Microsoft.Office.Interop.Visio.Application application, WebServiceClient client) {
            // The last two arguments make this a toolbar rather than a menu bar and mark it
            // temporary, so Office does not keep it after the application closes.
            CommandBar commandBar = application.CommandBars.Add(ResourceStrings.ApplicationName(), MsoBarPosition.msoBarTop, false, true);
            CommandBarButton button = AddButton(commandBar, ResourceStrings.CommandConverter(), null);
            button.Click += new VisioWindowOwner(application, client).OnCommandClicked;
            buttons.Add(button);
            button = AddButton(commandBar, ResourceStrings.CommandRegister(), null);
            button.Click += new RegistrationCommand().OnCommandClicked;
            buttons.Add(button);
            button = AddButton(commandBar, ResourceStrings.CommandShapeData(), null);
            button.Click += new WindowActivator(application).OnCommandClicked;
            buttons.Add(button);
            button = AddButton(commandBar, ResourceStrings.CommandAssetFolder(), null);
            button.Click += new AssetFolderLauncher(client).OnButtonClick;
            buttons.Add(button);
            return commandBar;
        }

        public static CommandBarButton AddButton(CommandBar commandBar, string caption, string tag) {
            // The Type.Missing arguments leave id, parameter and position at their defaults, so
            // each new button is placed after the last one; the final true makes the button
            // temporary too.
            CommandBarButton button = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            button.Caption = caption;
            button.Tag = tag;
            button.Style = MsoButtonStyle.msoButtonCaption;
            return button;
        }

        public static void Refresh(CommandBar commandBar, Microsoft.Office.Interop.Visio.Application application) {
            foreach (CommandBarControl control in commandBar.Controls) {
                // Every control on the bar, including any added elsewhere, is disabled whenever no
                // document is active.
                control.Enabled = application.ActiveDocument != null;
            }
            commandBar.Visible = true;
        }
    }
}
