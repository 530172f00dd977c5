namespace Converter {

    public class AboutCommand {

        public AboutCommand() {
        }

        public void OnCommandClicked(Microsoft.Office.Core.CommandBarButton button, ref bool cancelDefault) {
            this.ShowAbout();
        }

        public void ShowAbout() {
            new RegistrationForm().ShowDialog();
        }
    }
}
