/*
 * Stand-in for the IStream that the native engine hands out for a snapshot or an audio frame: a
 * read-only stream over bytes. It implements what a reader calls (RemoteRead, RemoteSeek, Stat);
 * nothing calls its other members, so they throw NotImplementedException.
 */
using System;
using System.Runtime.InteropServices;
using LCCoreLib;

namespace Stubs
{
    public sealed class ByteStream : IStream
    {
        /// <summary>STGTY_STREAM, the storage type that Stat reports.</summary>
        private const uint StreamType = 2;

        private readonly byte[] bytes;
        private long position;

        public ByteStream(byte[] bytes)
        {
            this.bytes = bytes;
        }

        /// <summary>Copies up to cb bytes into the buffer that starts at pv.</summary>
        public void RemoteRead(out byte pv, uint cb, out uint pcbRead)
        {
            pv = 0;
            int count = (int)Math.Min(cb, Math.Max(0, bytes.Length - position));
            bytes.AsSpan((int)Math.Min(position, bytes.Length), count).CopyTo(MemoryMarshal.CreateSpan(ref pv, count));
            position += count;
            pcbRead = (uint)count;
        }

        /// <summary>Moves from the start (0), the current position (1) or the end (2).</summary>
        public void RemoteSeek(_LARGE_INTEGER dlibMove, uint dwOrigin, out _ULARGE_INTEGER plibNewPosition)
        {
            long origin = dwOrigin == 0 ? 0 : dwOrigin == 1 ? position : bytes.Length;
            position = origin + dlibMove.QuadPart;
            plibNewPosition.QuadPart = (ulong)position;
        }

        public void Stat(out tagSTATSTG pstatstg, uint grfStatFlag)
        {
            pstatstg = new tagSTATSTG { type = StreamType };
            pstatstg.cbSize.QuadPart = (ulong)bytes.Length;
        }

        public void RemoteWrite(ref byte pv, uint cb, out uint pcbWritten) => throw new NotImplementedException();

        public void SetSize(_ULARGE_INTEGER libNewSize) => throw new NotImplementedException();

        public void RemoteCopyTo(IStream pstm, _ULARGE_INTEGER cb, out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten) => throw new NotImplementedException();

        public void Commit(uint grfCommitFlags) => throw new NotImplementedException();

        public void Revert() => throw new NotImplementedException();

        public void LockRegion(_ULARGE_INTEGER libOffset, _ULARGE_INTEGER cb, uint dwLockType) => throw new NotImplementedException();

        public void UnlockRegion(_ULARGE_INTEGER libOffset, _ULARGE_INTEGER cb, uint dwLockType) => throw new NotImplementedException();

        public void Clone(out IStream ppstm) => throw new NotImplementedException();
    }
}
