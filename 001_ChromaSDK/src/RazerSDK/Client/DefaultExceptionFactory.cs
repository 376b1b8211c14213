/*
 * Delegate mapping a method name and REST response to an exception.
 */
using System;
using RestSharp;

namespace RazerSDK.Client
{
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);
}
