namespace AKUpdater.Data
{
    /// <summary>
    /// Progress of an update; DoneFiles and TotalFileSize are both in bytes.
    /// </summary>
    public class UpdateProcessInfo
    {
        public string PatchVersion { get; set; }

        public string UpdateProcess { get; set; }

        public string CurrentFile { get; set; }

        public long DoneFiles { get; set; }

        public long TotalFileSize { get; set; }
    }
}
