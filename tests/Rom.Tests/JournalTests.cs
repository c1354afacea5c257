/*
 * Runs the example rom.py journal through the host, with the ROM and ROM solver add-ins loaded
 * into a fresh temporary project directory. It then checks that the exported archive and the
 * solver input of the second system were written.
 */
using System;
using System.IO;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

namespace Rom.Tests
{
    public class JournalTests
    {
        [Fact]
        public void RomJournalRunsThroughTheHost()
        {
            var directory = Path.Combine(Path.GetTempPath(), "rom-journal-" + Guid.NewGuid().ToString("N"));
            var app = new HostApplication(directory);
            Program.LoadAddins(app, typeof(Melmedex.Rom.Templates).Assembly);
            Program.LoadAddins(app, typeof(Melmedex.RomSolver.Addin).Assembly);
            // The journal path climbs four levels from the test output directory to the examples
            // folder.
            var journal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "examples", "Journals", "rom.py");
            // The journal's own path is passed along with its text.
            Program.RunJournal(app, File.ReadAllText(journal), journal);
            Assert.True(File.Exists(Path.Combine(directory, "dp0", "global", "ROM", "SYS", "model.romzip")));
            Assert.True(File.Exists(Path.Combine(directory, "user_files", "ROM", "SYS 2", "solver.inp")));
        }
    }
}
