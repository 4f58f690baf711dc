// Stand-in for the automatic proxy discovery service (AutoProxy, outside code that can't be had
// here): nothing here discovers proxies and every URL goes direct, so GetProxyForUrl answers ""
// (no proxy needed); the caller sets a proxy only for an answer "host:port".

namespace AutoProxy
{
	public class AutoWebProxy
	{
		/// <summary>url: the URL to find the proxy for.</summary>
		public AutoWebProxy(string url) : this(url, null)
		{
		}

		/// <summary>proxyScriptUrl: the proxy script, which the stand-in does not run.</summary>
		public AutoWebProxy(string url, string proxyScriptUrl)
		{
		}

		public string GetProxyForUrl()
		{
			return "";
		}
	}
}
