// Stand-in for the Google Play OBB downloader plug-in (outside code that can't be had), written from its caller
// DownloadObbV2, not the maker's code. This machine is no Android device: whether it acts as one and which local
// folder holds the expansion files come from settings (OBB_RUNNING_ON_ANDROID=1, OBB_EXPANSION_PATH=folder, read
// at each call). FetchOBB downloads nothing.
using System;
using System.IO;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return Environment.GetEnvironmentVariable("OBB_RUNNING_ON_ANDROID") == "1";
    }

    /// <summary>The folder of the expansion files; null when no storage is available (no folder set).</summary>
    public static string GetExpansionFilePath()
    {
        string path = Environment.GetEnvironmentVariable("OBB_EXPANSION_PATH");
        return string.IsNullOrEmpty(path) ? null : path;
    }

    /// <summary>The main expansion file (main.*.obb) in the folder, or null when there is none.</summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null || !Directory.Exists(expansionFilePath))
            return null;
        string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
        return files.Length > 0 ? files[0] : null;
    }

    public static void FetchOBB() { }
}
