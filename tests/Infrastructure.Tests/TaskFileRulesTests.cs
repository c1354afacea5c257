/*
 * Tests the rules applied to a solve task's file lists: wildcard expansion and exclusions,
 * relative paths and depths, refusing or resolving duplicates, the order TaskFileComparer gives,
 * copying outputs back, and tags that become special file kinds. Directory_ is the shared
 * working-directory double for these tests and SolveJobTests. Its constructor creates the folder,
 * New makes one under a unique temp path, and Write creates parent folders and returns the full
 * path written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>A directory standing in for a solver task's working directory or a sandbox.</summary>
    public class Directory_ : IOwnWorkingDirectory
    {
        /// <summary>
        /// The folder is created in the constructor, so every Directory_ exists on disk before
        /// anything is listed in or copied into it.
        /// </summary>
        public Directory_(string path) { WorkingDirectory = path; Directory.CreateDirectory(path); }
        public static Directory_ New() { return new Directory_(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N"))); }
        public string WorkingDirectory { get; private set; }
        /// <summary>
        /// Container and data reference are both null; only WorkingDirectory is used by these
        /// tests.
        /// </summary>
        public DataObjectContainer Container { get { return null; } }
        public DataReference GetDataReference() { return null; }
        public string Write(string relative, string text)
        {
            string path = Path.Combine(WorkingDirectory, relative);
            // Parent folders for relative names such as "sub/c.dat" are created first, because
            // File.WriteAllText throws DirectoryNotFoundException when the folder is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }

    public class TaskFileRulesTests
    {
        [Fact]
        public void WildcardsExpandAndExclusionsTakeOutFilesAndDirectories()
        {
            var owner = Directory_.New();
            owner.Write("a.dat", "a");
            owner.Write("b.log", "b");
            owner.Write("sub/c.dat", "c");
            owner.Write("sub/d.dat", "d");

            // The all-files-and-directories entry expands to the four files written above: a.dat,
            // b.log, sub/c.dat and sub/d.dat.
            var inputs = RsmUtilities.ExpandWildsInTaskFileList(TaskInfoFactory.InternalAllFilesAndDirectories(owner)).ToList();
            var exclusions = new List<TaskFileInfo>
            {
                TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, "b.log"),
                TaskInfoFactory.InternalCreateExclusionTaskDirectoryInfo(owner, "sub"),
            };

            // Excluding the file b.log and the directory sub removes three of the four files,
            // leaving only a.dat.
            var kept = RsmUtilities.RemoveExclusions(inputs, exclusions).Select(t => t.FileName).ToList();
            Assert.Equal(new[] { "a.dat" }, kept);
            // Of the six entries, the two exclusions followed by the four inputs, only the 2
            // exclusions are returned.
            Assert.Equal(2, RsmUtilities.GetExclusionsOnly(exclusions.Concat(inputs)).Count());
        }

        [Fact]
        public void PathsAreMadeRelativeAndDepthsCounted()
        {
            var owner = Directory_.New();
            // An absolute path inside the working directory is stored relative to it as sub/x.dat
            // and counts as internal. Its depth is 1, while a bare name like x.dat has depth 0.
            var file = TaskInfoFactory.InternalCreateTaskFileInfo(owner, Path.Combine(owner.WorkingDirectory, "sub", "x.dat"));
            Assert.False(file.IsExternal);
            Assert.Equal(Path.Combine("sub", "x.dat"), file.FileName);
            Assert.Equal(1, RsmUtilities.DepthOfRelativePath(file.FileName));
            Assert.Equal(0, RsmUtilities.DepthOfRelativePath("x.dat"));
            // A path outside the directory comes back unchanged, and a task file built from it is
            // external.
            Assert.Equal("/elsewhere/x.dat", RsmUtilities.GetFilePathRelativeToDirectory("/elsewhere/x.dat", owner.WorkingDirectory));

            var external = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "/elsewhere/x.dat");
            Assert.True(external.IsExternal);
        }

        [Fact]
        public void DuplicatesAreRefusedOrResolvedAndExternalWildcardsRefused()
        {
            var owner = Directory_.New();
            var plain = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "out.dat");
            // Both entries name out.dat; the second is an output with an InquireFileInfo named
            // "progress".
            var inquired = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "out.dat", Melmedex.JobManager.FileType.Output, new InquireFileInfo("progress", 5));

            // The assertion refuses the same file listed twice, while resolution keeps exactly one
            // entry: the inquired instance.
            Assert.Throws<ArgumentException>(() => RsmUtilities.AssertNoDuplicateTaskFiles(new[] { plain, inquired }));
            var resolved = Assert.Single(RsmUtilities.ExpandAndResolveDuplicates(new[] { plain, inquired }));
            Assert.Same(inquired, resolved);

            var wildExternal = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "/elsewhere/*.dat");
            // A wildcard in an external path cannot be expanded inside the working directory and
            // is refused.
            Assert.Throws<ArgumentException>(() => RsmUtilities.AssertNoWildExternals(new[] { wildExternal }));
        }

        [Fact]
        public void ComparerOrdersDirectoriesInternalShallowNamesAndInquiredFirst()
        {
            var owner = Directory_.New();
            var deep = TaskInfoFactory.InternalCreateTaskFileInfo(owner, Path.Combine("sub", "a.dat"));
            var shallowB = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "b.dat");
            var shallowA = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "a.dat");
            var inquiredA = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "a.dat", Melmedex.JobManager.FileType.Output, new InquireFileInfo("progress", 5));
            var directory = TaskInfoFactory.InternalCreateTaskDirectoryInfo(owner, "zdir");
            var external = TaskInfoFactory.InternalCreateTaskFileInfo(owner, "/elsewhere/a.dat");

            // Expected order: the directory first; then the inquired a.dat before the plain a.dat
            // with the same name; then b.dat, ordered by name; then the deeper sub/a.dat; and the
            // external file last.
            var sorted = new List<TaskFileInfo> { external, deep, shallowB, shallowA, directory, inquiredA };
            sorted.Sort(new TaskFileComparer());
            Assert.Equal(new[] { directory, inquiredA, shallowA, shallowB, deep, external }, sorted);
        }

        [Fact]
        public void CopyBackHonoursTheInquirePredicateAndAppendedFilesGrow()
        {
            var sandbox = Directory_.New();
            var owner = Directory_.New();
            sandbox.Write("result.dat", "result");
            sandbox.Write("private.dat", "private");
            sandbox.Write("solve.out", "line1\nline2\n");
            owner.Write("solve.out", "line1\n");

            var refused = TaskInfoFactory.InternalCreateTaskFileInfo(sandbox, "private.dat", Melmedex.JobManager.FileType.Output,
                new InquireFileInfo("private", 5, (info, source, destination) => false));
            var allowed = TaskInfoFactory.InternalCreateTaskFileInfo(sandbox, "result.dat");
            refused.CopyForInquire(owner);
            allowed.CopyForInquire(owner);
            Assert.False(File.Exists(Path.Combine(owner.WorkingDirectory, "private.dat")));
            Assert.Equal("result", File.ReadAllText(Path.Combine(owner.WorkingDirectory, "result.dat")));

            // The owner already holds "line1\n" and the sandbox holds "line1\nline2\n". Copying
            // twice still gives "line1\nline2\n", so repeating the copy duplicates nothing.
            var transcript = TaskInfoFactory.InternalCreateAppendedTaskFileInfo(sandbox, "solve.out");
            transcript.CopyTo(owner);
            transcript.CopyTo(owner);
            Assert.Equal("line1\nline2\n", File.ReadAllText(Path.Combine(owner.WorkingDirectory, "solve.out")));
        }

        [Fact]
        public void SpecialTagsComeBackAsTheirKindsFromStorageAndReservedTagsMayNotPoll()
        {
            var owner = Directory_.New();
            // The string tags "cancel" and "exclude" give the special kinds. An InquireFileInfo
            // named "cancel" is refused with ArgumentException, and an exclusion for an external
            // path throws InvalidOperationException.
            Assert.IsType<CancelTaskFileInfo>(TaskInfoFactory.InternalCreateTaskFileInfo(owner, "stop", Melmedex.JobManager.FileType.Normal, "cancel"));
            Assert.IsType<ExclusionTaskFileInfo>(TaskInfoFactory.InternalCreateTaskFileInfo(owner, "x", Melmedex.JobManager.FileType.Normal, "exclude"));
            Assert.Throws<ArgumentException>(() => TaskInfoFactory.InternalCreateTaskFileInfo(owner, "stop", Melmedex.JobManager.FileType.Normal, new InquireFileInfo("cancel", 3)));
            Assert.Throws<InvalidOperationException>(() => TaskInfoFactory.InternalCreateExclusionTaskFileInfo(owner, "/elsewhere/x"));

            // A round trip through the storage object keeps the appended kind. Assert.IsType
            // checks the exact type, so the plain file must come back as a TaskFileInfo and not as
            // a subclass.
            var stored = TaskInfoFactory.InternalCreateAppendedTaskFileInfo(owner, "solve.out").CreateStorageObject(owner);
            Assert.IsType<AppendedTaskFileInfo>(stored.GenerateTaskFileInfo(owner));
            Assert.IsType<TaskFileInfo>(TaskInfoFactory.InternalCreateTaskFileInfo(owner, "plain.out").CreateStorageObject(owner).GenerateTaskFileInfo(owner));
        }
    }
}
