/*
 * Checks that LogWriter creates missing folders and appends one line per entry from single and
 * list writes. It also checks that writing before a file name is set throws ArgumentException.
 */
namespace ZalleNor.Engine.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Xunit;
    using ZalleNor.Engine.Common;

    public class LogWriterTests
    {
        [Fact]
        public void WriteMakesTheFolderAndAppendsEachLine()
        {
            // A fresh folder per run keeps runs apart. It is deleted before the asserts run, so a
            // failed assert leaves nothing behind.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string fileName = Path.Combine(folder, "logs", "log.txt");
            // A separate instance is used rather than Instance, so the shared writer's file name
            // is left untouched.
            LogWriter writer = new LogWriter();

            writer.SetFineName(fileName);
            writer.Write("a");
            writer.Write(new List<string> { "b", "c" });

            string[] lines = File.ReadAllLines(fileName);
            Directory.Delete(folder, true);
            Assert.Equal(3, lines.Length);
            // Only the " : entry" ending is checked, since the start of each line is not fixed by
            // the test.
            Assert.EndsWith(" : a", lines[0]);
            Assert.EndsWith(" : b", lines[1]);
            Assert.EndsWith(" : c", lines[2]);
        }

        [Fact]
        public void WriteBeforeSetFineNameThrows()
        {
            Assert.Throws<ArgumentException>(() => new LogWriter().Write("a"));
        }
    }
}
