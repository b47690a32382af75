/*
 * Struct pairing a connection string with a size, both as strings.
 */
namespace DatabaseMaintenance {
    public struct DatabaseInfo {
        public string connection { get; set; }
        public string size { get; set; }
    }
}
