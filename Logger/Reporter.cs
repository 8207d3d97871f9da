/*
 * Writes diagnostic text and exception details to one log file per day under the user's
 * application data folder, and posts error reports to a remote form endpoint. The exception
 * overloads flatten the exception and its inner chain through ExceptionToString, then hand the
 * text to the string-based Log or Report. A failed or rejected report upload is written to the
 * local log. CheckLogs separately prunes old log files, and file-system errors in Log and
 * CheckLogs are swallowed.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Telvitor.Parser;
using System.Net;
using System.Reflection;
using System.Collections.Specialized;

namespace Telvitor.Logger
{
	public static class Reporter
	{
		/// <summary>
		/// The folder is created on first Log call if missing; nothing else here creates it.
		/// </summary>
		public static string LogPath
		{
			get { return Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\Telvitor"; }
		}

		static public void Log( Exception ex )
		{
			Log( ExceptionToString( ex ) );
		}

		static string ExceptionToString( Exception ex )
		{
			string ss = "Type = " + ex.GetType().ToString();
			// Exact type match only, so subclasses of TelvitorException get no error code line.
			if( ex.GetType() == typeof( TelvitorException ) )
			{
				TelvitorException vex = ( TelvitorException )ex;
				ss += "\r\nError Code = " + vex.ErrorCode.ToString() + " (" + vex.ErrorCode + ")";
			}
			ss += "\r\nMessage = " + ex.Message;
			ss += "\r\nStacktrace = " + ex.StackTrace;
			Exception ex2 = ex.InnerException;
			// Depth of the inner exception, used as its tab indent: the first inner gets one tab,
			// the next two.
			int i = 1;
			while( ex2 != null )
			{
				ss += "\r\n" + Tabs( i ) + "Type = " + ex2.GetType().ToString();
				if( ex2.GetType() == typeof( TelvitorException ) )
				{
					TelvitorException vex2 = ( TelvitorException )ex2;
					ss += "\r\n" + Tabs( i ) + "Error Code = " + vex2.ErrorCode;
				}
				ss += "\r\n" + Tabs( i ) + "Message = " + ex2.Message;
				ss += "\r\n" + Tabs( i ) + "Stacktrace = " + ex2.StackTrace;
				ex2 = ex2.InnerException;
				i++;
			}
			return ss;
		}

		static string Tabs( int n )
		{
			return new string( '\t', n );
		}

		static public void Log( string s, Exception ex )
		{
			Log( s + "\r\n" + ExceptionToString( ex ) );
		}

		/// <summary>
		/// Appends to the first file in the folder whose creation date is today, or starts a new
		/// file named by today's long date; any I/O error silently drops the entry.
		/// </summary>
		static public void Log( string s )
		{
			try
			{
				FileInfo todayFile = null;
				if( Directory.Exists( LogPath ) == false )
				{
					Directory.CreateDirectory( LogPath );
				}
				else
				{
					foreach( FileInfo fi in new DirectoryInfo( LogPath ).GetFiles() )
					{
						if( fi.CreationTime.Date == DateTime.Today )
						{
							todayFile = fi;
							break;
						}
					}
				}
				StreamWriter sw;
				if( todayFile == null )
				{
					// Create a file to write to.
					sw = new StreamWriter( LogPath + "\\" + DateTime.Now.ToLongDateString() + ".log", false );
				}
				else
				{
					sw = new StreamWriter( todayFile.FullName, true );
				}
				sw.WriteLine( "------------------------------Start log @ " + DateTime.Now.ToLongTimeString() );
				// Each line of the message is tab-indented between the start and end markers, so a
				// multi-line exception dump stays grouped under one entry.
				foreach( string ss in Regex.Split( s, Environment.NewLine ) )
				{
					sw.WriteLine( "\t" + ss );
				}
				sw.WriteLine( "------------------------------End log" );
				sw.Close();
			}
			catch { }
		}

		/// <summary>
		/// A file created 8 days ago gives TotalDays 8 and is deleted; one created exactly 7 days
		/// ago is kept.
		/// </summary>
		static public void CheckLogs()
		{
			try
			{
				if( Directory.Exists( LogPath ) )
				{
					foreach( FileInfo fi in new DirectoryInfo( LogPath ).GetFiles() )
					{
						TimeSpan ts = DateTime.Today - fi.CreationTime.Date;
						if( ts.TotalDays > 7 )
							fi.Delete();
					}
				}
			}
			catch { /*ignore*/ }
		}

		/// <summary>
		/// With only one string, it serves as both the short message and the full report.
		/// </summary>
		static public void Report( string msg )
		{
			Report( msg, msg );
		}

		static public void Report( Exception ex )
		{
			Report( ex.Message, ExceptionToString( ex ) );
		}

		static public void Report( string s, Exception ex )
		{
			Report( ex.Message, s + "\r\n" + ExceptionToString( ex ) );
		}

		/// <summary>
		/// Sends the short message, full report and entry assembly version as form fields without
		/// waiting for the reply; the result is handled in WC_UploadValuesCompleted.
		/// </summary>
		static public void Report( string shortMessage, string fullReport )
		{
			using( WebClient client = new WebClient() )
			{
				client.Proxy = null;
				client.Headers[ HttpRequestHeader.ContentType ] = "application/x-www-form-urlencoded";
				client.UploadValuesCompleted += new UploadValuesCompletedEventHandler( WC_UploadValuesCompleted );

				NameValueCollection nvc = new NameValueCollection();
				nvc.Add( "message", shortMessage );
				nvc.Add( "report", fullReport );
				Version ver = Assembly.GetEntryAssembly().GetName().Version;
				nvc.Add( "version", ver.Major + "." + ver.Minor + "." + ver.Build );

				try
				{
					client.UploadValuesAsync( new Uri( Statics.WebsiteURL + "report.php" ), "POST", nvc );
				}
				catch( Exception ex2 )
				{
					Log( "Reporting error failed", ex2 );
				}
			}
		}

		/// <summary>
		/// A transport error is logged with its exception; a reply of exactly one byte matching the
		/// marker is logged as a refused report.
		/// </summary>
		static void WC_UploadValuesCompleted( object sender, UploadValuesCompletedEventArgs e )
		{
			if( e.Error == null )
			{
				byte[] results = e.Result;
				//Received Bytes = I
				if( results.Length == 1 && results[ 0 ] == 0x49 )
				{
					Log( "Reporting error failed" );
				}
			}
			else
			{
				Log( "Reporting error failed", e.Error );
			}
		}
	}
}
