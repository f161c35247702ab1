/*
 * Keeps the recent-files list in memory, most recent first. It is loaded from recentfiles.bin in
 * the application's base directory when the class is first used, and written back after every
 * update.
 */
using ScageBusinessLibrary.Shared;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Providers
{
    public static class RecentFileListProvider
    {
        public static List<RecentFileDesc> RecentFiles { get; }

        private static string RecentFilePath { get; }

        static RecentFileListProvider()
        {
            RecentFilePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "recentfiles.bin");
            if (File.Exists(RecentFilePath))
            {
                // Each line becomes one entry, and its existence on disk is checked only at load
                // time.
                RecentFiles = File.ReadAllLines(RecentFilePath).Select(n =>
                {
                    var f = new RecentFileDesc(n);
                    f.StillExists = File.Exists(f.ProjectPath);
                    return f;
                }).ToList();
            }
            else
            {
                RecentFiles = new List<RecentFileDesc>();
            }
        }

        public static void UpdateRencentFiles(string lastRead)
        {
            // The opened path moves to the front. A matching entry keeps its favorite flag;
            // otherwise a new entry is built from the path. Removing null leaves the list
            // unchanged.
            RecentFileDesc f = RecentFiles.FindFirst(n => n.ProjectPath == lastRead);
            RecentFiles.Remove(f);
            if (f == null)
            {
                f = new RecentFileDesc(lastRead);
            }

            f.StillExists = File.Exists(lastRead);
            RecentFiles.Insert(0, f);
            // Saving after each update keeps the file in step with the list.
            Save();

        }

        public static void Save()
        {
            File.WriteAllLines(RecentFilePath, RecentFiles.Select(n => n.ToString()));
        }
    }
}
