// Stand-in for FMOD (FMOD low-level API): results, sound modes, sounds and the core system that opens sound files.
using System;
using System.IO;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_EVENT_NOTFOUND,
        ERR_FILE_NOTFOUND,
        ERR_INVALID_HANDLE
    }

    [Flags]
    public enum MODE : uint
    {
        DEFAULT = 0x0,
        LOOP_NORMAL = 0x2,
        CREATECOMPRESSEDSAMPLE = 0x200,
        NONBLOCKING = 0x10000
    }

    public struct CREATESOUNDEXINFO
    {
        public int cbsize;
        public uint length;
    }

    public struct Sound
    {
        public IntPtr handle;

        public RESULT release()
        {
            return handle == IntPtr.Zero ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }

    public struct System
    {
        private static long lastHandle;

        // Opens a sound file; there are no sounds but files on disk.
        public RESULT createSound(string name, MODE mode, out Sound sound)
        {
            // Mode is ignored; FMOD returns at once for NONBLOCKING and opens later.
            sound = new Sound();
            if (!File.Exists(name))
            {
                return RESULT.ERR_FILE_NOTFOUND;
            }
            sound.handle = new IntPtr(++lastHandle);
            return RESULT.OK;
        }

        public RESULT createSound(string name, MODE mode, ref CREATESOUNDEXINFO exinfo, out Sound sound)
        {
            return createSound(name, mode, out sound);
        }
    }
}
