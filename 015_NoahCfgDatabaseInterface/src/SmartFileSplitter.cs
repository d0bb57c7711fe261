/*
 * Splits a file into fixed 64 KB byte chunks held in memory, counts those chunks, and builds a
 * Windows "Copy /b" command that joins chunk files named "<name>.<n>" back into the original.
 * SplitFile reads the file once and fills the public chunk list and the quoted name string.
 * GetFileChunk and GetCollectCommand both call SplitFile again before using that shared state.
 * CalculateSize repeats the same size arithmetic without reading data, so its count matches the
 * list SplitFile builds for files larger than one package.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace NoahCfgDatabaseInterface {
    class SmartFileSplitter : IDisposable {

        #region declarations

        /// <summary>
        /// Chunk size in kilobytes, multiplied by 1024 where used, so 64 gives 65536-byte chunks.
        /// </summary>
        int _PackageSize = 64;
        /// <summary>
        /// Built by SplitFile as quoted chunk names joined with "+", e.g. "a.dat.0"+"a.dat.1"; null
        /// until a split has produced chunks.
        /// </summary>
        String _Tempfilenames = null;
        public List<byte[]> _ListOfFileStreamObjects;

        #endregion

        #region publicmethods

        public int GetNumberOfFileChunks(String fileName)
        {
            return (CalculateSize(fileName));
        }

        /// <summary>
        /// Re-reads and re-splits the whole file on every call, then indexes the list; chunkNo runs
        /// from 0 to the count from GetNumberOfFileChunks minus one.
        /// </summary>
        public byte[] GetFileChunk(String fileName, int chunkNo)
        {
            try {                

                SplitFile(fileName);
                return _ListOfFileStreamObjects[chunkNo];

            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Writes batch.bat into the source file's folder (the path up to the last backslash) and
        /// returns the same command text it wrote.
        /// </summary>
        public String GetCollectCommand(String fileName)
        {           
            SplitFile(fileName);
            
            String FullPath = fileName.Substring(0, fileName.LastIndexOf("\\"));
            String OriginalFileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
            StreamWriter sw = new StreamWriter(FullPath + @"\" + "batch.bat");
            String s = String.Empty;
            using (sw) {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"Copy /b " + _Tempfilenames + " \"" + OriginalFileName + "\"");
                s = sb.ToString();
                sw.Write(sb.ToString());
            }

            return s;
        }

        // Splits the file specified by fileName into a list of byte chunks
        public void SplitFile(String fileName)
        {
            try {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                int package = _PackageSize * 1024;
                int chunkNum = 0;


                // Files no larger than one package produce no chunks, leaving the list and name
                // string as a previous call left them.
                if (package >= fs.Length) {
                    fs.Close();
                    return;
                }

                // Example: 150000 bytes gives 2 full packages and a remainder of 18928, so 3
                // chunks, the last one 18928 bytes long.
                int numOfPackages = int.Parse((fs.Length / package).ToString("0"));
                int remainder = int.Parse(fs.Length.ToString()) % (package);
                if (remainder > 0) numOfPackages++;

                byte[] bytes = null;
                String OriginalFileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                String FullPath = fileName.Substring(0, fileName.LastIndexOf("\\"));
              
                _ListOfFileStreamObjects = new List<byte[]>(numOfPackages);
                _Tempfilenames = null;
               
                for (chunkNum = 0; chunkNum < numOfPackages; chunkNum++) {
                    // The chunks are collected as "<name>.<n>", joined in order by Copy /b.
                    _Tempfilenames += (chunkNum > 0 ? "+" : "") + "\"" + OriginalFileName + "." + chunkNum + "\"";
                    // Only the final chunk is sized to the remainder; every other chunk is a full
                    // package.
                    if (remainder > 0 && chunkNum == numOfPackages - 1) {
                        bytes = new byte[remainder];
                        fs.Read(bytes, 0, remainder);
                    } else {
                        bytes = new byte[package];
                        fs.Read(bytes, 0, package);
                    }
                    _ListOfFileStreamObjects.Add(bytes);
                }
                fs.Close();
            } catch (FileNotFoundException) {
            } catch (Exception) {
            }
        }
      
        #endregion

        #region privatemethods

        /// <summary>
        /// Returns 0 for files that fit in one package and -1 when the file cannot be opened or
        /// read.
        /// </summary>
        private int CalculateSize(String fileName)
        {            
            try {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                int package = _PackageSize * 1024;

                if (package >= fs.Length) {
                    fs.Close();
                    return 0;
                }

                int numOfPackages = int.Parse((fs.Length / package).ToString("0"));
                int remainder = int.Parse(fs.Length.ToString()) % (package);
                if (remainder > 0) numOfPackages++;
              
                fs.Close();                
                return numOfPackages;
            } catch (FileNotFoundException) {
            } catch (Exception) {
            }
            return -1;
            
        }
        
        public void Dispose() {
			
        }

        #endregion
    }
}
