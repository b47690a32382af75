/*
 * Describes a search field, with identity given by fieldId alone.
 */
#pragma warning disable 1591
using System;

namespace Jalderia.Common {
    [Serializable]
    public struct JalderiaSearchFieldInfo {
        public Int64           fieldId;
        public String          name;
        public Type            type;
        public JalderiaSearchFieldRole role;
		public DateTime        creationTime;
		public DateTime        modificationTime;
		public String          columnName;
		
		/// <summary>
		/// Two instances are equal whenever their fieldId matches, even if name, type or times
		/// differ; null or a boxed value of another type is never equal.
		/// </summary>
		public override Boolean Equals(Object obj) {
            if (obj == null) return false;
            if (obj.GetType() != this.GetType()) return false;

            JalderiaSearchFieldInfo other = (JalderiaSearchFieldInfo) obj;
            return fieldId == other.fieldId;
        }

        public override Int32 GetHashCode() {
            return fieldId.GetHashCode();
        }

        /// <summary>
        /// Builds a new value on each access, with fieldId 0, so it equals any field whose fieldId
        /// is 0.
        /// </summary>
        public static JalderiaSearchFieldInfo UnknownField {
            get {
                return new JalderiaSearchFieldInfo { fieldId = 0, role = JalderiaSearchFieldRole.Unknown, type = typeof(Object)};
            }
        }
    }
}
