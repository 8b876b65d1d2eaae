/*
 * Fills a buffer from a stream until maxSizeToRead bytes have arrived or the stream ends. Writing
 * starts at offset leftover, and the buffer must hold leftover plus maxSizeToRead bytes.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Briraria.Platform.AppSettings.Extensions;

public static class StreamExtensions
{
    public static async Task<int> ReadChunkAsync(this Stream stream, byte[] buffer, int leftover, int maxSizeToRead, CancellationToken cancellationToken = default)
    {
        int totalBytes = 0;

        int bytesRead = await stream.ReadAsync(buffer, leftover, maxSizeToRead, cancellationToken);
        if (bytesRead == 0)
        {
            return 0; // nothing read anymore
        }

        totalBytes += bytesRead;

        // For example, with leftover 10 and maxSizeToRead 100, a first read of 40 bytes makes the
        // next read write at offset 50 and request 60 bytes.
        while (totalBytes < maxSizeToRead)
        {
            bytesRead = await stream.ReadAsync(buffer, totalBytes + leftover, maxSizeToRead - totalBytes, cancellationToken);
            if (bytesRead == 0)
            {
                break;
            }

            totalBytes += bytesRead;
        }

        // The returned count excludes leftover, and it is 0 only when the first read hits the end
        // of the stream.
        return totalBytes;
    }
}
