/*
 * Builds HTML reports from a loader's usage statistics and returns the path of the written file.
 * Both public methods create a temporary .html file, write a shared head through style, then add
 * table rows only for the statistics whose flags are set in the progOpt given to the constructor.
 * userReport writes one table for a single user. proxyReport writes one table per user, then a
 * table of totals and averages gathered during that loop. Errors are caught and shown through
 * errordll.error rather than thrown to the caller.
 */
using System;
using System.IO;

namespace Project2
{
	public class reportWriter
	{
		/// <summary>
		/// Options passed once at construction; every optional row in either report is gated by one
		/// of its flags.
		/// </summary>
		private progOpt opt;
		/// <summary>
		/// Set by userReport on each call; proxyReport works from its own parameter instead.
		/// </summary>
		private loader data;

		public reportWriter( progOpt opt )
		{
			this.opt = opt;
		}

		/// <summary>
		/// Writes the style block placed in the head of both reports: bordered cells, a tight h1
		/// margin and a centered body. The rules sit inside HTML comment markers so browsers that
		/// do not read style blocks don't print them as text.
		/// </summary>
		private void style( StreamWriter sw )
		{
			sw.WriteLine( "<style type=\"text/css\">" );
			sw.WriteLine( "<!--" );
			sw.WriteLine( "td {" );
			sw.WriteLine( "border-color: #000000;" );
			sw.WriteLine( "border: solid 1px;" );
			sw.WriteLine( "}" );
			sw.WriteLine( "h1 {" );
			sw.WriteLine( "margin: 1px;" );
			sw.WriteLine( "}" );
			sw.WriteLine( "body {" );
			sw.WriteLine( "text-align: center;" );
			sw.WriteLine( "}" );
			sw.WriteLine( "-->" );
			sw.WriteLine( "</style>" );
		}


		/// <summary>
		/// Writes a single-user report and returns the path of the temporary HTML file. The same
		/// user string feeds the heading, the table and every loader query.
		/// </summary>
		public string userReport( loader data, string user )
		{
			this.data = data;

			// The unknown-user display name is swapped for "-" before any lookup, so the loader is
			// queried with "-" and the page shows "-".
			if( user == "Unknown User" )
				user = "-";
			
			// Makes sure a reports folder exists under the loader's path before writing.
			if( !Directory.Exists( data.path + "reports/" ) )
				Directory.CreateDirectory( data.path + "reports/" );

			StreamWriter report = null;
			string reportName = "";

			try
			{
				reportName = Path.GetTempFileName() + ".html";
				// GetTempFileName makes an empty file of the name without ".html"; only the report is kept.
				File.Delete( Path.ChangeExtension( reportName, null ) );

				report = new StreamWriter( reportName );

				report.WriteLine( "<html>" );
				report.WriteLine( "<head>" );
				report.WriteLine( "<title>Kraken Reports: User Report</title>" );
				this.style( report );
				report.WriteLine( "</head>" );
				report.WriteLine( "<body>" );
				report.Write( "<strong>Report for " + user + "</strong><br />" );

				// The date range is read from the loader for this user only, and only when dates
				// are enabled.
				if( opt.showDates == true )
									report.WriteLine( "From " + data.getFirstDate( user ) + " to " + data.getLastDate( user ) + "<br /><br />" );
								
				
				// Opens the table with the user-name row unconditionally; each later row depends
				// on its own option, so with every option off the table holds only this row.
				report.WriteLine( "<table style=\"width: 95%; border: solid 1px; border-color: #000000;\"><tr><td style=\"width: 65%;\">User Name:</td><td>" + user + "</td></tr>" );
				
				// write out total downloads
				if( opt.showTotalDownloads == true )
					report.WriteLine( "<tr><td>Total Downloads:</td><td>" + data.getUserDownloads( user ) + " MB</td></tr>" );			
				
				// write out total time
				if( opt.showTime == true )
					report.WriteLine( "<tr><td>Total Time Spent Downloading:</td><td>" + data.getUserDownloadTime( user ) + " Hours</td></tr>" );

				// write out average download rate
				if( opt.showDownloadRate == true )
					report.WriteLine( "<tr><td>Average Download Rate:</td><td>" + data.getUserDownloadRate( user ) + " KBps</td></tr>" );

				// write out average cache hits
				if( opt.showCacheHit == true )
					report.WriteLine( "<tr><td>Average Cache Hit Rate:</td><td>" + data.getUserHitRate( user ) + " %</td></tr>" );

				// write out average cache denied
				if( opt.showCacheDenied == true )
					report.WriteLine( "<tr><td>Average Cache Denied Rate:</td><td>" + data.getUserDeniedRate( user ) + " %</td></tr>" );

				// write out total bad sites
				if( opt.checkBad == true )
					report.WriteLine( "<tr><td>Number of Filtered Sites Visited:</td><td>" + data.isUserBad( user ) + "</td></tr>" );

				// write out msn messenger percentage
				if( opt.showMSN == true )
					report.WriteLine( "<tr><td>Percentage of MSN Messenger:</td><td>" + data.getMsnMessengerUsage( user ) + "%</td></tr>" );

				report.WriteLine( "</table>" );

				// Adds a Print button written by script, only in browsers that expose
				// window.print.
				report.WriteLine("<SCRIPT LANGUAGE=\"JavaScript\">");
				report.WriteLine("if (window.print) {");
				report.WriteLine("document.write('<form>'");
				report.WriteLine("+ '<input type=button name=print value=\"Print\" '");
				report.WriteLine("+ 'onClick=\"javascript:window.print()\"> </form>');");
				report.WriteLine("}");
				report.WriteLine("</script>");

				report.WriteLine( "</body></html>" );
				report.Close();
			}
			catch( Exception x )
			{
				// A report cut short by an error is not passed off as whole.
				errordll.error err = new errordll.error( x );
				err.show();
			}
			finally
			{
				// Closes the writer when an exception skipped the Close inside try; closing a
				// StreamWriter a second time does nothing.
				if( report != null )
					report.Close();
			}
			// Empty when the temp name could not be created; otherwise the generated .html path.
			return reportName;
		}

		/// <summary>
		/// Writes one table per user followed by a table of totals, and returns the temporary file
		/// path. Per-user values are summed only while their option is set, and the same options
		/// decide which total rows appear.
		/// </summary>
		public string proxyReport( ref loader data )
		{
			if( !Directory.Exists( data.path + "reports/" ) )
				Directory.CreateDirectory( data.path + "reports/" );

			StreamWriter report = null;
			string reportName = "";
			string user;
			// Running sums across users; the per-user variables hold only the current user's
			// value.
			float downloads = 0, totalDownloads = 0;
			int filtered = 0, totalFiltered = 0;
			decimal dRate = 0, hRate = 0, denRate = 0, mRate = 0;
			decimal totDRate = 0, totHRate = 0, totDenRate = 0, totTime = 0, totMRate = 0;

			try
			{
				reportName = Path.GetTempFileName() + ".html";
				// GetTempFileName makes an empty file of the name without ".html"; only the report is kept.
				File.Delete( Path.ChangeExtension( reportName, null ) );
				report = new StreamWriter( reportName );

				report.WriteLine( "<html>" );
				report.WriteLine( "<head>" );
				report.WriteLine( "<title>Kraken Reports: Proxy Report</title>" );
				this.style( report );
				report.WriteLine( "</head>" );
				report.WriteLine( "<body>" );
				
				// The Proxy Report heading is part of the dates line, so it appears only when
				// dates are shown.
				if( opt.showDates == true )
					report.WriteLine( "<h1>Proxy Report</h1>for the period<br />" + data.getFirstDate() + " to " + data.getLastDate() + "" );
				
				report.WriteLine( "<br /><br />" );

				// Walks the first numUsers entries of logUsers, each cast to loguserdll.logUser,
				// whose name keys all the loader queries for that table.
				for( int i = 0; i < data.numUsers; i++ )
				{
					user = ((loguserdll.logUser)(data.logUsers[i])).getUser();
					
					report.WriteLine( "<strong>Report for " + user + "</strong>" );
					report.WriteLine( "<table style=\"width: 70%; margin-right: 15%; margin-left: 15%; border: solid 1px\"><tr><td style=\"width: 65%;\">User Name:</td><td>" + user + "</td></tr>" );
				
					// write out total downloads
					if( opt.showTotalDownloads == true )
					{
						downloads = data.getUserDownloads( user );
						totalDownloads += downloads;
						report.WriteLine( "<tr><td>Total Downloads:</td><td>" + downloads + " MB</td></tr>" );			
					}
				
					// write out total time
					if( opt.showTime == true )
					{
						// dRate first holds this user's hours and is then overwritten by their
						// rate; each value goes to its own total, totTime or totDRate.
						dRate = data.getUserDownloadTime( user );
						totTime += dRate;
						report.WriteLine( "<tr><td>Total Time Spent Downloading:</td><td>" + dRate + " Hours</td></tr>" );
					}

					// write out average download rate
					if( opt.showDownloadRate == true )
					{
						dRate = data.getUserDownloadRate( user );
						totDRate += dRate;
						report.WriteLine( "<tr><td>Average Download Rate:</td><td>" + dRate + " Kbps</td></tr>" );
					}

					// write out average cache hits
					if( opt.showCacheHit == true )
					{
						hRate = data.getUserHitRate( user );
						totHRate += hRate;
						report.WriteLine( "<tr><td>Average cache Hit Rate:</td><td>" + hRate + " %</td></tr>" );
					}

					// write out average cache denied
					if( opt.showCacheDenied == true )
					{
						denRate = data.getUserDeniedRate( user );
						totDenRate += denRate;
						report.WriteLine( "<tr><td>Average cache Denied Rate:</td><td>" + denRate + " %</td></tr>" );
					}

					// write out total bad sites
					if( opt.checkBad == true )
					{
						filtered = data.isUserBad( user );
						totalFiltered += filtered;
						report.WriteLine( "<tr><td>Number of Filtered Sites Visited:</td><td>" + filtered + "</td></tr>" );
					}

					// write out msn messenger percentage
					if( opt.showMSN == true )
					{
						mRate = data.getMsnMessengerUsage( user );
						totMRate += mRate;
						report.WriteLine( "<tr><td>Percentage of MSN Messenger:</td><td>" + mRate + "</td></tr>" );
					}

					report.WriteLine( "</table><br />" );
				}

				// Downloads, time and filtered sites are plain sums. Each rate is its sum divided
				// by numUsers, floored at 1 so an empty log gives 0 instead of a division error,
				// then rounded to two places; for example, rates 100, 50 and 30 over 3 users give
				// 60.
				report.WriteLine( "<strong>Cumulative Totals For Proxy Cache Server</strong><br /><table style=\"width: 70%; margin-right: 15%; margin-left: 15%; border: solid 1px\">" );
				// The user-count row does not depend on whether any per-user rows were written.
				if( opt.showNumUsers == true )
					report.WriteLine( "<tr><td style=\"width: 65%;\">Total Number Of Users:</td><td>" + data.numUsers + "</td></tr>" );

				// write out total downloads
				if( opt.showTotalDownloads == true )
					report.WriteLine( "<tr><td>Total Downloads:</td><td>" + totalDownloads + " MB</td></tr>" );			
				
				// write out total time
				if( opt.showTime == true )
					report.WriteLine( "<tr><td>Total Time Spent Downloading:</td><td>" + totTime + " Hours</td></tr>" );

				// write out average download rate
				if( opt.showDownloadRate == true )
					report.WriteLine( "<tr><td>Average Download Rate:</td><td>" + Math.Round(( totDRate / Math.Max( data.numUsers, 1 ) ), 2) + " Kbps</td></tr>" );

				// write out average cache hits
				if( opt.showCacheHit == true )
					report.WriteLine( "<tr><td>Average Cache Hit Rate:</td><td>" + Math.Round(( totHRate / Math.Max( data.numUsers, 1 ) ), 2) + " %</td></tr>" );

				// write out average cache denied
				if( opt.showCacheDenied == true )
					report.WriteLine( "<tr><td>Average Cache Denied Rate:</td><td>" + Math.Round(( totDenRate / Math.Max( data.numUsers, 1 ) ), 2) + " %</td></tr>" );

				// write out total bad sites
				if( opt.checkBad == true )
					report.WriteLine( "<tr><td>Number of Filtered Sites Visited:</td><td>" + totalFiltered + "</td></tr>" );

				// write out msn messenger percentage
				if( opt.showMSN == true )
					report.WriteLine( "<tr><td>Average Percentage of MSN Messenger:</td><td>" + Math.Round(( totMRate / Math.Max( data.numUsers, 1 ) ), 2) + "%</td></tr>" );


				report.WriteLine( "</table>" );

				report.WriteLine( "</body></html>" );
				report.Close();
			}
			catch( Exception x )
			{
				// A report cut short by an error is not passed off as whole.
				errordll.error err = new errordll.error( x );
				err.show();
			}
			finally
			{
				if( report != null )
					report.Close();
			}
			return reportName;
		}
	}
}
