using ZENLARIX;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using ZENLARIX.Diagnostic;
using System.Windows.Forms;

namespace Formats
{
  /// <summary>
  /// Class used to create/store files.
  /// </summary>
  public class FileHelper
  {
    /// <summary>
    /// Event raised before overwrite a file.
    /// </summary>
    public event EventHandler<CancelEventArgs<string>> BeforeOverwrite;

    /// <summary>
    /// Gets/sets the folder the names of created files refer to.
    /// </summary>
    public String Folder
    {
      get { return _Folder; }
      set { _Folder = value; }
    }

    /// <summary>
    /// Get the list of filenames.
    /// </summary>
    public ReadOnlyCollection<string> FilesCreated
    {
      get { return new ReadOnlyCollection<string>(_Files); }
    }

    /// <summary>
    /// Creates a file that will be used to write plain text sequentially.
    /// </summary>
    /// <param name="fileName">Name of the file that will be created.</param>
    /// <returns>Opened file object (StreamWriter instance) if successful, otherwise null.</returns>
    public StreamWriter CreateText(string fileName)
    {
      StreamWriter stream = null;
      string message = string.Empty;
      // An empty Folder leaves the name relative to the process working directory.
      string path = string.IsNullOrEmpty(_Folder) ? fileName : Path.Combine(_Folder, fileName);

      // Ask to overwrite if file already exists
      if (File.Exists(path) && OnBeforeOverwrite(ref path))
      {
        return null;
      }

      try
      {
        // The stream is returned open; the caller owns it and must close it.
        stream = File.CreateText(path);
      }
      catch (UnauthorizedAccessException ex)
      {
        message = ex.Message;
      }
      catch (ArgumentException ex)
      {
        message = ex.Message;
      }
      catch (PathTooLongException ex)
      {
        message = ex.Message;
      }
      catch (DirectoryNotFoundException ex)
      {
        message = ex.Message;
      }
      catch (NotSupportedException ex)
      {
        message = ex.Message;
      }
      catch (IOException ex)
      {
        message = ex.Message;
      }

      if (string.IsNullOrEmpty(message))
      {
        // Only the bare file name is listed in FilesCreated; the full path is kept for DeleteAll.
        _Files.Add(Path.GetFileName(path));
        _Paths.Add(path);
      }
      else
      {
        // Failures are reported and traced but not rethrown; callers get null.
        Trace.TraceError(message);
        MessageBox.Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      return stream;
    }

    /// <summary>
    /// Creates a file that will be used to write text and primitive data types as binary.
    /// </summary>
    /// <param name="fileName">Name of the file that will be created.</param>
    /// <returns>Opened file object (BinaryWriter instance) if successful, otherwise null.</returns>
    public BinaryWriter CreateBinary(string fileName)
    {
      BinaryWriter stream = null;
      string message = string.Empty;
      string path = string.IsNullOrEmpty(_Folder) ? fileName : Path.Combine(_Folder, fileName);

      // Ask to overwrite if file already exists
      if (File.Exists(path) && OnBeforeOverwrite(ref path))
      {
        return null;
      }

      try
      {
        FileStream fileStream = File.Create(path);
        stream = new BinaryWriter(fileStream);
      }
      catch (UnauthorizedAccessException ex)
      {
        message = ex.Message;
      }
      catch (ArgumentException ex)
      {
        message = ex.Message;
      }
      catch (PathTooLongException ex)
      {
        message = ex.Message;
      }
      catch (DirectoryNotFoundException ex)
      {
        message = ex.Message;
      }
      catch (NotSupportedException ex)
      {
        message = ex.Message;
      }
      catch (IOException ex)
      {
        message = ex.Message;
      }

      if (string.IsNullOrEmpty(message))
      {
        _Files.Add(Path.GetFileName(path));
        _Paths.Add(path);
      }
      else
      {
        Trace.TraceError(message);
        MessageBox.Show(message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      return stream;
    }

    /// <summary>
    /// Deletes all the created files.
    /// </summary>
    public void DeleteAll()
    {
      foreach (string name in _Paths)
      {
        try
        {
          string fullPath = name;
          // An IOException is logged and deletion continues with the next file; other exceptions
          // propagate.
          File.Delete(fullPath);
        }
        catch (IOException ex)
        {
          Log.Error(ex, "Deleting files");
        }
      }
    }

    /// <summary>
    /// Returns true when the overwrite is cancelled. With no handler attached, existing files are
    /// overwritten without asking.
    /// </summary>
    protected virtual bool OnBeforeOverwrite(ref string path)
    {
      if (BeforeOverwrite != null)
      {
        CancelEventArgs<string> args = new CancelEventArgs<string>(path);
        BeforeOverwrite(this, args);

        if (!args.Cancel)
        {
          path = args.Data;
        }

        return args.Cancel;
      }

      return false;
    }

    private string _Folder = string.Empty;
    private List<string> _Files = new List<String>();
    private List<string> _Paths = new List<String>();
  }
}
