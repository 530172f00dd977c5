/*
 * Reads and writes string values under HKEY_CURRENT_USER at Software\<vendor>\<application>, built
 * from the two public fields, which should be set before any call. Each call opens the key with
 * CreateSubKey, so even a read creates the key if it is absent. GetValueFromPath uses a
 * caller-given path under the same root instead.
 */
namespace Converter {

    public class RegistrySettings {

        public string vendorName;

        public string applicationName;

        public RegistrySettings() {
        }

        public void SetValue(string name, string value) {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.GetKeyPath())) {
                key.SetValue(name, value, Microsoft.Win32.RegistryValueKind.String);
            }
        }

        public string GetValue(string name) {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.GetKeyPath())) {
                // A missing value falls back to the integer 0, which Convert.ToString turns into
                // the text "0".
                return System.Convert.ToString(key.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        public string ProductVersion {
            get {
                return this.GetValue(ResourceStrings.ProductVersionKey());
            }
        }

        public string GetValueFromPath(string name, string keyPath) {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath)) {
                return System.Convert.ToString(key.GetValue(name, 0, Microsoft.Win32.RegistryValueOptions.None));
            }
        }

        private string GetKeyPath() {
            return Texts.SoftwareKeyPrefix() + vendorName + Texts.KeySeparator() + applicationName;
        }
    }
}
