// Stand-in for the Hessian client library (hessiancsharp), which is not served: a proxy factory
// whose proxies send each interface call as a Hessian call over HTTP POST (see HessianWire.cs).
using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using hessiancsharp.io;

namespace hessiancsharp.client
{
    public class CHessianProxyFactory
    {
        public object Create(Type type, string url)
        {
            return new HessianProxy(type, url).GetTransparentProxy();
        }

        private class HessianProxy : RealProxy
        {
            private readonly string url;

            public HessianProxy(Type type, string url) : base(type)
            {
                this.url = url;
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                try
                {
                    return new ReturnMessage(Send(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    // A call that cannot reach the service, or gets no Hessian answer, fails as a fault does.
                    return new ReturnMessage(e as CHessianException ?? new CHessianException(e.Message), call);
                }
            }

            private object Send(string method, object[] args)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "x-application/hessian";
                byte[] body = HessianWire.Call(method, args);
                using (Stream output = request.GetRequestStream()) output.Write(body, 0, body.Length);
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e) when (e.Response != null)
                {
                    response = (HttpWebResponse)e.Response; // a fault may come with an error status
                }
                using (response)
                using (Stream input = response.GetResponseStream())
                {
                    return HessianWire.ReadReply(input);
                }
            }
        }
    }
}
