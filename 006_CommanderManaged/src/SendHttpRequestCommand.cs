using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using System.Net;
using System.Text;
using System.Web;

namespace Commander.Managed
{
	/// <summary>
	/// Command object for sending http request
	/// </summary>
	public class SendHttpRequestCommand
	{
		private HttpWebRequest _request;
		private string _responseFileName;

		/// <summary>
		/// Constructor
		/// </summary>
		public SendHttpRequestCommand(string url)
		{
			_request = WebRequest.Create(url) as HttpWebRequest;
		}

		/// <summary>
		/// The URL of the HTTP request
		/// </summary>
		public string Url
		{
			get
			{
				return _request.RequestUri.ToString();
			}
			set
			{
				// A request's address is fixed once created, so a new request is built. Only
				// method, content type and credentials carry over.
				HttpWebRequest cRequest = WebRequest.Create(value) as HttpWebRequest;
				cRequest.Method = _request.Method;
				cRequest.ContentType = _request.ContentType;
				cRequest.Credentials = _request.Credentials;
				_request = cRequest;
			}
		}

		/// <summary>
		/// Method to be used in the HTTP request
		/// </summary>
		public string Method
		{
			get
			{
				return _request.Method;
			}
			set
			{
				_request.Method = value.ToUpper();
			}
		}

		/// <summary>
		/// Content MIME type to be used in the HTTP request
		/// </summary>
		public string ContentType
		{
			get
			{
				return _request.ContentType;
			}
			set
			{
				_request.ContentType = value.ToLower();
			}
		}

		/// <summary>
		/// Credentials for the HTTP request
		/// </summary>
		public ICredentials Credentials
		{
			get
			{
				return _request.Credentials;
			}
			set
			{
				_request.Credentials = value;
			}
		}

		/// <summary>
		/// File to capture the response from the HTTP request
		/// </summary>
		public string ResponseFileName
		{
			get
			{
				return _responseFileName;
			}
			set
			{
				_responseFileName = value;
			}
		}

		/// <summary>
		/// Constructs the HTTP request, sends it as per the configuration and gets the response
		/// </summary>
		/// <param name="method">GET, POST, HEAD, DELETE or PUT</param>
		/// <param name="content">Body of the request</param>
		/// <param name="contentType">MIME type of the content e.g. application/x-www-form-urlencoded</param>
		/// <returns></returns>
		public SendHttpRequestResult SendRequest(string method, string content, string contentType)
		{
			Method = method;
			ContentType = contentType;

			// This is process-wide, so it affects every later request. The body is sent without
			// waiting for a 100 Continue reply.
			ServicePointManager.Expect100Continue = false;
			try
			{
				// If content for a GET, HEAD or DELETE method then set it as a query string
				switch (Method)
				{
					case "GET":
					case "HEAD":
					case "DELETE":
						if (!string.IsNullOrEmpty(content))
						{
							if (string.IsNullOrEmpty(_request.RequestUri.Query))
								Url = Url + "?" + content;
							else
								Url = Url + "&" + content;
						}
						break;
					case "PUT":
					case "POST":
						// Only PUT and POST send a body; other methods send neither body nor
						// query.
						SendContent(content, GetEncodingByContentType(ContentType));
						break;
				}

				using (HttpWebResponse response = (HttpWebResponse)_request.GetResponse())
				{
					using (BinaryReader streamReader = new BinaryReader(response.GetResponseStream()))
					{
						SaveResponse(streamReader);
					}
					return new SendHttpRequestResult(response.StatusCode, response.StatusDescription);
				}
			}
			catch (WebException ex)
			{
				if (ex.Response != null)
				{
					// An HTTP error status such as 404 still returns its code, with the exception
					// message in place of the status description.
					using (HttpWebResponse response = (HttpWebResponse)ex.Response)
					{
						return new SendHttpRequestResult(response.StatusCode, ex.Message);
					}
				}
				/// A connection level error has occured, e.g. if the response from the server 
				/// doesn't conform to the HTTP protocol
				return new SendHttpRequestResult(-1, ex.Message);
			}
			catch (Exception ex)
			{
				/// Something other than HTTP has gone badly wrong e.g. an invalid URI
				return new SendHttpRequestResult(-1, ex.Message);
			}
		}

		/// <summary>
		/// Constructs the HTTP request, sends it as per the configuration and gets the response
		/// The variables are build into a content appropriate to the content type which is differ
		/// depending on the method
		/// </summary>
		/// <param name="method"></param>
		/// <param name="variableMap"></param>
		/// <param name="contentType"></param>
		/// <returns></returns>
		public SendHttpRequestResult SendRequest(string method, Dictionary<string, string> variableMap, string contentType)
		{
			string content = string.Empty;
			foreach (string key in variableMap.Keys)
			{
				string val = variableMap[key];
				// Empty or null values are dropped and keys go in unencoded. Example: {a:"x y&z",
				// b:""} gives "a=x+y%26z".
				if (!string.IsNullOrEmpty(val))
				{
					if (!string.IsNullOrEmpty(content))
					{
						content += '&';
					}
					content += key + "=" + HttpUtility.UrlEncode(val);
				}
			}

			return SendRequest(method, content, contentType);
		}

		private void SendContent(string content, Encoding encoding)
		{
			byte[] contentBytes = encoding.GetBytes(content);
			// This is the encoded byte count, and it must be set before GetRequestStream.
			_request.ContentLength = contentBytes.Length;

			using (Stream stream = _request.GetRequestStream())
			{
				stream.Write(contentBytes, 0, contentBytes.Length);
				stream.Close();
			}
		}

		private static Encoding GetEncodingByContentType(string contentType)
		{
			// Spaces are stripped so that "text/plain; charset = utf-8" parses.
			while (contentType.IndexOf(' ') >= 0)
				contentType = contentType.Replace(" ", "");
			ContentType contentTypeObject = new ContentType(contentType);

			string charSet = contentTypeObject.CharSet;
			if (!string.IsNullOrEmpty(charSet))
			{
				foreach (EncodingInfo ie in Encoding.GetEncodings())
				{
					// The ContentType setter lowercases, so "UTF-8" arrives as "utf-8" and matches
					// exactly. An unknown charset falls through to the media-type default.
					if (ie.Name == charSet)
						return ie.GetEncoding();
				}
			}

			switch (contentTypeObject.MediaType)
			{
				case "application/x-www-form-urlencoded":
					return Encoding.ASCII;
			}
			return Encoding.UTF8;
		}

		private void SaveResponse(BinaryReader reader)
		{
			// With no file name the response body is never read.
			if (!string.IsNullOrEmpty(_responseFileName))
			{
				// The name is copied because it is passed by ref, which leaves the configured name
				// untouched.
				string fileName = _responseFileName;
                using (BinaryWriter fileWriter = 
					new BinaryWriter(Support.FindAvailableFile(ref fileName, true)))
				{
					do
					{
						// Reads go in 256-byte chunks, and an empty array marks end of stream.
						byte[] buffer = reader.ReadBytes(0x100);
						if (buffer.Length <= 0)
							break;

						fileWriter.Write(buffer);
					}
					while (true);
				}
			}
		}
	}
}
