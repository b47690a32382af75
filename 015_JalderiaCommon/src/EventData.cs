/*
 * Serializable structs that copy selected fields from exception, data item, catalog and session
 * records into event data, and render them as semicolon-separated key=value text. Each record
 * struct is filled field by field in its constructor, and the item struct turns its path array
 * into text through the static PathToString.
 */
#pragma warning disable 1591
using System;
using System.Text;

namespace Jalderia.Common {
    // Exception part of event data
    [Serializable]
    public struct JalderiaEventExceptionInfo {
        public String exceptionText;
        /// <summary>
        /// Keeps only the ToString text of the exception, so the struct carries a string rather
        /// than the exception object; a null argument throws NullReferenceException.
        /// </summary>
        public JalderiaEventExceptionInfo(Exception e) {
            this.exceptionText = e.ToString();
        }

        public override String ToString() {
            return exceptionText;
        }
    }

    // DataItem part of event data
    [Serializable]
    public struct JalderiaEventDataItemInfo: IFormattable {
        public Guid id;
        public Guid sessionId;
        public JalderiaDataItemType type;
        public String name;
        public String[] path;
        public Boolean completed;

        public JalderiaEventDataItemInfo(JalderiaDataItemInfo itemInfo) {
            this.id        = itemInfo.id;
            this.sessionId = itemInfo.sessionId;
            this.type      = itemInfo.type;
            this.name      = itemInfo.name;
            this.path      = itemInfo.path;
            this.completed = itemInfo.completed;
        }

        /// <summary>
        /// Quotes each segment and joins them with slashes, e.g. {"a","b"} gives "a"/"b"; a null or
        /// empty array gives an empty string, and a null segment gives a pair of empty quotes.
        /// </summary>
        public static String PathToString(String[] path) {
            var builder = new StringBuilder();
            if (path != null) {
                for (int i = 0; i < path.Length; i++) {
                    if (i != 0)
                        builder.Append('/');

                    builder.AppendFormat("\"{0}\"", path[i]);
                }
            }
            return builder.ToString();
        }

        public override String ToString() {
            return String.Format("id={0}; sessionId={1}; type={2}; name={3}; path={4}; completed={5}",
                                             id, sessionId, type, name, PathToString(path), completed);
        }
    /// <summary>
    /// The format argument is ignored; the provider is passed to String.Format for the field
    /// values, and a null provider falls back to the parameterless ToString and thus the current
    /// culture.
    /// </summary>
    public String ToString(String format, IFormatProvider formatProvider) {
            if (formatProvider == null)
                return ToString();

            return String.Format(formatProvider,
                                 "id={0}; sessionId={1}; type={2}; name={3}; path={4}; completed={5}",
                                 id, sessionId, type, name, PathToString(path), completed);
        }
    }

    // Catalog part of event data
    [Serializable]
    public struct JalderiaEventDataCatalogInfo {
        public Guid id;
        public String name;
        
        public JalderiaEventDataCatalogInfo(JalderiaDataCatalogInfo catalogInfo) {
            this.id   = catalogInfo.id;
            this.name = catalogInfo.name;
        }

        public override String ToString() {
            return String.Format("id={0}; name={1}",
                                  id, name);
        }
    }

    // Session part of event data
    [Serializable]
    public struct JalderiaEventDataSessionInfo: IFormattable {
        public Guid id;
        public Guid policyId;
        public String policyName;
        public DateTime taskTiming;
        public JalderiaBackupType backupType;
        public Boolean completed;
        
        /// <summary>
        /// Copies the six session fields one to one; any other data on the source record is left
        /// out of the event.
        /// </summary>
        public JalderiaEventDataSessionInfo(JalderiaDataSessionInfo sessionInfo) {
            this.id          = sessionInfo.id;
            this.policyId    = sessionInfo.policyId;
            this.policyName  = sessionInfo.policyName;
            this.taskTiming  = sessionInfo.taskTiming;
            this.backupType  = sessionInfo.backupType;
            this.completed   = sessionInfo.completed;
        }

        public override String ToString() {
            return String.Format("id={0}; policyId={1}; policyName={2}; taskTiming={3}; backupType={4}; completed={5}",
                                 id, policyId, policyName, taskTiming, backupType, completed);
        }
    /// <summary>
    /// Same scheme as the item struct: format is ignored, and the provider chiefly changes how
    /// taskTiming's date and time are written.
    /// </summary>
    public String ToString(String format, IFormatProvider formatProvider) {
            if (formatProvider == null)
                return ToString();

            return String.Format(formatProvider,
                                 "id={0}; policyId={1}; policyName={2}; taskTiming={3}; backupType={4}; completed={5}",
                                 id, policyId, policyName, taskTiming, backupType, completed);
        }
    }
}
