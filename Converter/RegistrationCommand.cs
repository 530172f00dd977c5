/*
 * Opens a new RegistrationForm modally, either from a command bar button click or by a direct
 * call.
 */
namespace Converter {

    public class RegistrationCommand {

        public RegistrationCommand() {
        }

        public void OnCommandClicked(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault) {
            this.ShowRegistration();
        }

        public void ShowRegistration() {
            new RegistrationForm().ShowDialog();
        }
    }
}
