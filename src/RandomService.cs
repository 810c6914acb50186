using System;

namespace EVVEVAN.FV2016.Service
{
    /// <summary>
    /// One shared Random for the process, created on first access.
    /// </summary>
    public static class RandomService
    {
        private static Random _instance;

        public static Random RandomInstance
        {
            get
            {
                // The lazy creation has no lock, so two threads can race and briefly each create
                // an instance.
                return _instance ?? (_instance = new Random());
            }
        }
    }
}
