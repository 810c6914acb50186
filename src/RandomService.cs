using System;

namespace EVVEVAN.FV2016.Service
{
    /// <summary>
    /// One Random for each thread, created on its first access there, since Random is not
    /// thread-safe.
    /// </summary>
    public static class RandomService
    {
        [ThreadStatic]
        private static Random _instance;

        public static Random RandomInstance
        {
            get
            {
                return _instance ?? (_instance = new Random());
            }
        }
    }
}
