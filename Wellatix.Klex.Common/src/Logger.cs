using System;
using System.IO;

namespace Wellatix.Klex.Common
{
  /// <summary>
  /// Single instance, created on the first log call. The level and file path are read only at that
  /// point, so later configuration changes are not picked up.
  /// </summary>
  public class Logger
  {
    private static Logger instance;
    private LogLevel currentLogLevel;
    private string logFilePath;

    private static Logger Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new Logger();
          instance.currentLogLevel = GetLogLevel();
          instance.logFilePath = GetLogFilePath();
        }

        return instance;
      }
    }

    /// <summary>
    /// formats the message inserting args and writes it to log-file
    /// with level "Info".
    /// Returns the message inserting args.
    /// </summary>
    public static string LogInfo(string message, params object[] args)
    {
      return Instance.Log(LogLevel.Info, message, args);
    }

    /// <summary>
    /// formats the message inserting args and writes it to log-file
    /// with level "Warning".
    /// Returns the message inserting args.
    /// </summary>
    public static string LogWarning(string message, params object[] args)
    {
      return Instance.Log(LogLevel.Warning, message, args);
    }

    /// <summary>
    /// formats the message inserting args and writes it to log-file
    /// with level "Error".
    /// Returns the message inserting args.
    /// </summary>
    public static string LogError(string message, params object[] args)
    {
      return Instance.Log(LogLevel.Error, message, args);
    }

    public static void Log(Exception e)
    {
      // Only the exception message is written, without the stack trace or inner exceptions.
      Instance.Log(LogLevel.Error, "{0}", e.Message);
    }

    private string Log(LogLevel level, string message, params object[] args)
    {
      // Formatting happens before the level check, so callers get the formatted text even when
      // nothing is written. Literal braces must be doubled or string.Format throws
      // FormatException.
      message = string.Format(message, args);
      // Error=1 is less than Warning=2, which is less than Info=3. With Warning configured, Error
      // and Warning lines are written and Info lines are dropped.
      if (currentLogLevel >= level)
      {
        try
        {
          // The file is opened for append and closed again for every line. Any failure here is
          // ignored, so a missing folder or a locked file just drops the line.
          using (StreamWriter writer = new StreamWriter(logFilePath, true))
          {
            string logLine = GetLogLine(level, message);
            writer.WriteLine(logLine);
          }
        }
        catch
        {
        }
      }

      return message;
    }

    private string GetLogLine(LogLevel level, string message)
    {
      return string.Format("{0}\t{1}\t{2}", DateTime.Now, level, message);
    }

    private static string GetLogFilePath()
    {
      string filePath = AppSettings.LogPath;
      if (string.IsNullOrEmpty(filePath))
      {
        filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        filePath = Path.Combine(filePath, "wellatix_gmbh\\Klexpo.log");
      }

      return filePath;
    }

    private static LogLevel GetLogLevel()
    {
      LogLevel currentLevel;
      // A missing or unparsable setting falls back to Error.
      if (!Enum.TryParse(AppSettings.LogLevel, out currentLevel))
        return LogLevel.Error;
      
      return currentLevel;
    }

    public static Stream GetLog()
    {
      string logFilePath = GetLogFilePath();
      if (File.Exists(logFilePath))
      {
        // The caller must dispose this stream. It opens with read-only sharing, so log writes fail
        // and are dropped while it is open. An empty stream means there is no log file.
        return new FileStream(logFilePath, FileMode.Open, FileAccess.Read);
      }
      else
        return new MemoryStream();
    }

    public static void ClearLog()
    {
      var filePath = GetLogFilePath();

      if (File.Exists(filePath))
      {
        // Throws IOException if the file is still open, for example through a stream from GetLog.
        File.Delete(filePath);
      }
    }
  }

  /// <summary>
  /// A higher value means more output, because Log compares with &gt;=.
  /// </summary>
  public enum LogLevel
  {
    Error = 1,
    Warning = 2,
    Info = 3,
  }
}
