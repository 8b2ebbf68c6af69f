using System;
using System.IO;
using System.Reflection;
using CustomLogger;
using Xunit;

namespace Tests
{
    public class CsvLoggerTests
    {
        [Fact]
        public void ErrorsAppendOneQuotedCsvLineEach()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Tests.log.csv");
            // Deleting first leaves the file with only this test's two entries.
            File.Delete(file);
            ILogger logger = MyLogFactory.GetInstance(LoggerType.CSV_File).GetLogger(Assembly.GetExecutingAssembly(), typeof(CsvLoggerTests));

            logger.Error("Key not found");
            logger.Error("bad \"wav\", line\nnext");

            string text = File.ReadAllText(file);
            string first = text.Substring(0, text.IndexOf(Environment.NewLine));
            Assert.EndsWith(",ERROR,Tests.CsvLoggerTests,Key not found", first);
            Assert.True(DateTime.TryParse(first.Split(',')[0], out _));
            // A message with a quote, comma or newline is wrapped in quotes with its quotes
            // doubled, and the newline stays inside the field.
            Assert.EndsWith(",ERROR,Tests.CsvLoggerTests,\"bad \"\"wav\"\", line\nnext\"" + Environment.NewLine, text);
            // Entries are counted by ",ERROR," rather than by lines, because the second entry
            // spans two lines.
            Assert.Equal(2, text.Split(new[] { ",ERROR," }, StringSplitOptions.None).Length - 1);
        }
    }
}
