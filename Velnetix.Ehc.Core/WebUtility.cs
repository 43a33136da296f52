/*
 * Performs HTTP requests, either reading a response body synchronously or starting an asynchronous
 * request whose result goes to the caller's callback with a RequestState. Both paths apply the
 * configured proxy when it is enabled and its host resolves. They also share one static lock.
 */
using System;
using System.Net;
using System.IO;

using System.Web;
using System.Threading;

namespace Velnetix.Ehc.Core
{
	public class RequestState
	{
		public WebRequest request = null;
	    public HttpWebResponse response = null;
		
		public HttpStatusCode statusCode;
		public long contentLength;
		public NetworkCheckType checkType;
	}
	public class WebUtility
	{
		public const int DefaultTimeout=15*1000;
		/// <summary>
		/// Serializes request setup across threads; on the async path it covers only the call to
		/// BeginGetResponse, not the response.
		/// </summary>
		private static object _locker=new object();
		/// <summary>
		/// Returns null if anything fails, including a timeout; timeOut is in milliseconds.
		/// </summary>
		public static string GetWebContent(string url,int timeOut)
		{
			lock(_locker)
			{
				string rText=null;
				try
				{
					WebRequest vRequest=WebRequest.Create(url);
					if(SettingHelper.EnableProxy)
					{
						string host=TextHelper.GetHost(SettingHelper.ProxyServer);
						if(!String.IsNullOrEmpty(host))
						{
							vRequest.Proxy=new WebProxy(host,SettingHelper.ProxyPort);
						}
					}
					vRequest.Timeout=timeOut;
					WebResponse webResponse=vRequest.GetResponse();
					StreamReader reader=new StreamReader(webResponse.GetResponseStream());
						rText=reader.ReadToEnd();
					reader.Close();
					webResponse.Close();
				}
				catch(Exception ex)
				{
					
				}
				return rText;
			}
		}
		public static void AsyncCheckWebContent(string url,AsyncCallback callback,NetworkCheckType checkType)
		{
			lock(_locker)
			{
				try
				{
					HttpWebRequest vRequest=(HttpWebRequest)WebRequest.Create(url);
					if(SettingHelper.EnableProxy)
					{
						string host=TextHelper.GetHost(SettingHelper.ProxyServer);
						if(!String.IsNullOrEmpty(host))
						{
							vRequest.Proxy=new WebProxy(host,SettingHelper.ProxyPort);
						}
					}
					
					vRequest.Timeout=DefaultTimeout;
					RequestState rs=new RequestState();
					rs.checkType=checkType;
					rs.request=vRequest;
					// The RequestState becomes the callback's AsyncState and carries the request
					// and the check type.
					vRequest.BeginGetResponse(callback,rs);
				}
				catch(Exception ex)
				{
					
				}
			}
		}
	}
}
