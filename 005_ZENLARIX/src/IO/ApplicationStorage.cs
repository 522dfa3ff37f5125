/*
 * Persists one process-wide Hashtable of values in user- and assembly-scoped isolated storage
 * through BinaryFormatter. Instance builds the object on its first call, and the constructor picks
 * the file name and loads any saved table into the object. ReLoad merges the stored entries over
 * the current ones. Save writes the whole table back and replaces the file contents.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZENLARIX.IO {

    /// <summary>
    /// ApplicationStorage.
    /// </summary>
    [Serializable()]	// This is needed for serialization 
    public class ApplicationStorage : Hashtable {
        private string _FileName;


        private string FileName {
            get {
                return _FileName;
            }
        }

        private static ApplicationStorage instance;

        public static ApplicationStorage Instance() {
            if (instance != null) {
                return instance;
            }
            instance = new ApplicationStorage();
            return instance;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected ApplicationStorage() {
            System.Reflection.Assembly entAssembly = System.Reflection.Assembly.GetEntryAssembly();
            if ( entAssembly != null ) {
                // The file name is the entry assembly's simple name plus ".dat"; when there is no
                // entry assembly, a fixed name is used.
                _FileName = entAssembly.GetName().Name + ".dat";
            }
            else {
                Diagnostic.Log.Message( "Can not get the entry assembly." );
                _FileName = "Test.dat";
            }

            LoadData();
        }


        /// <summary>
        /// Deserialization constructor for Hashtable's ISerializable support. It sets no file name
        /// and loads nothing, so an object built this way has a null FileName.
        /// </summary>
        protected ApplicationStorage(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

        private void LoadData() {
            IsolatedStorageFile storeFile = IsolatedStorageFile.GetStore(
                IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);

            // No file name
            if (storeFile.GetFileNames(this.FileName).Length == 0) {
                // With no saved file, the table keeps its current entries.
                return;
            }

            // Getting BYTE STREAM
            Stream stream = new IsolatedStorageFileStream(this.FileName, FileMode.OpenOrCreate, storeFile);
            
            if (stream != null) {
                try {
                    // Deserializes the stored hashtable.
                    IFormatter formatter = new BinaryFormatter();
                    // Stored entries are copied in by key. They overwrite current values with the
                    // same key and leave keys that are absent from the file in place.
                    Hashtable ht = (Hashtable)formatter.Deserialize(stream);
                    IDictionaryEnumerator htEnum = ht.GetEnumerator();
                    while (htEnum.MoveNext()) {
                        this[htEnum.Key] = htEnum.Value;
                    }
                }
                catch (SerializationException error) {
                    Diagnostic.Log.Error(error, "ApplicationStorege.LoadData()");
                    // A file that cannot be deserialized is deleted, so the next load starts
                    // empty. The stream is closed before the delete, and the second Close in
                    // finally is harmless.
                    stream.Close();
                    storeFile.DeleteFile(this.FileName);
                }
                finally {
                    stream.Close();
                }
            }
        }

        public void ReLoad() {
            LoadData();
        }

        public void Save() {
            //  Gets BYTE ARRAY / STREAM 
            Stream stream = null;
            try {
                IsolatedStorageFile storeFile = IsolatedStorageFile.GetStore(
                    IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                // The old file is emptied only after the whole table has been serialized, so the whole table replaces what was stored.
                stream = new IsolatedStorageFileStream(this.FileName, FileMode.OpenOrCreate, storeFile);
            }
            catch (ArgumentException error) {
                Diagnostic.Log.Error(error, "ApplicationStorage.Save()");
            }
            catch (IsolatedStorageException error) {
                Diagnostic.Log.Error(error, "ApplicationStorage.Save()");
            }
            catch (FileNotFoundException error) {
                Diagnostic.Log.Error(error, "ApplicationStorage.Save()");
            }
            // If the store or file could not be opened, the error has already been logged and Save
            // ends here without writing.
            if (stream != null) {
                try {
                    // Serializes the hashtable.
                    IFormatter formatter = new BinaryFormatter();
                    MemoryStream buffer = new MemoryStream();
                    // This serializes the object itself, an ApplicationStorage, which LoadData
                    // reads back through a Hashtable cast.
                    formatter.Serialize(buffer, this);
                    // OpenOrCreate keeps the old bytes, so without this truncation a shorter new
                    // table would leave stale trailing data.
                    stream.SetLength(0);
                    buffer.WriteTo(stream);
                }
                catch (SerializationException error) {
                    Diagnostic.Log.Error(error, "ApplicationStorage.Save");
                }
                finally {
                    stream.Close();
                }
            }
        }
    }
}
