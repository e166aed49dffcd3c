// Stand-in for the BASS audio library's .NET wrapper (Un4seen.Bass): its flags and attributes.
using System;

namespace Un4seen.Bass
{
    public enum BASSAttribute
    {
        BASS_ATTRIB_FREQ = 1,
        BASS_ATTRIB_VOL = 2,
        BASS_ATTRIB_PAN = 3
    }
}
