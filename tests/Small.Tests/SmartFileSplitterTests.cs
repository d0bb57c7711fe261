/*
 * Tests of SmartFileSplitter on temp files. A 150000-byte file gives three chunks that join back
 * into the file, plus a copy command that is also written to batch.bat. A 100-byte file gives no
 * chunks, and a missing file gives -1.
 */
using System;
using System.IO;
using System.Linq;
using NoahCfgDatabaseInterface;
using Xunit;

public class SmartFileSplitterTests
{
    [Fact]
    public void SplitsALargeFileIntoChunksAndWritesTheCollectCommand()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The splitter takes the folder up to the last backslash (MONO_IOMAP maps it here).
        string file = dir + "\\big.bin";
        // (byte)(i * 7) wraps every 256 values, so the content varies and a wrong chunk order
        // would break the equality below.
        byte[] data = Enumerable.Range(0, 150000).Select(i => (byte)(i * 7)).ToArray();
        File.WriteAllBytes(Path.Combine(dir, "big.bin"), data);
        using (var splitter = new SmartFileSplitter())
        {
            Assert.Equal(3, splitter.GetNumberOfFileChunks(file));
            // Chunks 0 to 2 joined in order must equal the original bytes.
            Assert.Equal(data, Enumerable.Range(0, 3).SelectMany(n => splitter.GetFileChunk(file, n)).ToArray());
            string command = splitter.GetCollectCommand(file);
            // The command joins the chunk files in order into the original name.
            Assert.Equal("Copy /b \"big.bin.0\"+\"big.bin.1\"+\"big.bin.2\" \"big.bin\"", command);
            Assert.Equal(command, File.ReadAllText(Path.Combine(dir, "batch.bat")));
        }
    }

    [Fact]
    public void ReportsNoChunksForASmallFileAndFailureForAMissingOne()
    {
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[100]);
        using (var splitter = new SmartFileSplitter())
        {
            Assert.Equal(0, splitter.GetNumberOfFileChunks(file));
            // A missing file is reported as -1 rather than by an exception.
            Assert.Equal(-1, splitter.GetNumberOfFileChunks(file + ".missing"));
        }
    }
}
