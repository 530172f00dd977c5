namespace Converter {

    public class RegistrySettings {

        public string vendorName;

        public string applicationName;

        public RegistrySettings() {
        }

        public void SetValue(string name, string value) {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey key = currentUser.CreateSubKey(this.GetKeyPath())) {
                key.SetValue(name, value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public string GetValue(string name) {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey key = currentUser.CreateSubKey(this.GetKeyPath())) {
                return System.Convert.ToString(key.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        public string ProductVersion {
            get {
                return this.GetValue(ResourceStrings.ProductVersionKey());
            }
        }

        public string GetValueFromPath(string name, string keyPath) {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            using (Microsoft.Win32.RegistryKey key = currentUser.CreateSubKey(keyPath)) {
                return System.Convert.ToString(key.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        private string GetKeyPath() {
            return Texts.SoftwareKeyPrefix() + vendorName + Texts.KeySeparator() + applicationName;
        }
    }
}
