/*
 * Tests FileEntity.Rename against real files in a folder of their own under the temp directory,
 * which the constructor creates and Dispose deletes; xUnit builds a new instance for each test.
 * FoundFile writes a file and fills a FileEntity with the fields a found file gets, then calls
 * BeforeRename, so each test only sets a new name or attributes before calling Rename. The tests
 * cover a new name with a subfolder, a directory renamed only by case, and new attributes with the
 * name unchanged.
 */
using System;
using System.IO;
using WelvaTix;
using Xunit;

namespace WelvaTix.Tests
{
    /// <summary>
    /// FileEntity.Rename on disk, on entries set up as MainWindow.SelectFiles and
    /// SelectDirectories set them up, after BeforeRename as RenameTest runs it.
    /// </summary>
    public class FileEntityRenameTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every test instance works in a
        /// separate folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WelvaTixTests_" + Guid.NewGuid().ToString("N"));

        public FileEntityRenameTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Attributes are reset first because the attribute test leaves notes.txt read-only,
            // and a recursive Directory.Delete fails on a read-only file.
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(folder, true);
        }

        private FileEntity FoundFile(string name)
        {
            FileInfo info = new FileInfo(Path.Combine(folder, name));
            File.WriteAllText(info.FullName, "content");
            // Refresh reloads the cached data, so Attributes and CreationTime describe the file
            // just written.
            info.Refresh();

            // For "report.txt" this gives FileNameOnly "report", FileExt "txt" with no dot, and
            // FilePath the test folder.
            FileEntity entity = new FileEntity
            {
                IsFile = true,
                FileName = info.Name,
                FileNameOnly = Path.GetFileNameWithoutExtension(info.Name),
                FileExt = info.Extension.TrimStart('.'),
                FilePath = info.DirectoryName,
                FileAttr = info.Attributes.ToString(),
                oldFileAttr = info.Attributes,
                FileDate = info.CreationTime,
                Selected = true
            };
            entity.BeforeRename();
            return entity;
        }

        [Fact]
        public void NewNameWithSubfolderCreatesTheFolderAndMovesTheFile()
        {
            FileEntity entity = FoundFile("report.txt");
            // The new name holds a relative subfolder, "2017", which Rename must create under
            // FilePath.
            entity.NewFileName = Path.Combine("2017", "report-old.txt");

            Assert.True(entity.Rename());

            string subfolder = Path.Combine(folder, "2017");
            Assert.False(File.Exists(Path.Combine(folder, "report.txt")));
            Assert.Equal("content", File.ReadAllText(Path.Combine(subfolder, "report-old.txt")));
            Assert.Equal("report-old.txt", entity.FileName);
            Assert.Equal("report-old", entity.FileNameOnly);
            Assert.Equal("txt", entity.FileExt);
            // FilePath follows the file into the new subfolder.
            Assert.Equal(subfolder, entity.FilePath);
            Assert.False(entity.Error);
        }

        [Fact]
        public void DirectoryRenamedByCaseOnlyGoesThroughATemporaryName()
        {
            DirectoryInfo info = Directory.CreateDirectory(Path.Combine(folder, "photos"));
            FileEntity entity = new FileEntity
            {
                IsFile = false,
                FileName = info.Name,
                FileNameOnly = info.Name,
                FilePath = folder,
                FileAttr = info.Attributes.ToString(),
                oldFileAttr = info.Attributes,
                FileDate = info.CreationTime,
                Selected = true
            };
            entity.BeforeRename();
            // "photos" and "Photos" differ only by case; the assertion below checks that exactly
            // one directory is left, spelled the new way.
            entity.NewFileName = "Photos";

            Assert.True(entity.Rename());

            Assert.Equal(new[] { Path.Combine(folder, "Photos") }, Directory.GetDirectories(folder));
            Assert.Equal("Photos", entity.FileName);
        }

        [Fact]
        public void ChangedAttributesAreWrittenWithAnUnchangedName()
        {
            FileEntity entity = FoundFile("notes.txt");
            entity.NewFileName = "notes.txt";
            // ReadOnly is added to the attributes the file had, with the name kept, so only the
            // attribute change is tested.
            entity.newFileAttr = entity.oldFileAttr | FileAttributes.ReadOnly;
            entity.NewAttributes = entity.newFileAttr.ToString();

            Assert.True(entity.Rename());

            Assert.True(File.GetAttributes(Path.Combine(folder, "notes.txt")).HasFlag(FileAttributes.ReadOnly));
            // After success, FileAttr takes the new attribute text.
            Assert.Equal(entity.NewAttributes, entity.FileAttr);
        }
    }
}
