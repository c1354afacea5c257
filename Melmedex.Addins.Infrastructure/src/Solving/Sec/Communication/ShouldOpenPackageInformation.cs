namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System;

  /// <summary>
  /// Information to help a long running SEC service process determine whether a SEC package should be processed
  /// </summary>
  internal class ShouldOpenPackageInformation
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ShouldOpenPackageInformation"/> class.
    /// </summary>
    internal ShouldOpenPackageInformation()
      : this(string.Empty)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShouldOpenPackageInformation"/> class.
    /// </summary>
    /// <param name="fullPackageFilePath">
    /// The full package file path.
    /// </param>
    internal ShouldOpenPackageInformation(string fullPackageFilePath)
      : this(fullPackageFilePath, DateTime.MinValue, long.MinValue)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShouldOpenPackageInformation"/> class.
    /// </summary>
    /// <param name="fullPackageFilePath">
    /// The full package file path.
    /// </param>
    /// <param name="modifiedTime">
    /// The modified time.
    /// </param>
    internal ShouldOpenPackageInformation(string fullPackageFilePath, DateTime modifiedTime)
      : this(fullPackageFilePath, modifiedTime, long.MinValue)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShouldOpenPackageInformation"/> class.
    /// </summary>
    /// <param name="fullPackageFilePath">
    /// The full package file path.
    /// </param>
    /// <param name="lastFileSize">
    /// The last file size.
    /// </param>
    internal ShouldOpenPackageInformation(string fullPackageFilePath, long lastFileSize)
      : this(fullPackageFilePath, DateTime.MinValue, lastFileSize)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShouldOpenPackageInformation"/> class.
    /// </summary>
    /// <param name="fullPackageFilePath">
    /// The full package file path.
    /// </param>
    /// <param name="modifiedTime">
    /// The modified time.
    /// </param>
    /// <param name="lastFileSize">
    /// The last file size.
    /// </param>
    internal ShouldOpenPackageInformation(string fullPackageFilePath, DateTime modifiedTime, long lastFileSize)
    {
      // MinValue for both the time stamp and the size means "never read". IsNewDataAvailable
      // treats a MinValue time stamp as new data, and long.MinValue is smaller than any real file
      // length, so the first check after construction reports new data whenever the file exists.
      // The parameterless overload leaves the path empty, so it must be set before use.
      this.ModifiedTimeStampAtLastRead = modifiedTime;
      this.LastFileSize = lastFileSize;
      this.FullPackageFilePath = fullPackageFilePath;
    }

    /// <summary>
    /// Gets or sets the full file path of the package file.
    /// </summary>
    internal string FullPackageFilePath { get; set; }

    /// <summary>
    /// Gets or sets the last time the file was written to as of a last read event.
    /// </summary>
    internal DateTime ModifiedTimeStampAtLastRead { get; set; }

    /// <summary>
    /// Gets or sets the last size of the package file as of a last read event.
    /// </summary>
    internal long LastFileSize { get; set; }
  }
}
