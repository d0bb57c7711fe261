/*
 * Builds a blob with the data-standard classes' Encode100, in the order the parser reads
 * audiograms, and checks that ModuleDataParser.Parse maps the first and last values to their
 * places. A blob one byte short makes Parse throw EndOfStreamException.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Privevex.Noah.Modules;
using Privevex.Noah.NoahObjects4DataStandards;
using Xunit;

namespace Module.Tests
{
    public class ModuleDataParserTests
    {
        [Fact]
        public void ParsesABlobThatTheDataStandardClassesWrote()
        {
            // Only the first threshold audiogram and the last speech UCL carry set values; every
            // other audiogram keeps its defaults.
            TToneTHRAudiogram threshold = new TToneTHRAudiogram();
            threshold.MeasCond.StimulusTransducerType = TTransType.TTRight;
            threshold.Curve[0].Freq1 = 1000;
            threshold.Curve[0].Status = TPointStatus.psRegular;
            TSpeechUCLAudiogram speechUcl = new TSpeechUCLAudiogram();
            speechUcl.Curve[0].ScorePct = 88;

            ModuleDataBlock block = ModuleDataParser.Parse(Blob(threshold, speechUcl));

            // The transducer becomes Header.SourceFirst and Freq1 becomes Value1 of the first
            // point.
            Assert.Equal(TTransType.TTRight, block.Block1[0].Header.SourceFirst);
            Assert.Equal(1000, block.Block1[0].Points[0].Value1);
            Assert.Equal(TPointStatus.psRegular, block.Block1[0].Points[0].Status);
            // The last value of the blob lands in the last entry only when every block before it kept its size.
            Assert.Equal(88, block.Entries[11].Items[0].ValueJ);
        }

        [Fact]
        public void RefusesAShortBlob()
        {
            byte[] blob = Blob(new TToneTHRAudiogram(), new TSpeechUCLAudiogram());

            // Every byte but the last.
            Assert.Throws<EndOfStreamException>(() => ModuleDataParser.Parse(blob.Take(blob.Length - 1).ToArray()));
        }

        /// <summary>The format 100 audiograms of a session, in the parser's order, first and last given.</summary>
        private static byte[] Blob(TToneTHRAudiogram firstThreshold, TSpeechUCLAudiogram lastSpeechUcl)
        {
            // 76 audiograms: 6 THR, 6 MCL, 6 UCL, 1 ABLB, 1 Stenger, 2 each of DLF, DLI, SiSi and
            // Decay, then 12 each of speech DL, SRT, MCL and UCL.
            IEnumerable<NoahObjectsCommon> audiograms = new NoahObjectsCommon[] { firstThreshold }
                .Concat(Many<TToneTHRAudiogram>(5)).Concat(Many<TToneMCLAudiogram>(6)).Concat(Many<TToneUCLAudiogram>(6))
                .Concat(Many<TABLBAudiogram>(1)).Concat(Many<TStengerAudiogram>(1))
                .Concat(Many<TDLFAudiogram>(2)).Concat(Many<TDLIAudiogram>(2)).Concat(Many<TSiSiAudiogram>(2)).Concat(Many<TDecayAudiogram>(2))
                .Concat(Many<TSpeechDLAudiogram>(12)).Concat(Many<TSpeechSRTAudiogram>(12)).Concat(Many<TSpeechMCLAudiogram>(12))
                .Concat(Many<TSpeechUCLAudiogram>(11)).Concat(new NoahObjectsCommon[] { lastSpeechUcl });
            MemoryStream stream = new MemoryStream();
            BlobWriter writer = new BlobWriter(stream);
            foreach (NoahObjectsCommon audiogram in audiograms) audiogram.Encode100(writer);
            // Flushed so any buffered bytes reach the stream before ToArray.
            writer.Flush();
            return stream.ToArray();
        }

        private static IEnumerable<NoahObjectsCommon> Many<T>(int count) where T : NoahObjectsCommon, new()
        {
            // Each element is a new default instance of T.
            return Enumerable.Range(0, count).Select(i => (NoahObjectsCommon)new T());
        }
    }
}
