/*
 * Declares a delegate that turns a method name and REST response into an exception.
 */
using System;
using RestSharp;

namespace ChromaSDK
{
    namespace Client
    {
        public delegate Exception ExceptionFactory(string methodName, IRestResponse response);
    }
}
