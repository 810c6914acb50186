/*
 * Exception for data that could not be found, with the empty, message and message-plus-inner
 * constructors passing straight to Exception.
 */
using System;

namespace EVVEVAN.FV2016.Service.Exceptions
{
    public class DataNotFoundException : Exception
    {
        public DataNotFoundException()
        {
        }

        public DataNotFoundException(string message): base(message)
        {
            
        }

        public DataNotFoundException(string message, Exception inner)
            : base(message, inner)
        {

        }
    }
}
