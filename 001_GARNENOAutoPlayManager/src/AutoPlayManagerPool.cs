/*
 * Sets a FilePool's extension and base folder first, then initializes the pool from that folder.
 */
using IxteRix.GlobalHelper;

namespace GARNENO.AutoPlayManager
{
    public class AutoPlayManagerPool : FilePool
    {
        public AutoPlayManagerPool(string basePath, string ext)
        {
            Extension = ext;
            BasePath = basePath;
            Initialize(basePath);
        }
    }
}
