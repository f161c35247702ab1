/*
 * Tests two settings round trips through disk. Options set on one ScageOptions and serialised to
 * its DestPath must be read back by a newly constructed ScageOptions. The recent-file list must
 * move the last file read to the front, keep its favourite flag and its StillExists state, and
 * write recentfiles.bin beside the program with favourites marked by a leading "*".
 */
using System.IO;
using Providers;
using Providers.Files;
using Providers.Options;
using ScageBusinessLibrary.Options;
using SydeNo.ModelUtils;
using Xunit;

namespace Main.Tests.Providers
{
    [Collection("Providers")]
    public class OptionsAndRecentFilesTests
    {
        [Fact]
        public void Options_saved_as_the_properties_editor_does_are_read_back_by_new_options()
        {
            IOptionFile options = new ScageOptions();
            try
            {
                options.UnitSystem = EnumUnitSystem.Imperial;
                options.NumberOfBarsPerGroup = 2;
                options.CalculateAutomatically = true;
                options.SelectedKey = "123456";
                options.DiameterUsedForSteelBarRepresentation = EnumDiameterSteelBarRepresentation.OverallDiameter;
                // The options are written to DestPath, the path a new ScageOptions reads from, as
                // the asserts on readBack show.
                options.GetSerializerProxy().Serialize<ISerializerProxy<IOptionFile>, IOptionFile>(((ScageOptions)options).DestPath);

                var readBack = new ScageOptions();
                Assert.Equal(EnumUnitSystem.Imperial, readBack.UnitSystem);
                Assert.Equal(2, readBack.NumberOfBarsPerGroup);
                Assert.True(readBack.CalculateAutomatically);
                Assert.Equal("123456", readBack.SelectedKey);
                Assert.Equal(EnumDiameterSteelBarRepresentation.OverallDiameter, readBack.DiameterUsedForSteelBarRepresentation);
            }
            finally
            {
                // The saved file is deleted so these values do not carry over into other tests.
                File.Delete(((ScageOptions)options).DestPath);
            }
        }

        [Fact]
        public void Recent_files_put_the_last_one_read_first_and_keep_favourites_in_their_file()
        {
            // GetTempFileName creates the first file. The second is only a name and is never
            // created, which is why its StillExists is false.
            var first = Path.GetTempFileName();
            var second = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".scg");
            try
            {
                RecentFileListProvider.UpdateRencentFiles(first);
                RecentFileListProvider.UpdateRencentFiles(second);
                // Since the last file read comes first, index 1 here is the first file, so it
                // becomes the favourite.
                RecentFileListProvider.RecentFiles[1].IsFavorite = true;
                RecentFileListProvider.UpdateRencentFiles(first);

                Assert.Equal(first, RecentFileListProvider.RecentFiles[0].ProjectPath);
                Assert.True(RecentFileListProvider.RecentFiles[0].IsFavorite);
                Assert.True(RecentFileListProvider.RecentFiles[0].StillExists);
                Assert.False(RecentFileListProvider.RecentFiles[1].StillExists);
                var lines = File.ReadAllLines(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "recentfiles.bin"));
                // The favourite's line starts with "*", and a plain entry is its bare path.
                Assert.Equal("*" + first, lines[0]);
                Assert.Equal(second, lines[1]);
            }
            finally
            {
                // Only the first file exists on disk, so it is the only one deleted.
                File.Delete(first);
            }
        }
    }
}
