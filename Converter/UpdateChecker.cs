/*
 * Reads an XML product feed and, when the feed lists a newer version than CurrentVersion for
 * ProductId, copies that product's download and notes addresses into DownloadUrl and NotesUrl.
 * FeedUrl, ProductId and CurrentVersion must be set before CheckForUpdates runs. The method
 * returns nothing and swallows every error, so a caller learns the result only by reading those
 * two properties afterwards.
 */
using System;

namespace Converter {

    public class UpdateChecker {

        private string productId;

        private string currentVersion;

        private string downloadUrl;

        private string notesUrl;

        private string feedUrl;

        public UpdateChecker() {
        }

        public void CheckForUpdates() {
            try {
                System.Xml.XmlDocument feed = new System.Xml.XmlDocument();
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                // Ignore skips a DOCTYPE, where the default Prohibit setting would reject it, so
                // such a feed still loads.
                readerSettings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                // The concatenation itself is the format string, so productId fills any {0} in it,
                // and a brace inside FeedUrl would be read as a format item.
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(string.Format(feedUrl + Texts.ProductQuery(), productId), readerSettings)) {
                    feed.Load(reader);
                }
                System.Xml.XmlNode versionNode = feed.SelectSingleNode(Texts.UpdateProductXpath() + productId + Texts.UpdateVersionXpath());
                if (versionNode != null) {
                    string version = versionNode.InnerText;
                    // Only a strictly newer feed version leads on: 2.2 against 2.1 gives 1, while
                    // 2.1 against 2.1.0 gives -1, because a missing build part counts as lower. A
                    // malformed or null version throws and is caught below.
                    if (new Version(version).CompareTo(new Version(currentVersion)) == 1) {
                        System.Xml.XmlNode urlNode = feed.SelectSingleNode(Texts.UpdateProductXpath() + productId + Texts.UpdateDownloadUrlXpath());
                        if (urlNode != null) {
                            downloadUrl = urlNode.InnerText;
                        }
                        urlNode = feed.SelectSingleNode(Texts.UpdateProductXpath() + productId + Texts.UpdateNotesUrlXpath());
                        if (urlNode != null) {
                            notesUrl = urlNode.InnerText;
                        }
                    }
                }
            }
            catch (Exception) {
            }
        }

        public string ProductId {
            get {
                return productId;
            }
            set {
                productId = value;
            }
        }

        public string CurrentVersion {
            get {
                return currentVersion;
            }
            set {
                currentVersion = value;
            }
        }

        public string DownloadUrl {
            get {
                return downloadUrl;
            }
            set {
                downloadUrl = value;
            }
        }

        public string NotesUrl {
            get {
                return notesUrl;
            }
            set {
                notesUrl = value;
            }
        }

        public string FeedUrl {
            get {
                return feedUrl;
            }
            set {
                feedUrl = value;
            }
        }
    }
}
