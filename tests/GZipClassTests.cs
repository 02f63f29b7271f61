/*
 * Checks that the file-path overloads of GZipClass produce the same bytes as the stream overloads.
 */
using System.IO;
using System.Text;
using Xunit;

namespace FENVITRO.Tests
{
    public class GZipClassTests
    {
        [Fact]
        public void FilePathOverloadsReplaceALongerFile()
        {
            byte[] data = Encoding.UTF8.GetBytes(FormParts.Clubs);
            byte[] gzip = GZipClass.ToGZip(new MemoryStream(data)).ToArray();
            string path = Path.GetTempFileName();

            // The file starts as 8192 zero bytes, longer than either output, so leftover zeros
            // would show up if the file were not truncated.
            File.WriteAllBytes(path, new byte[8192]);
            GZipClass.ToGZip(new MemoryStream(data), path);
            Assert.Equal(gzip, File.ReadAllBytes(path));

            File.WriteAllBytes(path, new byte[8192]);
            GZipClass.ToGunZip(new MemoryStream(gzip), path);
            Assert.Equal(data, File.ReadAllBytes(path));
            File.Delete(path);
        }
    }
}
