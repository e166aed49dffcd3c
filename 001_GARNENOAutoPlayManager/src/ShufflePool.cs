/*
 * Pool of files under one base folder with one extension, both set before Initialize runs on
 * basePath.
 */
using IxteRix.GlobalHelper;
using GARNENO.SimpleShufflePL;
using IxteRix.Diagnostics;

namespace GARNENO.AutoPlayManager
{
    public class ShufflePool : FilePool
    {
        public ShufflePool(string basePath, string ext)
        {
            Extension = ext;
            BasePath = basePath;
            Initialize(basePath);
        }
    }
}
