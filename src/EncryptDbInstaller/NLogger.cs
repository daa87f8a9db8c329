/*
 * Wraps an NLog logger that writes to a daily-rolling file. Every Log call does nothing until
 * InitializeErrorLogging sets _logger. After InitializeDummy, every call does nothing, even once a
 * logger exists.
 */
using System;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;


namespace EncryptDbInstaller
{
	/// <summary>
	/// Offers Logging via NLog
	/// <remarks>Static Class</remarks>
	/// </summary>
	public static class NLogger
	{
		private static Logger _logger;
		/// <summary>
		/// Set only by InitializeDummy and never reset.
		/// </summary>
		private static bool _dummy = false;

		public static void LogError(string strError)
		{
			if (_dummy) return;
			if (_logger != null)
			{
				_logger.Error(strError);
			}
		}

		public static void LogInfo(string strInfo)
		{
			if (_dummy) return;
			if (_logger != null)
			{
				_logger.Info(strInfo);
			}
		}

		public static void LogVerbose(string strVerbose)
		{
			if (_dummy) return;
			if (_logger != null)
			{
				_logger.Debug(strVerbose);
			}
		}

		public static void InitializeDummy()
		{
			_dummy = true;
		}

		/// <summary>
		/// Logs go to currentlog.txt under path. The file is archived daily with date numbering,
		/// and at most 7 archives are kept. The level applies to every logger through the "*" rule.
		/// </summary>
		public static void InitializeErrorLogging(String path, int level)
		{
			var loglevel = GetLogLevel(level);
			var config = new LoggingConfiguration();
			var fileTarget = new FileTarget();
			config.AddTarget("file", fileTarget);

			fileTarget.FileName = System.IO.Path.Combine(path, @"currentlog.txt");
			fileTarget.Layout = "${longdate} ${level} ${message}";

			fileTarget.ArchiveFileName = System.IO.Path.Combine(path, @"log-{#}.txt");
			fileTarget.ArchiveEvery = FileArchivePeriod.Day;
			fileTarget.ArchiveNumbering = ArchiveNumberingMode.Date;
			fileTarget.MaxArchiveFiles = 7;
			fileTarget.ConcurrentWrites = true;

			var rule = new LoggingRule("*", loglevel, fileTarget);
			config.LoggingRules.Add(rule);

			// Activate the configuration
			LogManager.Configuration = config;
			_logger = LogManager.GetCurrentClassLogger();
		} 

		/// <summary>
		/// For example, 3 gives Info and 4 gives Debug, while 2 and any other value, such as 0 or
		/// 5, give Error.
		/// </summary>
		private static LogLevel GetLogLevel(int level)
		{
			switch (level)
			{
				case 2:
					return LogLevel.Error;
				case 3:
					return LogLevel.Info;
				case 4:
					return LogLevel.Debug;
				default:
					return LogLevel.Error;
			}
		}
	}
}
