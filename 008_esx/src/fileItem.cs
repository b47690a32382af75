namespace esx
{
    /// <summary>One file of the listing: its path (VM\datastore\path), size and time (FILETIME).</summary>
    class fileItem
    {
        public string Name;
        public long Size;
        public long ModTime;
    }
}
