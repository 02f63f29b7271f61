/*
 * Gzip-compresses and decompresses data between streams, with wrappers that return a MemoryStream
 * or write to a newly created file. Each wrapper creates the target and hands it to the
 * stream-to-stream method, which copies 4096 bytes at a time.
 */
using System.IO;
using System.IO.Compression;

namespace FENVITRO
{
	class GZipClass
	{
		public static MemoryStream ToGZip(Stream BaseStream)
		{
			MemoryStream retStream = new MemoryStream();
			ToGZip(BaseStream, retStream);
			return retStream;
		}

		public static MemoryStream ToGunZip(Stream BaseStream)
		{
			MemoryStream retStream = new MemoryStream();
			ToGunZip(BaseStream, retStream);
			return retStream;
		}

		public static bool ToGZip(Stream BaseStream, string FilePath)
		{
			FileStream fileStream = File.Create(FilePath);
			ToGZip(BaseStream, fileStream);
			return true;
		}

		public static bool ToGunZip(Stream BaseStream, string FilePath)
		{
			using (FileStream fileStream = File.Create(FilePath))
			{
				ToGunZip(BaseStream, fileStream);
			}
			return true;
		}

		/// <summary>
		/// Reads in fixed 100-byte requests at a growing offset until Read returns 0, so the buffer
		/// must be at least 100 bytes longer than the data or Read throws.
		/// </summary>
		public static int ReadAllBytesFromStream(Stream stream, byte[] buffer)
		{
			// Reads all bytes from a stream.
			int offset = 0;
			int totalCount = 0;
			while (true)
			{
				int bytesRead = stream.Read(buffer, offset, 100);
				if (bytesRead == 0)
					break;
				offset += bytesRead;
				totalCount += bytesRead;
			}
			return totalCount;
		}



		//===================================================================
		// Stream  Gzip, GUnzip
		//===================================================================
		public static void ToGZip(Stream BaseStream, Stream OutputStream)
		{
			// Disposing the reader closes BaseStream, and disposing the GZipStream writes the gzip
			// trailer and closes OutputStream.
			using (BinaryReader read = new BinaryReader(BaseStream))
			{
			using (GZipStream gzipStream = new GZipStream(OutputStream, CompressionMode.Compress))
			{
				byte[] data = new byte[4096];
				int temp = 0;

				while ((temp = read.Read(data, 0, data.Length)) != 0)
				{
					gzipStream.Write(data, 0, temp);
				}
			}
			}
		}

		public static void ToGunZip(Stream BaseStream, Stream OutputStream)
		{
			// Disposing the GZipStream closes BaseStream; OutputStream stays open for the caller.
			using (GZipStream gzipStream = new GZipStream(BaseStream, CompressionMode.Decompress))
			{
				byte[] data = new byte[4096];
				int temp = 0;
				while ((temp = gzipStream.Read(data, 0, data.Length)) != 0)
				{
					OutputStream.Write(data, 0, temp);
				}
			}
		}




	}
}
