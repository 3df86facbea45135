/*
 * Holds one proxy log line, with every field kept as text except the integer key, and turns those
 * fields into readable values: the host taken from the URL, bytes shown as megabytes, the cache
 * code and HTTP status as descriptions, the timestamp converted by proxy format and server offset,
 * and elapsed milliseconds shown as seconds. Each method reads only the fields the constructor
 * filled and writes none of them, so they can be called in any order. getCodeStatus builds its
 * text from getCode and getStatus. Failures are handled inside the methods: some fall back to a
 * default, while others show the error or write it to a log.
 */
using System;
using System.IO;

namespace recorddll
{
	/// <summary>
	///     One individual record - line
	/// </summary>
	public class record
	{
		/// <summary>Primary key</summary>
		public int prikey;
		/// <summary>Time</summary>
		public string time;
		/// <summary>Elapsed</summary>
		public string elapsed;
		/// <summary>Remote Host</summary>
		public string remoteHost;
		/// <summary>Code/Status</summary>
		public string codeStatus;
		/// <summary>Bytes</summary>
		public string bytes;
		/// <summary>Method</summary>
		public string method;
		/// <summary>URL</summary>
		public string url;
		/// <summary>User</summary>
		public string user;
		/// <summary>Peerstatus/Peerhost</summary>
		public string peerstatusPeerhost;
		/// <summary>Data Type</summary>
		public string dataType;

		/// <summary>
		///     Database Constructor
		/// </summary>
		public record (int prikey, string time, string elapsed, string remoteHost, string codeStatus, string bytes, string method, string url, string user, string peerstatusPeerhost, string dataType)
		{
			// The parameters are assigned in the same order that ToString later writes them out.
			this.prikey = prikey;
			this.time = time;
			this.elapsed = elapsed;
			this.remoteHost = remoteHost;
			this.codeStatus = codeStatus;
			this.bytes = bytes;
			this.method = method;
			this.url = url;
			this.user = user;
			this.peerstatusPeerhost = peerstatusPeerhost;
			this.dataType = dataType;
		}

		/// <summary>
		///     Constructor that only sets the time
		/// </summary>
		public record (string time, bool advanced, string proxy)
		{
			// Only time is stored here; advanced and proxy are ignored, and every other field
			// keeps its default: null for the strings and 0 for prikey.
			this.time = time;
		}

		#region functions

		/// <summary>
		///     calculate the hostname from the url
		/// </summary>
		public string calculateName()
		{
			var siteAddress = url.Split('/');
			string domain;
			if (siteAddress.Length > 2)
				domain = siteAddress[2];
			else if (siteAddress.Length > 1)
				domain = siteAddress[1];
			else if (siteAddress.Length > 0)
				domain = siteAddress[0];
			else
				domain = null;

			return domain;
		}

		/// <summary>
		///     Determine the bytes and convert it to megabytes
		/// </summary>
		public string getMB()
		{
			decimal mb;
			try
			{
				// 1048576 is 2^20 bytes per megabyte; for example "1572864" divides to 1.5. A null
				// bytes string converts to 0, and non-numeric text throws, which the catch below
				// turns into "0 MB".
				mb = Convert.ToDecimal(bytes)/new decimal (1048576);
				mb = Math.Round(mb, 3);
			}
			catch
			{
				mb = 0;
			}
			// The number is formatted with the current culture before " MB" is appended.
			return mb + " MB";
		}

		/// <summary>
		///     Determine the code and status
		/// </summary>
		public string getCodeStatus(bool advanced)
		{
			var tokens = codeStatus.Split('/');
			string cString;
			// In advanced mode the raw code/status string is returned unchanged. Otherwise it must
			// hold exactly one slash; "TCP_MISS/200" becomes "The requested object was not in the
			// cache. OK".
			if (advanced)
				cString = codeStatus;
			else if (tokens.Length == 2)
				cString = getCode() + getStatus();
			else
				cString = null;

			return cString;
		}

		/// <summary>
		///     determine the code of the record
		/// </summary>
		public string getCode()
		{
			var tokens = codeStatus.Split('/');
			string code;
			// A string without exactly one slash gives null rather than a partial description.
			if (tokens.Length == 2)
			{
				switch (tokens[0])
				{
					// Both the TCP_* cache codes and the later ISA-style codes such as "Cache" and
					// "Inet" are mapped here, and several of them share the same text.
					case "TCP_HIT":
						code = "A valid copy of the requested object was in the cache.";
						break;

					case "TCP_MEM_HIT":
						code = "A valid copy of the requested object was in the cache.";
						break;

					case "TCP_MISS":
						code = "The requested object was not in the cache.";
						break;

					case "TCP_REFRESH_HIT":
						code
							=
							"The object was in the cache, but STALE. An If-Modified-Since request was made and a '304 Not Modified' reply was received.";
						break;

					case "TCP_REF_FAIL_HIT":
						code
							=
							"The object was in the cache, but STALE. The request to validate the object failed, so the old (stale) object was returned.";
						break;

					case "TCP_REFRESH_MISS":
						code
							=
							"The object was in the cache, but STALE. An If-Modified-Since request was made and the reply contained new content.";
						break;

					case "TCP_CLIENT_REFRESH":
						code = "The client issued a request with the 'no-cache' pragma.";
						break;

					case "TCP_CLIENT_REFRESH_MISS":
						code
							=
							"client forced a refresh, and there was a newer copy available on the origin server which was used instead of the cached entry";
						break;

					case "TCP_IMS_HIT":
						code
							=
							"The client issued an If-Modified-Since request and the object was in the cache and still fresh.";
						break;

					case "TCP_IMS_MISS":
						code = "The client issued an If-Modified-Since request for a stale object.";
						break;

					case "TCP_SWAPFAIL":
						code = "The object was believed to be in the cache, but could not be accessed.";
						break;

					case "TCP_DENIED":
						code = "Access was denied for this request.";
						break;

					case "0":
						code = "No information available from ISA";
						break;

					case "Cache":
						code = "A valid copy of the requested object was in the cache.";
						break;

					case "Inet":
						code = "The requested object was not in the cache.";
						break;

					case "NotModified":
						code
							=
							"The client issued an If-Modified-Since request and the object was in the cache and still fresh.";
						break;

					case "NVCache":
						code
							=
							"The object was in the cache, but STALE. The request to validate the object failed, so the old (stale) object was returned.";
						break;

					case "VCache":
						code = "A valid copy of the requested object was in the cache.";
						break;

					case "VFInet":
						code = "Verification failed, returned from Internet.";
						break;

					// Unknown codes still produce text and keep the raw token, so the caller
					// always gets a string when the format matches.
					default:
						code = "Unidentified code " + tokens[0];
						break;
				}
			}
			else
				code = null;
			return code;
		}

		/// <summary>
		///     determine the status of the record
		/// </summary>
		public string getStatus()
		{
			var tokens = codeStatus.Split('/');
			string status;
			if (tokens.Length == 2)
			{
				switch (tokens[1])
				{
					// Each status text starts with a space so that it can be appended directly
					// after the code text in getCodeStatus.
					case "100":
						status = " Continue";
						break;

					case "101":
						status = " Switching Protocols";
						break;

					case "200":
						status = " OK";
						break;

					case "201":
						status = " Created";
						break;

					case "202":
						status = " Accepted";
						break;

					case "203":
						status = " Non-Authoritative Information";
						break;

					case "204":
						status = " No Content";
						break;

					case "205":
						status = " Reset Content";
						break;

					case "206":
						status = " Partial Content";
						break;

					case "300":
						status = " Multiple Choices";
						break;

					case "301":
						status = " Moved Permanently";
						break;

					case "302":
						status = " Moved Temporarily";
						break;

					case "303":
						status = " See Other";
						break;

					case "304":
						status = " Not Modified";
						break;

					case "305":
						status = " Use Proxy";
						break;

					case "400":
						status = " Bad Request";
						break;

					case "401":
						status = " Unauthorized";
						break;

					case "402":
						status = " Payment Required";
						break;

					case "403":
						status = " Forbidden";
						break;

					case "404":
						status = " Not Found";
						break;

					case "405":
						status = " Method Not Allowed";
						break;

					case "406":
						status = " Not Acceptable";
						break;

					case "407":
						status = " Proxy Authentication Required";
						break;

					case "408":
						status = " Request Time-out";
						break;

					case "409":
						status = " Conflict";
						break;

					case "410":
						status = " Gone";
						break;

					case "411":
						status = " Length Required";
						break;

					case "412":
						status = " Precondition Failed";
						break;

					case "413":
						status = " Request Entity Too Large";
						break;

					case "414":
						status = " Request-URI Too Large";
						break;

					case "415":
						status = " Unsupported Media Type";
						break;

					case "500":
						status = " Internal Server Error";
						break;

					case "501":
						status = " Not Implemented";
						break;

					case "502":
						status = " Bad Gateway";
						break;

					case "503":
						status = " Service Unavailable";
						break;

					case "504":
						status = " Gateway Time-out";
						break;

					case "505":
						status = " HTTP Version not supported";
						break;

					// Unrecognized numbers keep the raw token after the label, for example "
					// Unknown Status 999".
					default:
						status = " Unknown Status " + tokens[1];
						break;
				}
			}
			else
				status = null;
			return status;
		}

		/// <summary>
		///     determine the correct time
		/// </summary>
		public string getTime(bool advanced, string proxy, string serverOffset)
		{
			// If no branch below applies, or a branch fails, the stored string is returned
			// unchanged.
			var timeToReturn = this.time;
			DateTime localTime = default(DateTime);

			// Squid native logs store Unix epoch seconds; advanced mode skips conversion and keeps
			// the raw value. For example, "3600" with offset "2" gives 03:00 on 1 January 1970.
			if (proxy == "Squid Native" && !advanced)
			{
				try
				{
					localTime = new DateTime(1970, 1, 1);
					localTime = localTime.AddSeconds(Convert.ToDouble(this.time));
                    try
                    {
						// Only a ".5" fraction adds minutes; "5.75" splits into "5" and "75", so
						// only the 5 hours are applied.
						var offset = serverOffset.Split('.');
                        // The half hour takes the sign of the hours: "-3.5" gives -3:30.
                        localTime = localTime.AddHours(Convert.ToDouble(offset[0]));
                        if (offset.Length == 2)
                            if (offset[1] == "5") localTime = localTime.AddMinutes(offset[0].StartsWith("-") ? -30 : 30);
                    }
                    catch { }
					
					// The converted value is formatted with the current culture, so the output
					// text differs between machines.
					timeToReturn = Convert.ToString(localTime);
					
				}
				catch (Exception ioex)
				{					
					// Any failure to read the epoch seconds is shown to the user, and the method
					// then returns the raw time string.
					var error = new errordll.error (ioex);
					error.show();
				}
			}

			// RouterOS 2.9 uses the same epoch-seconds conversion and offset handling as the Squid
			// branch.
			if (proxy == "RouterOS 2.9" && !advanced)
			{
                try
                {
					localTime = new DateTime(1970, 1, 1);
					localTime = localTime.AddSeconds(Convert.ToDouble(this.time));
                    try
                    {
						var offset = serverOffset.Split('.');
                        localTime = localTime.AddHours(Convert.ToDouble(offset[0]));
                        if (offset.Length == 2)
                            if (offset[1] == "5") localTime = localTime.AddMinutes(offset[0].StartsWith("-") ? -30 : 30);
                    }
                    catch { }
					timeToReturn = Convert.ToString(localTime);
				
				}
				catch (Exception ioex)
				{
					var error = new errordll.error(ioex);
					error.show();
				}
			}

			// Unlike the two epoch branches, this one runs even in advanced mode, and it parses
			// the time as an ordinary date string.
			if (proxy == "ISA w3c extended")
			{
				//Caution: there apears to be no breaks in this time. There is no accounting
				//For daylight savings time, or anything like that currently.
				try
				{
					// The parse uses the current culture, so the log's date layout must be
					// readable under that culture.
					localTime = Convert.ToDateTime(this.time);
					try
					{
						//now we offset
						var offset = serverOffset.Split('.');
						localTime = localTime.AddHours(Convert.ToDouble(offset[0]));
						if (offset.Length == 2)
							if (offset[1] == "5") localTime = localTime.AddMinutes(offset[0].StartsWith("-") ? -30 : 30);
					}
					catch { }

					timeToReturn = localTime.ToString();
				}

				catch (Exception error)
				{
					// If the time itself can't be read the raw string is returned.
					System.Windows.Forms.MessageBox.Show(error.Message);
				}
			}
			return timeToReturn;
		}

		/// <summary>
		///     returns time elapsed in seconds (assumes milliseconds)
		/// </summary>
		public string getElapsed()
		{
			string elapsedSeconds;
			try
			{
				// The value is treated as milliseconds: "1500" gives "1.5 Seconds", while a null
				// elapsed converts to 0 and gives "0 Seconds".
				elapsedSeconds = Convert.ToSingle(elapsed)/1000 + " Seconds";
			}
			catch(Exception ioe)
			{
				var error = new errordll.error(ioe);
				// The log path is options.txt resolved against the current working directory.
				error.writeLog(Path.GetFullPath("options.txt"));
				// Callers get the text "Error" rather than an exception when the value can't be
				// read.
				elapsedSeconds = "Error";
			}
			return elapsedSeconds;
		}

		#endregion
		/// <summary>
		///     String represention of record
		///     Quoted and Comma Seperated
		/// </summary>
		public override string ToString()
		{
			// Each value is wrapped in single quotes and separated by a comma and a space. The
			// host computed by calculateName is added as a twelfth value after the eleven fields.
			return "'" + prikey + "', '" + time + "', '" + elapsed + "', '" + remoteHost + "', '" + codeStatus + "', '" +
			       bytes + "', '" + method + "', '" + url + "', '" + user + "', '" + peerstatusPeerhost + "', '" + dataType +
			       "', '" + calculateName() + "'";
		}
	}
}
